using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication
{
    using GUI.Controller;
    using CompositeApplicationSettings;
    using Infrastructure.CommonTools;

    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Views;

    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private Bootstrapper bootstrapper;

        protected override void OnExit(ExitEventArgs e)
        {
            if (bootstrapper != null)
            {
                bootstrapper.Dispose();
                bootstrapper = null;
            }
            base.OnExit(e);
        }

        /// <summary>
        /// Culture is applied before anything else so the language dialog, the bootstrapper and the
        /// views all format text and numbers with the user's chosen language.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            string strCulture = CompositeApplicationUserSettings.Instance.ApplicationSettings.ApplicationLanguage;
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(strCulture);
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(strCulture);

            // GetCommandLineArgs includes the executable path as its first entry, so every
            // argument is scanned. The "UserChangeLanguage" flag only shows the language dialog
            // and returns, so the modules are never loaded in that run.
            String[] args = Environment.GetCommandLineArgs();
            foreach (var item in args)
            {
                if (string.Equals(item, "UserChangeLanguage"))
                {
                    ChangeLanguageDialog window = new ChangeLanguageDialog();
                    window.ShowDialog();
                    return;
                }
            }
            XceedLicense.RegisterXceedLicense();
            bootstrapper = new Bootstrapper();
            bootstrapper.Run();
            ApplicationServices.Getinstance().controllerService = new WinDropPlus.Services.UIController();
            ApplicationServices.Getinstance().controllerService.Register("ModesExploitation", typeof(Modules.MyEcodial.ModuleElectricalNetwork.View.Controls.ModesExploitation));
            // e.Args excludes the executable path, so the first entry here is the first real
            // argument and is taken as a file to open at startup.
            if (e.Args.Length > 0)
            {
                Session.CommandLineArgStartupFilePath = e.Args[0];
            }
            // Registered for every TextBox with handledEventsToo set to true, so the handler still
            // runs when a control has already marked the key as handled.
            EventManager.RegisterClassHandler(typeof(TextBox),
                UIElement.PreviewKeyDownEvent,
                new KeyEventHandler(UseNumericKeyDecimalAsDecimalSeparator),
                true);

            base.OnStartup(e);
        }

        /// <summary>
        /// Check if the group separator corresponds to the keyboard key
        /// </summary>
        /// <param name="keyCode">Key code to check</param>
        /// <returns>True if it corresponds</returns>
        static bool IsGroupSeparator(Key keyCode)
        {
            // The group separator is read from the UI culture, which startup sets to the same
            // culture as CurrentCulture.
            string strGroupSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberGroupSeparator;

            if (strGroupSeparator.Equals(","))
            {
                return keyCode.Equals(Key.OemComma);
            }
            if (strGroupSeparator.Equals("."))
            {
                return keyCode.Equals(Key.OemPeriod);
            }
            // Cultures whose group separator is blank after trimming, such as a space or a
            // no-break space, are matched to the space bar.
            return string.IsNullOrEmpty(strGroupSeparator.Trim()) && keyCode.Equals(Key.Space);
        }

        /// <summary>
        /// Use the numeric keypad decimal (,) as the decimal delimiter
        /// </summary>
        /// <param name="sender">TextBox in which event is set</param>
        /// <param name="e">Informations on the event</param>
        static void UseNumericKeyDecimalAsDecimalSeparator(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.DoubleElectricalProperty noDoubleProp = null;
                Modules.MyEcodial.Common.Data.ElectricalPropertyData prop = textBox.DataContext as Modules.MyEcodial.Common.Data.ElectricalPropertyData;
                Modules.MyEcodial.ModuleNetworkDefinition.View.Data.NetworkPropertyData network = textBox.DataContext as Modules.MyEcodial.ModuleNetworkDefinition.View.Data.NetworkPropertyData;
                if (prop != null)
                {
                    noDoubleProp = prop.DataSource as Kernel.ElectricalEquipment.ElectricalProperties.DoubleElectricalProperty;
                }
                else if (network != null)
                {
                    noDoubleProp = network.ParameterElecProp as Kernel.ElectricalEquipment.ElectricalProperties.DoubleElectricalProperty; ;
                }

                // The group separator key is swallowed only in boxes bound to a double electrical
                // property, so a value like "1,5" cannot gain a stray group separator.
                if (noDoubleProp != null)
                {
                    if (IsGroupSeparator(e.Key))
                    {
                        e.Handled = true;
                    }
                }

                // A keypad decimal key that was already swallowed above is left alone, so it is
                // never turned into text.
                if (e.Handled == false && e.Key == Key.Decimal)
                {
                    e.Handled = true;

                    // The key is replaced by text input carrying the culture's decimal separator.
                    // Under a culture using ",", the keypad key therefore types "," instead of
                    // ".".
                    TextCompositionEventArgs eventArgs = new TextCompositionEventArgs
                        (Keyboard.PrimaryDevice, new TextComposition(InputManager.Current, Keyboard.FocusedElement, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                    eventArgs.RoutedEvent = TextCompositionManager.TextInputEvent;
                    InputManager.Current.ProcessInput(eventArgs);
                }

            }
        }

    }
}
