using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Printing;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    /// <summary>
    /// Printing contract for the diagram. Warnings can be hidden for output, and a header callback
    /// draws page headers.
    /// </summary>
    public interface IDiagramPrinting
    {
        PrintDocument PrintDocument(PrintSetupStructure printSetupStructure);

        void HideAllWarnings();
        void ShowAllWarnings();
        
        /// <summary>
        /// Called for each printed page to draw its header.
        /// </summary>
        PrintHeaderPageDelegate PrintHeaderPage { get; set; }
        
        void UpdateSettings(PrintSetupStructure printSetupStructure);
        
        bool ShowDiagramBorders { get; set; }

        Collection<Bitmap> ExportPageAsBitmaps();
    }
}
