/*
 * Hosts the login page in an embedded browser, inside a window that starts invisible: zero size,
 * no border, not in the taskbar and not activated. The window becomes a normal 960 by 640 dialog
 * only when the browser navigates to the production login page. Navigating to the redirect host
 * reads the userId query value as the token and closes the window. For a registered user, a
 * ten-second timer closes the still-open window and leaves the token null; an unregistered user
 * has no timeout.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Navigation;
using System.Web;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Resource;
using System.Net.Security;
using System.Windows.Threading;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Views
{
    /// <summary>
    /// Interaction logic for OAuthWindow.xaml
    /// </summary>
    public partial class OAuthWindow
    {
        #region Attributes

        private string _token;
        /// <summary>
        /// Started in the constructor; stopped when it ticks or when login completes.
        /// </summary>
        private readonly DispatcherTimer _timeOutTimer = new DispatcherTimer();

        /// <summary>
        /// Read by the caller after ShowDialog returns; null or empty means no redirect supplied a
        /// user id.
        /// </summary>
        public string AuthenticationToken
        {
            get { return _token; }
            set { _token = value; }
        }

        private PRMRegistrationHandler _dataContext;
        private readonly bool _isUserRegistered;
        #endregion

        private bool ServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        public OAuthWindow(PRMRegistrationHandler registrationHandler, bool isUserRegistered)
        {
            InitializeComponent();
            _dataContext = registrationHandler;

            // Navigation starts at the handler's connect URL as soon as the source is set.
            myBrowser.Source = new Uri(registrationHandler.OAuthConnectUrl);
            Application.Current.MainWindow.Show();
            Owner = Application.Current.MainWindow;

            // The window starts hidden; if the flow redirects without reaching the login page, it
            // is never shown.
            Height = 0;
            Width = 0;
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            ShowActivated = false;

            myBrowser.Navigating += myBrowser_Navigating;

            // Sets the process-wide ServicePointManager callback, so it applies to later
            // HttpWebRequest connections in the process and not only to this window.
            ServicePointManager.ServerCertificateValidationCallback = ServerCertificateValidationCallback;
            _isUserRegistered = isUserRegistered;
            _timeOutTimer.Tick += TimeOutTimer_Tick;
            // Ten seconds: hours, minutes and seconds are 0, 0 and 10.
            _timeOutTimer.Interval = new TimeSpan(0, 0, 10);
            _timeOutTimer.Start();    
        }

        private void TimeOutTimer_Tick(object sender, EventArgs e)
        {
            _timeOutTimer.Stop();
            // Only registered users time out; for an unregistered user the tick just stops the
            // timer and the window stays open.
            if (_isUserRegistered)
            {
                Close();
            }
        }

        private void myBrowser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            var loginPageUrl = CompositeApplicationResource.LoginPageLink_Prod;
            // Exact string match: a login URL that differs in query or trailing slash leaves the
            // window hidden.
            if (e.Uri.ToString() == loginPageUrl)
            {
                Title = CompositeApplicationResource.Msg_LoginWindow;
                Height = 640;
                Width = 960;
                WindowStyle = WindowStyle.SingleBorderWindow;
                ShowInTaskbar = true;
                ShowActivated = true;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            
            //Access token can be extracted from redirected url which host within this app content.
            if (e.Uri != null && e.Uri.Host == (new Uri(HttpUtility.UrlDecode("https://EcodialAdvanceCalculation.dot.con"))).Host)
            {
                // Closing from inside Navigating ends the caller's ShowDialog with the token
                // already set.
                OnLoggedIn(e.Uri);
            }
        }

        private void OnLoggedIn(Uri redirect)
        {
            ExtratctToken(redirect);
            // Stops the timer so it cannot tick again after the window has closed.
            _timeOutTimer.Stop();
            Close();
        }

        private void ExtratctToken(Uri redirect)
        {
            // For example, the query ?userId=abc&x=1 gives the token "abc"; with no userId the
            // indexer returns null and the token becomes null.
            NameValueCollection queryString = HttpUtility.ParseQueryString(redirect.Query);
            var userId = queryString["userId"];
            _token = userId;
        }
    }
}
