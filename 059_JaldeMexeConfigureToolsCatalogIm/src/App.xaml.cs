using System;
using System.Linq;
using System.Windows;

namespace JaldeMex.eConfigure.Tools.CatalogImport
{
    /// <summary>
    /// Starts the import window. Arguments "autostart" and "autoclose" (with or without a leading
    /// "/" or "-") are handed to the wizard.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool HasArgument(string name) =>
                e.Args.Any(a => a.TrimStart('/', '-').Equals(name, StringComparison.OrdinalIgnoreCase));

            MainWindow = new MainWindow(HasArgument("autostart"), HasArgument("autoclose"));
            MainWindow.Show();
        }
    }
}
