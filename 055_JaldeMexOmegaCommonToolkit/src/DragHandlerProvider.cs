using System.Runtime.CompilerServices;
using System.Windows;

namespace JaldeMex.Omega.Common.Toolkit
{
    /// <summary>
    /// Gives one QueryContinueDrag handler per adorner support, always the same instance, so a
    /// handler added for a support can later be removed.
    /// </summary>
    public static class DragHandlerProvider
    {
        private static readonly ConditionalWeakTable<IDragDropAdornerSupport, QueryContinueDragEventHandler> handlers =
            new ConditionalWeakTable<IDragDropAdornerSupport, QueryContinueDragEventHandler>();

        public static QueryContinueDragEventHandler GetHandlerForSupport(IDragDropAdornerSupport support)
        {
            return handlers.GetValue(support, s => s.QueryContinueDrag);
        }
    }
}
