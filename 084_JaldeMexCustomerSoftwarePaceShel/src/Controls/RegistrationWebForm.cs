using System;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// Shows the registration web site, posting the registration data to it.
    /// </summary>
    public class RegistrationWebForm : Window
    {
        public RegistrationWebForm(Uri registrationWebsite, byte[] postData)
        {
            var browser = new WebBrowser();
            Content = browser;
            Width = 800;
            Height = 600;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Loaded += (s, e) => browser.Navigate(registrationWebsite, null, postData, "Content-Type: application/x-www-form-urlencoded\r\n");
        }
    }
}
