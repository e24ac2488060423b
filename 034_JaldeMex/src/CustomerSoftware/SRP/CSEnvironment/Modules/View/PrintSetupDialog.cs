using System;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleHeader.View.Resources;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    /// <summary>
    /// The page setup of the diagram printout: paper size, orientation, margins (in millimetres or
    /// inches, as the region counts, never under the printer's hard margins) and the zoom or the
    /// number of sheets across and down. PageSettings and PrintZoom change only on OK.
    /// </summary>
    public class PrintSetupDialog : Form
    {
        private readonly ComboBox paperSizes = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly RadioButton portrait = new RadioButton { Text = PrintWindowResource.CmbPageType2, AutoSize = true };
        private readonly RadioButton landscape = new RadioButton { Text = PrintWindowResource.CmbPageType1, AutoSize = true };
        private readonly NumericUpDown[] margins = Enumerable.Range(0, 4).Select(i => new NumericUpDown { DecimalPlaces = 2, Maximum = 1000 }).ToArray();
        private readonly RadioButton zoom = new RadioButton { Text = PrintWindowResource.printzoom, AutoSize = true };
        private readonly NumericUpDown zoomValue = new NumericUpDown { Minimum = 10, Maximum = 100 };
        private readonly RadioButton fitTo = new RadioButton { Text = PrintWindowResource.FitTo, AutoSize = true };
        private readonly NumericUpDown sheetsAcross = new NumericUpDown { Minimum = 1, Maximum = 98 };
        private readonly NumericUpDown sheetsDown = new NumericUpDown { Minimum = 1, Maximum = 98 };

        public PrintSetupDialog()
        {
            PrintZoom = new PrintZoom();
            Text = PrintWindowResource.PaperLayout;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            StartPosition = FormStartPosition.CenterParent;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = PrintWindowResource.Btncancel, DialogResult = DialogResult.Cancel };
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (sender, e) => Apply();

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            layout.Controls.AddRange(new Control[]
            {
                new Label { Text = PrintWindowResource.PaperSize, AutoSize = true }, paperSizes,
                portrait, landscape,
                new Label { Text = "Left", AutoSize = true }, margins[0],
                new Label { Text = "Right", AutoSize = true }, margins[1],
                new Label { Text = "Top", AutoSize = true }, margins[2],
                new Label { Text = "Bottom", AutoSize = true }, margins[3],
                zoom, zoomValue,
                fitTo, new Label(),
                new Label { Text = PrintWindowResource.PageWide, AutoSize = true }, sheetsAcross,
                new Label { Text = PrintWindowResource.PageHeight, AutoSize = true }, sheetsDown,
                ok, cancel
            });
            Controls.Add(layout);
        }

        /// <summary>
        /// The page settings shown, written back on OK.
        /// </summary>
        public PageSettings PageSettings { get; set; }

        /// <summary>
        /// The zoom shown; replaced by a new one on OK.
        /// </summary>
        public PrintZoom PrintZoom { get; set; }

        /// <summary>
        /// The margins being edited, in user units, over a copy of the page margins.
        /// </summary>
        private InternalMargins internalMargins;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PrinterSettings printer = PageSettings.PrinterSettings;
            foreach (PaperSize paperSize in printer.PaperSizes)
            {
                paperSizes.Items.Add(paperSize.PaperName);
            }

            paperSizes.SelectedItem = PageSettings.PaperSize != null ? PageSettings.PaperSize.PaperName : null;
            landscape.Checked = PageSettings.Landscape;
            portrait.Checked = !PageSettings.Landscape;

            // The printer cannot print closer to the edge than its hard margins.
            Margins minMargins = printer.IsValid
                ? new Margins((int)PageSettings.HardMarginX, (int)PageSettings.HardMarginX, (int)PageSettings.HardMarginY, (int)PageSettings.HardMarginY)
                : new Margins(0, 0, 0, 0);
            internalMargins = new InternalMargins((Margins)PageSettings.Margins.Clone(), minMargins, RegionInfo.CurrentRegion.IsMetric);
            internalMargins.Init(PageSettings.Margins);
            margins[0].Value = (decimal)internalMargins.Left;
            margins[1].Value = (decimal)internalMargins.Right;
            margins[2].Value = (decimal)internalMargins.Top;
            margins[3].Value = (decimal)internalMargins.Bottom;

            zoom.Checked = PrintZoom.UsePrintingZoom;
            fitTo.Checked = !PrintZoom.UsePrintingZoom;
            zoomValue.Value = Math.Max(zoomValue.Minimum, Math.Min(zoomValue.Maximum, (decimal)PrintZoom.PrintingZoom));
            sheetsAcross.Value = Math.Max(1, Math.Min(98, PrintZoom.SheetsAcross));
            sheetsDown.Value = Math.Max(1, Math.Min(98, PrintZoom.SheetsDown));
        }

        private void Apply()
        {
            PaperSize paperSize = PageSettings.PrinterSettings.PaperSizes.Cast<PaperSize>().FirstOrDefault(p => p.PaperName == (string)paperSizes.SelectedItem);
            if (paperSize != null)
            {
                PageSettings.PaperSize = paperSize;
            }

            PageSettings.Landscape = landscape.Checked;
            internalMargins.Left = (float)margins[0].Value;
            internalMargins.Right = (float)margins[1].Value;
            internalMargins.Top = (float)margins[2].Value;
            internalMargins.Bottom = (float)margins[3].Value;
            PageSettings.Margins = internalMargins.Margins;

            PrintZoom = new PrintZoom
            {
                UsePrintingZoom = zoom.Checked,
                PrintingZoom = (int)zoomValue.Value,
                SheetsAcross = (int)sheetsAcross.Value,
                SheetsDown = (int)sheetsDown.Value
            };
        }
    }
}
