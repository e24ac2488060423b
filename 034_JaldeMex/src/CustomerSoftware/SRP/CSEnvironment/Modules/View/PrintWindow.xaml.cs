using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.Tools;
using static JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleHeader.View.Resources;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    /// <summary>
    /// Interaction logic for PrintWindow.xaml
    /// </summary>
    public partial class PrintWindow: IDisposable
    {
        #region Private Variables.

        private readonly Modules.Tools.PrintPreviewControl _printPreviewControl = new Modules.Tools.PrintPreviewControl();
        private int _pages = 1;
        // TFS 83659 - Multiple exceptions while interacting with the Print Settings window
        private bool HeightFlag = false;
        private bool WidthFlag = false;

        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        public PrintWindow()
        {
            InitializeComponent();
            Host.Child = _printPreviewControl;
            // The preview width is 82% of 80% of the virtual screen width. For example, 1920 px
            // gives 1536 − 276.48 = 1259.52, which Convert.ToInt32 rounds to 1260.
            _printPreviewControl.Width = Convert.ToInt32((SystemParameters.VirtualScreenWidth*80/100) - ((SystemParameters.VirtualScreenWidth * 80 / 100) * 18 / 100));
            // The preview height is 85% of 75% of the virtual screen height. For example, 1080 px
            // gives 810 − 121.5 = 688.5, which Convert.ToInt32 rounds half-to-even to 688.
            _printPreviewControl.Height = Convert.ToInt32((SystemParameters.VirtualScreenHeight * 75 / 100) - ((SystemParameters.VirtualScreenHeight * 75 / 100) * 15 / 100));
            // When 80% of the virtual height is under 570 px, i.e. a height below 712.5 px, the
            // window is pinned to the top-left corner instead of centred.
            if ((SystemParameters.VirtualScreenHeight * 80 / 100) < 570)
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = 0;
                Top = 0;

            }
            else
                WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // The preview document is built on Loaded, so it is fetched only once the window is
            // shown, and again on every load.
            Loaded += PrintWindow_Loaded;

            // 146255 Solis2013: Cliking Name Plate Printing Information in Print windows put Help in Busy Mode 
            Cursor = Cursors.Arrow;
            // ForceCursor makes the window's arrow cursor apply over any cursor set by its child
            // elements.
            ForceCursor = true;

        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
			
			JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.CallShowWarning();

            this.Close();
        }

		
		private void PrintWindow_Loaded(object sender, RoutedEventArgs args)
        {
			// The page counter restarts at 1 on every load.
			_pages = 1;
			JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.CallHideWarning();
            Printpreview();
        }
        public void Printpreview()
        {
            // The arrow override is applied both before and after the document is fetched, so it
            // is in force whatever cursor was set in between.
            System.Windows.Input.Mouse.OverrideCursor = Cursors.Arrow;
            _printPreviewControl.Document = JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.PrintProject();
            // The handler is attached to each newly fetched document; once a print pass ends, Rows
            // is set to the page count.
            _printPreviewControl.Document.EndPrint += Document_EndPrint;
            _printPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _printPreviewControl.Name = "Print Preview";
            _printPreviewControl.BackColor = System.Drawing.Color.Gainsboro;
            _printPreviewControl.Zoom = 0.75;
            // This forces the preview to regenerate its pages from the document just assigned.
            _printPreviewControl.InvalidatePreview();
            System.Windows.Input.Mouse.OverrideCursor = Cursors.Arrow;
        }
        private void Document_EndPrint(object sender, PrintEventArgs e)
        {
            _printPreviewControl.Rows = (_printPreviewControl.PageCount);
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            _pages++;
        }

        // TFS 138017 - Page screen width settings
        private void SliderZoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
			
			JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.CallShowWarning();
            Close();
        }

        public void ResetFitTo()
        {
            RadFit.IsChecked = false;
            RadZoom.IsChecked = true;
        }

        // TFS 82636 - Print dialog window - shows only cut numbers instead of whole number
        // TFS 82637 - Size field in print setup window - Size field does not allow more than 2 digits, must be restricted to allow 3 digits
        private void TxtpageWeidth_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Cancelling the input (Handled = true) stops the typed text from reaching the box.
            e.Handled = !validNumericChars(TxtpageWeidth.Text.Remove(TxtpageWeidth.SelectionStart, TxtpageWeidth.SelectionLength), e.Text, "Width");           
        }

        private void TxtpageHight_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !validNumericChars(TxtpageHight.Text.Remove(TxtpageHight.SelectionStart, TxtpageHight.SelectionLength), e.Text, "Height");
        }


        /// <summary>
        /// This checks the current text plus the new input. It returns false on any non-digit, on
        /// more than two characters, or on a lone "0". For example, "1" + "2" passes and "12" + "3"
        /// fails. The last argument must be exactly "Height" or "Width" to set the matching flag.
        /// </summary>
        public bool validNumericChars(string str, string Entervalue, string Height)
        {
            string temp = str + Entervalue;
            bool all_cond = true;
            int temp_len = temp.Length;
            for (int j = 0; j < temp_len; j++)
            {
                char c = temp[j];
                // all_cond stays true only if every character is a digit, so empty combined text
                // counts as valid.
                all_cond &= Char.IsDigit(c);
            }
            if (all_cond)
            {
                if (temp.Length > 2) // TFS A56037 - Size field - Allowing more than 2 digits not allowed.
                {
                    return false;
                }
                else if (temp.Length == 1 && temp == "0") // TFS A56036 - Size field - unable to set value zero
                {
                    return false;
                }
            }

            // TFS 83659 - Multiple exceptions while interacting with the Print Settings window
            // to make flag true only when user inputs numeric value to textbox
            if (all_cond && Height == "Height" && !Entervalue.Contains("0")) 
            {
                HeightFlag = true;
            }

            if (all_cond && Height == "Width" && !Entervalue.Contains("0")) 
            {    
              // This mirrors the height rule for the width box.
              WidthFlag = true;
            }
            return all_cond;
        }

        public void SchematicPrint()
        {
            try
            {
                // If printing throws, the window stays open and the error is shown. It closes only
                // after Print returns.
                _printPreviewControl.Document.Print();
				JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.CallShowWarning();
                Close();
            }
            catch (Exception Ex)
            {
                // open StartProgress windows again and show the previous progess again
                JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.CallShowWarning();
                
                ShowMessage(Ex.Message);
                
            }
        }

        static private void ShowMessage(string errorDetails)
        {
            // The exception message is appended to the fixed message text in the dialog
            // instruction.
            DialogInformation info = new DialogInformation
                                         {
                                            Title = PrintWindowResource.NoLanConnection_Title,
                                            Content = null,
                                            Instruction = PrintWindowResource.NoLanConnection_Message + "\n" + PrintWindowResource.NoLanConnection_Message1 + errorDetails,
                                            ExclusiveOptions = false,
                                             Icon = DialogIcon.Error
                                            
                                         };

            info.AddButtonItem(new DialogButtonItem { Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxOk", GuiController.GuiResourceManager), Result = DialogButtonResult.Ok });
            MessageDialogBox.ShowDialog(info);
        }

        // TFS 82638 - Height field - letters in Height should not apply Hight, only numbers should be considered, Also special characters should not be allowed
        // TFS 83659 - Multiple exceptions while interacting with the Print Settings window
        private void TxtpageHight_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Unless keyboard input was already validated, the text is rebuilt here. Only the
            // first two digits are kept, and a leading zero is dropped. For example, "a05x7"
            // becomes "57".
            if (!HeightFlag)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                int cursorPosition = TxtpageHight.SelectionStart;
                string PageHeight = string.Empty;
                foreach (var c in TxtpageHight.Text)
                {
                    Mouse.OverrideCursor = Cursors.Arrow;
                    if (Char.IsDigit(c) || Char.IsControl(c))
                    {
                        if (PageHeight.Length < 2)
                        PageHeight += c;

                        // A leading '0' is discarded as soon as it is collected, so the value can
                        // never start with zero.
                        if (PageHeight.Length == 1 && PageHeight == "0")
                            PageHeight = ""; // TFS A56036 - Size field - unable to set value zero
                    }
                }
                // TFS 82638 - Height field - letters in Height should not apply Hight, only numbers should be considered, Also special characters should not be allowed
                TxtpageHight.Text = PageHeight;
                Mouse.OverrideCursor = Cursors.Arrow;

                // The caret is restored to its old position, clamped to the shortened text.
                TxtpageHight.SelectionStart = cursorPosition <= TxtpageHight.Text.Length ? cursorPosition : TxtpageHight.Text.Length;
            }
            // The flag is cleared so that the next change is filtered unless key input sets it
            // again.
            HeightFlag = false;
        }

        // TFS 82637 - Size field in print setup window - Size field does not allow more than 2 digits, must be restricted to allow 3 digits
        // TFS 83659 - Multiple exceptions while interacting with the Print Settings window
        private void TxtpageWeidth_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This is the same filter as for height: non-digits are removed, at most two digits
            // are kept, and a leading zero is dropped.
            if (!WidthFlag)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                int cursorPosition = TxtpageWeidth.SelectionStart;
                string PageWidth = string.Empty;
                foreach (var c in TxtpageWeidth.Text.ToCharArray())
                {
                    Mouse.OverrideCursor = Cursors.Arrow;
                    if (Char.IsDigit(c) || Char.IsControl(c))
                    {
                        if (PageWidth.Length < 2)
                        PageWidth += c;
                        if (PageWidth.Length == 1 && PageWidth == "0")
                            PageWidth = ""; // TFS A56036 - Size field - unable to set value zero
                    }
                }
                // TFS 82637 - Size field in print setup window - Size field does not allow more than 2 digits, must be restricted to allow 3 digits
                TxtpageWeidth.Text = PageWidth;
                Mouse.OverrideCursor = Cursors.Arrow;
                TxtpageWeidth.SelectionStart = cursorPosition <= TxtpageWeidth.Text.Length ? cursorPosition : TxtpageWeidth.Text.Length;
            }
            // The flag is cleared so that the next change is filtered unless key input sets it
            // again.
            WidthFlag=false;
        }

        #region IDisposable method
        public void Dispose()
        {
            // Dispose the resources 
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Free the resources held by thie object
        private void Dispose(bool disposing)
        {
            // The hosted preview control is disposed only on the explicit Dispose path. No
            // finalizer is involved.
            if (disposing)
            {
                // Free the resources
                _printPreviewControl.Dispose();
            }
        }   
        #endregion
    } 
}
