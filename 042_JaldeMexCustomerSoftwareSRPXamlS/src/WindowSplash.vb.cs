namespace JaldeMex.CustomerSoftware.SRP.XamlSplashScreen
{
    using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
    using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.CSEnvironnementSettings;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using WinDropPlus.Services;

    /// <summary>
    /// Splash window shown for at least MINIMUM_TOTAL_TIME ms. It closes through a one-shot timer
    /// that runs the "window_Close" storyboard, then maximizes the parent window.
    /// </summary>
    public class WindowSplash : Window, JaldeMex.CustomerSoftware.Pace.Shell.Framework.IObserver, IDisposable, System.Windows.Markup.IComponentConnector
    {
        internal WindowSplash Window;
        private bool _contentLoaded;
        /// <summary>
        /// Starts timing at construction, so the minimum display time counts from when the splash
        /// object is created.
        /// </summary>
        private readonly Stopwatch _ElapsedTime = Stopwatch.StartNew();
        private const int MINIMUM_TOTAL_TIME = 5000;
        internal BeginStoryboard window_Open_BeginStoryboard;
        private static WindowSplash _instance;
        private SplashContext _context;
        internal Border GlobalBorder;
        internal Grid LayoutRoot;
        internal Label labelApplicationName;
        internal Label labelVersion;
        internal Label labelCountry;
        internal Label labelSlogan;
        internal Border logo_Application;
        internal Label ProgressBar_Caption1;
        internal Label ProgressBar_Percentage;
        internal Label LabProgressBar_Percentage;
        internal ProgressBar ProgressBar;
        internal Border logo_Zallanex;
        private readonly Window _parentWindow;
        private TimeOutFunctions _tof;
        private Timer _stateTimer;
        private bool _AutoCloseLaunched;
        
        public WindowSplash()
        {
            this._AutoCloseLaunched = false;
        }
        
        internal WindowSplash(Window oParentWindow, SplashContext oContext)
        {
            this._AutoCloseLaunched = false;
            this._parentWindow = oParentWindow;
            this.WindowSplash_Init(oContext);
        }

        private void WindowSplash_Init(SplashContext oContext)
        {
            try
            {
                this.InitializeComponent();
                // The Context setter binds LayoutRoot and registers this window as observer, so it
                // must run after InitializeComponent has set LayoutRoot.
                this.Context = oContext;
                if (oContext.ProgressBarVisible == false)
                {
                    // With no progress bar, nothing will report 100 %, so closing is scheduled by
                    // time alone.
                    this.LaunchAutoCloseTimer(MINIMUM_TOTAL_TIME);
                }
                else
                {
                    this._ElapsedTime.Start();
                }
            }
            catch (XamlParseException ex)
            {
                showException(ex);
            }
            catch (Exception ex)
            {
                showException(ex);
            }
        }

        public void ParentWindow_Prepare()
        {
            if (this._parentWindow != null)
            {
                this._parentWindow.WindowState = WindowState.Minimized;
                this._parentWindow.Show();

                UIController.ManageHardwareAcceleration(
                    this._parentWindow, 
                    CSEnvironnementSettings.Instance.IsHardwareAccelerated);
            }
        }

        public void ParentWindow_Show()
        {
            if (this._parentWindow != null)
            {
                this._parentWindow.WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Runs at most once. Notify can fire many times once progress reaches 100, and only the
        /// first call arms the timer.
        /// </summary>
        private void LaunchAutoCloseTimer(int dueTime)
        {
            if (this._AutoCloseLaunched == true)
            {
                return;
            }
            this._AutoCloseLaunched = true;

            var oAutoEvent = new AutoResetEvent(false);
            this._tof = new TimeOutFunctions(this);

            // Create the delegate that invokes methods for the timer.
            var oTimerCallback = new TimerCallback(this._tof.Storyboard_Close_Start);

            // Period Timeout.Infinite makes this a single callback on a thread-pool thread, hence
            // the dispatcher hop in TimeOutFunctions.
            this._stateTimer = new Timer(oTimerCallback, oAutoEvent, dueTime, Timeout.Infinite);
        }

        protected void ContextChanged()
        {
            this.LayoutRoot.DataContext = this._context;
            // Registers for Notify callbacks. Setting Context again registers this window again.
            this._context.AddObserver(this);
        }

        public SplashContext Context
        {
            set
            {
                this._context = value;
                this.ContextChanged();
            }
            get { return this._context; }
        }
        
        private static void showException(Exception ex)
        {
            // Joins the message of every nested InnerException, one per line.
            var sErrorMessage = "";
            Exception currentEx = ex;
            do
            {
                sErrorMessage += currentEx.Message + "\r\n";
                currentEx = currentEx.InnerException;
            } while (currentEx != null);

            MessageBox.Show("Erreur d'initialisation de WindowSplash: " + sErrorMessage);
        }

        public void Notify()
        {
            if (this._context.ProgressBarVisible == true)
            {
                if (this._context.ProgressBarSmoothValue >= 100d)
                {
                    // 500 ms is used when the stopwatch was already stopped by an earlier call.
                    int value = 500; //default is 500, 
                    if (this._ElapsedTime.IsRunning == true)
                    {
                        this._ElapsedTime.Stop();
                        if (this._ElapsedTime.ElapsedMilliseconds < 5000)
                        {
                            // Keeps the splash up for the rest of the 5 s. For example, 3200 ms
                            // elapsed gives a 1800 ms delay.
                            value = MINIMUM_TOTAL_TIME - Convert.ToInt32(this._ElapsedTime.ElapsedMilliseconds);
                        }
                    }
                    // Clamps to at least 1 ms so the timer due time is never zero or negative.
                    if (value < 1)
                    {
                        value = 1;
                    }
                    
                    this.LaunchAutoCloseTimer(value);
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._stateTimer != null)
                {
                    this._stateTimer.Dispose();
                }
                if (_instance == this)
                {
                    _instance = null;
                }
            }
        }

        /// <summary>
        /// Only the first call creates the instance. Later calls reuse it and ignore the new parent
        /// and context.
        /// </summary>
        public static void ShowSplashScreen(Window oParentWindow, SplashContext oContext)
        {
            if (_instance == null)
            {
                _instance = new WindowSplash(oParentWindow, oContext);
            }

            // Affiche la fenêtre
            ShowSplashScreen();
        }

        private static void ShowSplashScreen()
        {
            //Lance la fenetre dans un thread à part
            var dlgt = new ThreadStart(() =>
                                           {
                                               // The new thread only queues work on the window's
                                               // own dispatcher, so Show still runs on the UI
                                               // thread that created the window.
                                               _instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                                                new Action(() =>
                                                                                               {
                                                    _instance.Show();

                    UIController.ManageHardwareAcceleration(
                        _instance,
                        CSEnvironnementSettings.Instance.IsHardwareAccelerated);

                                                    // Drops Topmost once the window is shown, so other
                                                    // windows can come in front of it.
                                                    _instance.Topmost = false;
                                               }));
                                           });

            var sendingThread = new Thread(dlgt);
            sendingThread.Start();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/JaldeMex.SRP.SplashScreen;component/windowsplash.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never), DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.Window = ((WindowSplash)(target));
                    return;
                case 2:
                    this.window_Open_BeginStoryboard = ((BeginStoryboard)(target));
                    return;
                case 3:
                    this.GlobalBorder = ((Border)(target));
                    return;
                case 4:
                    this.LayoutRoot = ((Grid)(target));
                    return;
                case 5:
                    this.labelApplicationName = ((Label)(target));
                    return;
                case 6:
                    this.labelVersion = ((Label)(target));
                    return;
                case 7:
                    this.labelCountry = ((Label)(target));
                    return;
                case 8:
                    this.labelSlogan = ((Label)(target));
                    return;
                case 9:
                    this.logo_Application = ((Border)(target));
                    return;
                case 10:
                    this.ProgressBar_Caption1 = ((Label)(target));
                    return;
                case 11:
                    this.ProgressBar_Percentage = ((Label)(target));
                    return;
                case 12:
                    this.LabProgressBar_Percentage = ((Label)(target));
                    return;
                case 13:
                    this.ProgressBar = ((ProgressBar)(target));
                    return;
                case 14:
                    this.logo_Zallanex = ((Border)(target));
                    return;
                default:
                    this._contentLoaded = true;
                    return;
            }
        }
    }

    #region TimeOutFunctions

    internal class TimeOutFunctions
    {
        private readonly WindowSplash _winSplash;

        public TimeOutFunctions(WindowSplash winSplash)
        {
            this._winSplash = winSplash;
        }

        /// <summary>
        /// Timer callback. It uses a synchronous Invoke because the storyboard and windows must be
        /// touched on the UI thread.
        /// </summary>
        public void Storyboard_Close_Start(Object stateInfo)
        {
            this._winSplash.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                                                                                        {
                // FindResource throws when the key is missing, so the null check only covers a
                // resource whose value is null.
                var dsd = this._winSplash.FindResource("window_Close");
                if (dsd != null)
                {
                    var story = (Storyboard) dsd;
                    // A handler is added on each run, so the shared storyboard resource collects
                    // handlers if this runs again.
                    story.Completed += Storyboard_Close_Completed;
                    // Shows the parent minimized before the fade, so it exists behind the splash
                    // when the splash closes.
                    this._winSplash.ParentWindow_Prepare();

                    // Blocks the UI thread for 500 ms before the fade starts.
                    System.Threading.Thread.Sleep(500);
                    story.Begin(this._winSplash);
                }
            }));
            ((WaitHandle)stateInfo).Close();
        }
        
        ///<Remarks>if we apply the intro animation, we don't see the parent window at the end, so we directly close the window at the end</Remarks>
        public void Storyboard_Close_Completed(Object obj, EventArgs e)
        {
            this._winSplash.Close();
            // Maximizes the parent only after the splash has closed.
            this._winSplash.ParentWindow_Show();
            this._winSplash.Dispose();
        }
    }
    #endregion
}
