using System.Windows;

namespace JaldeMex.Omega.Common.Toolkit
{
    /// <summary>
    /// A drag source whose drag adorner follows the drag; it is told on every QueryContinueDrag.
    /// </summary>
    public interface IDragDropAdornerSupport
    {
        void QueryContinueDrag(object sender, QueryContinueDragEventArgs e);
    }
}
