namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    using System.Drawing.Printing;
    using Syncfusion.Windows.Forms.Diagram;

    /// <summary>
    /// Simple structure to store a printer Settings
    /// </summary>
    public class PrintSetupStructure
    {
        /// <summary>
        /// Stores the PrintZoom
        /// </summary>
        private PrintZoom printZoom;

        /// <summary>
        /// Stores the printerSettings
        /// </summary>
        private PrinterSettings printerSettings;

        /// <summary>
        /// Initializes a new instance of the PrintSetupStructure class.
        /// </summary>
        /// <param name="printerSettings">Printer settings</param>
        public PrintSetupStructure(PrinterSettings printerSettings)
        {
            this.printerSettings = printerSettings;
            this.printerSettings.DefaultPageSettings.Margins = new Margins(20, 20, 20, 20);
            this.printZoom = new PrintZoom();
        }

        /// <summary>
        /// Gets or sets the printer paper size
        /// </summary>
        public PaperSize PaperSize
        {
            get
            {
                return this.printerSettings.DefaultPageSettings.PaperSize;
            }

            set
            {
                this.printerSettings.DefaultPageSettings.PaperSize = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether use a landscape orientation definition
        /// </summary>
        public bool Landscape
        {
            get
            {
                return this.printerSettings.DefaultPageSettings.Landscape;
            }

            set
            {
                this.printerSettings.DefaultPageSettings.Landscape = value;
            }
        }

        /// <summary>
        /// Gets or sets Margins Defintion
        /// </summary>
        public Margins Margins
        {
            get
            {
                return this.printerSettings.DefaultPageSettings.Margins;
            }

            set
            {
                this.printerSettings.DefaultPageSettings.Margins = value;
            }
        }

        /// <summary>
        /// Gets or sets the printer print zoom
        /// </summary>
        public PrintZoom PrintZoom
        {
            get
            {
                return this.printZoom;
            }

            set
            {
                this.printZoom = value;
            }
        }

        /// <summary>
        /// Gets the printer settings
        /// </summary>
        public PrinterSettings PrinterSettings
        {
            get
            {
                return this.printerSettings;
            }
        }
    }
}
