using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;

using log4net;
using log4net.Config;

using Unity;

using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.CompositeApplicationSettings;
using JaldeMex.CustomerSoftware.Pace.Shell.Properties;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Views;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

using System.Windows.Threading;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Data;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application 
    {
        /// <summary>
        /// Called when the application launches from the main() method
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Set on CurrentCulture the application language
            string applicationLanguageCode = CompositeApplicationUserSettings.Instance.ApplicationSettings.ApplicationLanguage;
            // Both the UI culture (resource lookup) and the formatting culture are taken from the
            // saved language, so parsing and display use the same separators the user sees in the
            // interface.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(applicationLanguageCode);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(applicationLanguageCode);

            foreach (string arg in Environment.GetCommandLineArgs())
            {
                // When started with this argument the process only shows the language dialog and
                // returns before logging, the bootstrapper and the main shell are set up.
                if (String.Equals(arg, "UserChangeLanguage"))
                {
                    ChangeLanguageDialog dialog = new ChangeLanguageDialog();
                    dialog.ShowDialog();
                    return;
                }
            }
            JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools.XceedLicense.RegisterXceedLicense();

            // The Shell's tracking identity is the application's name, country and version.
            Settings.Default["ImprovementProgramApplicationName"] = ConfigurationManager.AppSettings["Application.Name"];
            Settings.Default["ImprovementProgramCountryName"] = ConfigurationManager.AppSettings["Application.Country"];
            Settings.Default["ImprovementProgramVersionName"] = ConfigurationManager.AppSettings["Application.Version"];

            // Fix Log file location.    
            try
            {
                Settings.Default["ImprovementProgramTrackingPath"] = Path.GetTempPath();
            }
            catch (SecurityException)
            {
                // If the temp path cannot be read, the common application data folder is tried;
                // any failure there leaves the setting as it was.
                try
                {
                    Settings.Default["ImprovementProgramTrackingPath"] = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                }
                catch (Exception)
                {
                }
            }

            // The timestamp property must be set before the configurator runs so that appenders
            // can use it in their file names, giving one log file per launch, e.g.
            // 20240131_142530.
            log4net.GlobalContext.Properties["currentdate"] = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            XmlConfigurator.Configure();

            {
                Bootstrapper bootstrapper = new Bootstrapper();
                bootstrapper.Run();

                // The controller service is created after the bootstrapper has run and before the
                // base startup, so views shown later can resolve these registered names.
                ApplicationServices.Getinstance().controllerService = new WinDropPlus.Services.UIController();
                ApplicationServices.Getinstance().controllerService.Register("ModesExploitation", typeof(JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleElectricalNetwork.View.Controls.ModesExploitation));
                ApplicationServices.Getinstance().controllerService.Register("ExportGridDataToExcel", typeof(JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleElectricalNetwork.View.Controls.ExportGridDataToExcel));

                if (e.Args.Length > 0)
                {
                    // Only the first argument is taken as the project to open; further arguments
                    // are ignored.
                    Session.CommandLineArgStartupFilePath = e.Args[0];
                }

                // Registered with handledEventsToo set to true so the handler also sees key
                // presses already marked handled by the text box or its templates.
                EventManager.RegisterClassHandler(typeof(TextBox), UIElement.PreviewKeyDownEvent,
                                             new KeyEventHandler(UseNumericKeyDecimalAsDecimalSeparator), true);
                base.OnStartup(e);
            }
        }

        /// <summary>
        /// Tells whether the specified <see cref="Key"/> is the group separator character of the current <see cref="CultureInfo"/>
        /// </summary>
        /// <param name="keyCode">the key code</param>
        /// <returns><c>true</c> if <paramref name="keyCode"/> equals the group separator; otherwise <c>false</c></returns>
        private static bool IsGroupSeparator(Key keyCode)
        {
            string groupSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberGroupSeparator;
            // Only comma, period or a blank separator map to a key; any other separator never
            // matches, so no key is blocked.
            if (groupSeparator.Equals(","))
            {
                return Key.OemComma.Equals(keyCode);
            }
            else if (groupSeparator.Equals("."))
            {
                return Key.OemPeriod.Equals(keyCode);
            }
            // A blank separator such as a space or no-break space is matched by the space bar.
            return String.IsNullOrEmpty(groupSeparator.Trim()) && Key.Space.Equals(keyCode);
        }

        /// <summary>
        /// Method to use Oem comma key or numerkeyPad.. as decimal separator
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">the key event arguments</param>
        private static void UseNumericKeyDecimalAsDecimalSeparator(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;
            if (null != textBox)
            {
                DoubleElectricalProperty prop = null;

                ElectricalPropertyData data = textBox.DataContext as ElectricalPropertyData;
                NetworkPropertyData netData = textBox.DataContext as NetworkPropertyData;

                //Check properties data type
                if (data != null)
                    prop = data.DataSource as DoubleElectricalProperty;
                else if (netData != null)
                    prop = (netData.ParameterElecProp as DoubleElectricalProperty);

                // Group separator keys are swallowed only in fields bound to a double property, so
                // other text boxes still accept them.
                if (null != prop && IsGroupSeparator(e.Key))
                {
                    e.Handled = true;
                }

                // The keypad decimal key is replaced by the current culture's decimal separator,
                // e.g. a comma under a French culture, so it is always typed as the separator the
                // parser expects.
                if (!e.Handled && Key.Decimal.Equals(e.Key))
                {
                    e.Handled = true;
                    TextCompositionEventArgs args
                        = new TextCompositionEventArgs(Keyboard.PrimaryDevice, new TextComposition(InputManager.Current,
                                                               Keyboard.FocusedElement,
                                                               NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                    // The synthetic text input is routed to the focused element as if typed, after
                    // the original key is marked handled.
                    args.RoutedEvent = TextCompositionManager.TextInputEvent;
                    InputManager.Current.ProcessInput(args);
                }
            }
        }
    }
}
