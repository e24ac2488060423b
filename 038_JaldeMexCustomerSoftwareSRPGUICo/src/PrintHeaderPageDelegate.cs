using System.Drawing.Printing;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    /// <summary>
    /// Draws a page header into the print event.
    /// </summary>
    public delegate void PrintHeaderPageDelegate(PrintPageEventArgs e);
}
