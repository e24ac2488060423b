/*
 * Runs a splash window bound to a SplashScreenViewModel that it observes for progress.
 * ShowSplashScreen keeps the window in a static field and shows it. When the opening storyboard
 * ends, it runs the view model's live update actions and then the caller's action.
 * CloseSplashScreen closes that stored window, so it needs ShowSplashScreen to have run first.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media.Animation;
using JaldeMex.CustomerSoftware.Pace.Shell.Framework;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.SplashScreen.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public sealed partial class SplashScreenWindow : IObserver
    {
        private static SplashScreenWindow window;
        private readonly SplashScreenViewModel screenViewModel;
        /// <summary>
        /// StartNew starts timing as soon as the field is set, which happens before either
        /// constructor body runs.
        /// </summary>
        private readonly Stopwatch elapsedTime = Stopwatch.StartNew();
        private bool autoCloseLaunched;

        public SplashScreenWindow()
        {
            InitializeComponent();
        }

        public SplashScreenWindow(SplashScreenViewModel splashScreenViewModel)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            Topmost = false;

            screenViewModel = splashScreenViewModel;
            DataContext = screenViewModel;
            screenViewModel.AddObserver(this);

            // With a progress bar, the auto-close step waits until Notify sees 100.
            if (splashScreenViewModel.ProgressBarVisible)
            {
                elapsedTime.Start();
                return;
            }

            LaunchAutoCloseTimer();
        }

        private void LaunchAutoCloseTimer()
        {
            // The flag makes this step run at most once, even if Notify reports 100 several times.
            if (autoCloseLaunched)
            {
                return;
            }

            autoCloseLaunched = true;
        }

        public void Notify()
        {
            // Both tests must hold: the bar is visible and its smooth value is exactly 100.0. A
            // value such as 99.9 returns early.
            if (!screenViewModel.ProgressBarVisible || screenViewModel.ProgressBarSmoothValue != 100.0)
            {
                return;
            }

            if (elapsedTime.IsRunning)
            {
                elapsedTime.Stop();
            }
            LaunchAutoCloseTimer();
        }

        public static void ShowSplashScreen(SplashScreenViewModel splashScreenViewModel, Action splashScreenAction)
        {
            window = new SplashScreenWindow(splashScreenViewModel);
            var openStoryboard = (Storyboard)window.FindResource("OnSplashScreenOpen");

            // The handler is attached before Show, so it is in place when the storyboard ends.
            openStoryboard.Completed += (s, e) =>
                                        {
                                            splashScreenViewModel.ProcessLiveUpdateActions();
                                            splashScreenAction();
                                        };
            window.Show();
        }

        public static void CloseSplashScreen()
        {
            window.Close();
        }
    }
}
