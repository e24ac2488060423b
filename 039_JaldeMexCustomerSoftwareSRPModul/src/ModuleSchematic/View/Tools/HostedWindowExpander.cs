using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.CSEnvironnementSettings;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleSchematic.View.Tools
{
    /// <summary>
    /// A control which allow to host conent in a new
    /// window using a animation
    /// </summary>
    public class HostedWindowExpander : Expander
    {
        /// <summary>
        /// Fields
        /// </summary>
        private readonly Window hostWindow;
        /// <summary>
        /// Set once the control has been loaded inside a window; Loaded can fire again, so the
        /// handlers below are attached again on each load.
        /// </summary>
        private Window parentWindow;
        private FrameworkElement headerSite;
        /// <summary>
        /// Becomes true on the first Loaded that finds a parent window and never goes back; until
        /// then showHostedWindow does nothing.
        /// </summary>
        private bool isLoaded; 

        #region public properties

        /// <summary>
        /// Gets or sets the Content to act as a host.
        /// </summary>
        public object HostedContent
        {
            get { return GetValue(HostedContentProperty); }
            set { SetValue(HostedContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the length of animation time.
        /// </summary>
        public double AnimationTime
        {
            get { return (double)GetValue(AnimationTimeProperty); }
            set { SetValue(AnimationTimeProperty, (double)value); }
        }

        /// <summary>
        /// Gets or sets the host content width.
        /// </summary>
        public double HostedContentWidth
        {
            get { return (double)GetValue(HostedContentWidthProperty); }
            set { SetValue(HostedContentWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the host content height.
        /// </summary>
        public double HostedContentHeight
        {
            get { return (double)GetValue(HostedContentHeightProperty); }
            set { SetValue(HostedContentHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the header site visibility.
        /// </summary>
        public Visibility HeaderSiteVisibility
        {
            get { return (Visibility)GetValue(HeaderSiteVisibilityProperty); }
            set { SetValue(HeaderSiteVisibilityProperty, value); }
        } 

        #endregion

        #region dependency properties

        /// <summary>
        /// <see cref="DependencyProperty"/> for the Content.
        /// </summary>
        public static readonly DependencyProperty HostedContentProperty =
            DependencyProperty.Register("HostedContent", typeof(object), typeof(HostedWindowExpander), new UIPropertyMetadata(null));

        /// <summary>
        /// <see cref="DependencyProperty"/> for the animation time.
        /// </summary>
        public static readonly DependencyProperty AnimationTimeProperty =
            DependencyProperty.Register("AnimationTime", typeof(double), typeof(HostedWindowExpander), new UIPropertyMetadata(300.00));

        /// <summary>
        /// <see cref="DependencyProperty"/> for the host content width.
        /// </summary>
        public static readonly DependencyProperty HostedContentWidthProperty =
            DependencyProperty.Register("HostedContentWidth", typeof(double), typeof(HostedWindowExpander), new FrameworkPropertyMetadata(150.0));

        /// <summary>
        /// <see cref="DependencyProperty"/> for the host content height.
        /// </summary>
        public static readonly DependencyProperty HostedContentHeightProperty =
            DependencyProperty.Register("HostedContentHeight", typeof(double), typeof(HostedWindowExpander), new UIPropertyMetadata(50.0));

        /// <summary>
        /// <see cref="DependencyProperty"/> for the header site visibility
        /// </summary>
        public static readonly DependencyProperty HeaderSiteVisibilityProperty =
            DependencyProperty.Register("HeaderSiteVisibility", typeof(Visibility), typeof(HostedWindowExpander), new UIPropertyMetadata(Visibility.Visible, OnHeaderSiteVisibilityChanged));

        private static void OnHeaderSiteVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HostedWindowExpander expander = (HostedWindowExpander)d;
            if (expander.headerSite != null)
                expander.headerSite.Visibility = (Visibility)e.NewValue;
        }

        #endregion

        #region internal properties

        /// <summary>
        /// gets a safe design mode value.
        /// </summary>
        private bool IsInDesignMode
        {
            get
            {
                return DesignerProperties.GetIsInDesignMode(this);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="HostedWindowExpander"/> class.
        /// </summary>
        public HostedWindowExpander()
            : base()
        {
            // Init the host window and the transparency animation
            hostWindow = new Window()
            {
                Opacity = 0,
                AllowsTransparency = true,
                Background = Brushes.Transparent,
                ShowInTaskbar = false,
                WindowStyle = WindowStyle.None,
                SizeToContent = System.Windows.SizeToContent.WidthAndHeight,
            };

            // attach the event handler for the loaded event
            Loaded += (s, e) =>
                          {
                              // Null while the control is not inside a window; then no handlers
                              // are attached and isLoaded stays false.
                              parentWindow = Window.GetWindow(this);
                              if (parentWindow != null)
                              {
                                  // attach to move event of the parent window
                                  parentWindow.LocationChanged -= OnParentWindowLocationChanged;
                                  parentWindow.LocationChanged += OnParentWindowLocationChanged;
                                  // attach to resize event of the parent window
                                  parentWindow.SizeChanged -= OnParentWindowSizeChanged;
                                  parentWindow.SizeChanged += OnParentWindowSizeChanged;
                                  // attach to close event of the parent window
                                  parentWindow.Closed -= OnParentWindowClosed;
                                  parentWindow.Closed += OnParentWindowClosed;

                                  // Only the first load with a parent window can show the popup
                                  // for an expander that starts expanded, since OnExpanded ran
                                  // before isLoaded was set.
                                  if (!isLoaded)
                                  {
                                      isLoaded = true;

                                      // Show the dialog if the expander has to be expanded
                                      if (IsExpanded)
                                          showHostedWindow();
                                  }
                              }
                              // The header visibility is applied on load because OnApplyTemplate
                              // only finds the header site.
                              if (headerSite != null)
                              {
                                  headerSite.Visibility = HeaderSiteVisibility;
                              }
                          };
        }

        /// <summary>
        /// Called when the Expander is expanded.
        /// </summary>
        protected override void OnExpanded()
        {
            base.OnExpanded();
            // In the designer no popup window is opened.
            if (!IsInDesignMode)
            {
                showHostedWindow();
            }
        }

        /// <summary>
        /// Show the hosted window.
        /// </summary>
        private void showHostedWindow()
        {
            // Before the first load there is no owner or screen position, so expanding does
            // nothing yet.
            if (isLoaded)
            {
                // AnimationTime is in milliseconds; the default 300 gives a 0.3 second fade in
                // from the current opacity.
                DoubleAnimation GoToOpacityOne = new DoubleAnimation(1.0, new Duration(TimeSpan.FromMilliseconds(AnimationTime)));
                // Once the fade ends the window is placed again and shown once more, so it follows
                // any layout change made during the animation.
                GoToOpacityOne.Completed += (s, e) =>
                    {
                        // update the host window location
                        UpdateHostWindowLocation();

                        // make the hose window visible
                        hostWindow.Show();
                        // Hardware acceleration is set again after the second Show, as it was
                        // after the first.
                        WinDropPlus.Services.UIController.ManageHardwareAcceleration(hostWindow, CSEnvironnementSettings.Instance.IsHardwareAccelerated);
                    };

                // update the host window location
                UpdateHostWindowLocation();

                // make the hose window visible
                hostWindow.Show();

                // The window is shown at opacity 0 before the animation starts, so it fades in and
                // does not flash.
                WinDropPlus.Services.UIController.ManageHardwareAcceleration(hostWindow, CSEnvironnementSettings.Instance.IsHardwareAccelerated);

                // start the animation
                hostWindow.BeginAnimation(Window.OpacityProperty, GoToOpacityOne);

                // init the host window content
                hostWindow.Content = HostedContent;

                // attach the parent window
                hostWindow.Owner = parentWindow;
            }
        }

        /// <summary>
        /// Called when the Expander is collapsed.
        /// </summary>
        protected override void OnCollapsed()
        {
            base.OnCollapsed();
            // Unlike showHostedWindow, this runs without the isLoaded check; the window is only
            // hidden, never closed, so it can be shown again.
            if (!IsInDesignMode)
            {
                // Fades from the current opacity to 0 over AnimationTime milliseconds.
                DoubleAnimation GoToOpacityZero = new DoubleAnimation(0.0, new Duration(TimeSpan.FromMilliseconds(AnimationTime)));
                GoToOpacityZero.Completed += (s, e) =>
                    {
                        // when the animation is done close the host window
                        hostWindow.Hide();
                    };

                // start the animation
                hostWindow.BeginAnimation(Window.OpacityProperty, GoToOpacityZero);
            }
        }

        /// <summary>
        /// Called when the control visual tree is created.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The template must hold a FrameworkElement named "HeaderSite"; placing the popup
            // depends on it.
            headerSite = Template.FindName("HeaderSite", this) as FrameworkElement;
            if (headerSite == null)
            {
                throw new InvalidOperationException("Cannot find header site in the template");
            }
        }

        /// <summary>
        /// Called when the parent window is closed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains 
        /// the event data.</param>
        private void OnParentWindowClosed(object sender, EventArgs e)
        {
            // close the host window
            hostWindow.Close();
        }

        /// <summary>
        /// Called when the parent window is resized.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="SizeChangedEventArgs"/> that contains 
        /// the event data.</param>
        private void OnParentWindowSizeChanged(object sender,
             SizeChangedEventArgs e)
        {
            // update the host window if the expander is 
            // expanded and the hosted window is shown
            if (IsExpanded && hostWindow != null)
                UpdateHostWindowLocation();
        }

        /// <summary>
        /// Called when the the parent window is moved.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="EventArgs"/> that contains 
        /// the event data.</param>
        private void OnParentWindowLocationChanged(object sender, EventArgs e)
        {
            // update the host window if the expander is 
            // expanded and the hosted window is shown
            if (IsExpanded && hostWindow != null)
                UpdateHostWindowLocation();
        }

        /// <summary>
        /// Update the host window location.
        /// </summary>
        public void UpdateHostWindowLocation()
        {
            // Before the template is applied there is no reference point, so the window is not
            // moved.
            if (headerSite != null)
            {
                // PointToScreen throws InvalidOperationException when the header is not connected
                // to a presentation source; the move is then skipped.
                try
                {
                    // get the host content position in the
                    // screen coordinate
                    Point hostPosition = headerSite.PointToScreen(new Point(0, 0));

                    // set the new window location, according 
                    // to the expander expand direction
                    if (ExpandDirection == ExpandDirection.Right)
                    {
                        // Right: the left edge is placed at the right edge of the header, e.g.
                        // header at X=100, width 20 gives Left=120.
                        hostWindow.Left = hostPosition.X + (headerSite.ActualWidth);
                        hostWindow.Top = hostPosition.Y;
                    }
                    else if (ExpandDirection == ExpandDirection.Left)
                    {
                        // Left: the window is moved left by
                        // HostedContentWidth, e.g. 100 - 150 = -50 with the default width.
                        hostWindow.Left = hostPosition.X - HostedContentWidth;
                        hostWindow.Top = hostPosition.Y;
                    }
                    else if (ExpandDirection == ExpandDirection.Down)
                    {
                        // Down: the window sits directly under the header, e.g. header at X=100,
                        // Y=100, height 20 gives Left=100, Top=120.
                        hostWindow.Left = hostPosition.X;
                        hostWindow.Top = hostPosition.Y + (headerSite.ActualHeight);
                    }
                    else if (ExpandDirection == ExpandDirection.Up)
                    {
                        hostWindow.Left = hostPosition.X;
                        hostWindow.Top = hostPosition.Y - hostWindow.ActualHeight;
                    }
                }
                catch (InvalidOperationException)
                {
                    return;
                }
            }
        }
    }
}
