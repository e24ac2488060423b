using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Data;
using System.Globalization;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Controls
{
    public partial class SE_WPF_ModuleProtectionCurveSettingUserControl : UserControl
    {
        public SE_WPF_ModuleProtectionCurveSettingUserControl()
        {
            InitializeComponent();
        }


        private void Slider_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only a CurveSetting with at least one allowed value is written back; the typed or
            // slid text is parsed with the current culture, the same culture CurveSetting formats
            // with.
            CurveSetting settings = DataContext as CurveSetting;
            if (settings != null && settings.PossibleValues.Count > 0)
            {
                // The wait cursor is restored afterwards, so the write-back runs synchronously
                // here.
                Cursor c = Cursor;
                Cursor = Cursors.Wait;
               
                settings.UpdateElectricalProperty(double.Parse(settings.CurrentValue, CultureInfo.CurrentCulture));

                Cursor = c;
            }
        }

        /// <summary>
        /// Rejects any composed text holding a character that is neither a digit nor the current
        /// culture's decimal separator; minus signs and exponents are blocked too.
        /// </summary>
        private void TextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        {
            bool b = true;
            string st = e.Text;
            if (!string.IsNullOrEmpty(st))
            {
                foreach(char z in st)
                {
                    if (
                        !(char.IsDigit(z) || (z.ToString() == CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))                        
                    )
                    {
                        b = false;
                    }
                }
            }
            if (!b) { e.Handled = true; }
        }

        /// <summary>
        /// Space does not arrive through PreviewTextInput, so it has to be swallowed here.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
                e.Handled = true;
        }
    }
}
