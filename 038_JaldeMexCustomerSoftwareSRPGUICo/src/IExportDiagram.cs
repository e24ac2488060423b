using System.Drawing;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    public interface IExportDiagram
    {
        /// <summary>
        /// The exported image is limited to the given maximum width and height.
        /// </summary>
        Image ExportDiagramImage(int maxWidth, int maxHeight);
    }
}
