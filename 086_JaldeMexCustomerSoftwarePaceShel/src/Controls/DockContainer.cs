using System;
using System.Windows;
using System.Windows.Controls;
using NCoverExclusions;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Services;
using System.IO;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls
{
    /// <summary>
    /// Represents a panel is dockable, and can dynamically adapt its size to its content when expanded.
    /// </summary>
    [CoverageExclude]
    public class DockContainer : Expander, IPersistentLayout
    {
        /// <summary>
        /// Set once the first sizing has run. A container loaded collapsed leaves it false, so its
        /// first expand applies DefaultWidth or DefaultHeight in RestorePreviousSize.
        /// </summary>
        private bool isLoaded = false;
        private double previousWidth = double.NaN;
        private double previousHeight = double.NaN;
        /// <summary>
        /// -1 means nothing recorded yet. RestorePreviousSize applies a stored limit only when it
        /// is at least zero, so -1 or a NaN from LoadLayout keeps the current limit.
        /// </summary>
        private double previousMinWidth = -1;
        private double previousMinHeight = -1;
        private double previousMaxWidth = -1;
        private double previousMaxHeight = -1;

        /// <summary>
        /// Identifies the DefaultWidth dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultWidthProperty =
            DependencyProperty.Register(
            "DefaultWidth",
            typeof(double),
            typeof(DockContainer),
            new UIPropertyMetadata(double.NaN));
        /// <summary>
        /// Identifies the DefaultHeight dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultHeightProperty =
            DependencyProperty.Register(
            "DefaultHeight",
            typeof(double),
            typeof(DockContainer),
            new UIPropertyMetadata(double.NaN));

        /// <summary>
        /// Thickness of a collapsed container along its sizing axis, and the floor for DefaultWidth
        /// and DefaultHeight; a DefaultHeight of 20 becomes 30.
        /// </summary>
        private const double DefaultMinWidth = 30;
        private const double DefaultMinHeight = 30;


        /// <summary>
        /// Identifies the DynamicallyAdaptSizeToContent dependency property.
        /// </summary>
        public static readonly DependencyProperty DynamicallyAdaptSizeToContentProperty =
            DependencyProperty.Register(
            "DynamicallyAdaptSizeToContent",
            typeof(bool),
            typeof(DockContainer),
            new UIPropertyMetadata(true));
        /// <summary>
        /// Gets or sets the default width of the <see cref="DockContainer" />.
        /// <para>This value will be used on application start up if it's not NaN.</para>
        /// </summary>
        /// <value>The default width.</value>
        public double DefaultWidth
        {
            get { return (double)GetValue(DefaultWidthProperty); }
            set { SetValue(DefaultWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the default height of the <see cref="DockContainer" />.
        /// <para>This value will be used on application start up if it's not NaN.</para>
        /// </summary>
        /// <value>The default height.</value>
        public double DefaultHeight
        {
            get { return (double)GetValue(DefaultHeightProperty); }
            set { SetValue(DefaultHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DockContainer" />
        /// must dynamically adapt its size to its content.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [dynamically adapt size to content]; otherwise, <c>false</c>.
        /// </value>
        public bool DynamicallyAdaptSizeToContent
        {
            get { return (bool)GetValue(DynamicallyAdaptSizeToContentProperty); }
            set { SetValue(DynamicallyAdaptSizeToContentProperty, value); }
        }

        /// <summary>
        /// Static member initializer.
        /// </summary>
        static DockContainer()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DockContainer), new FrameworkPropertyMetadata(typeof(DockContainer)));
            // Containers default to Left docking, so unless told otherwise they size along their
            // width. DockChanged runs only when the value actually changes.
            DockPanel.DockProperty.OverrideMetadata(typeof(DockContainer), new FrameworkPropertyMetadata(Dock.Left, DockChanged));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DockContainer" /> class.
        /// </summary>
        public DockContainer()
        {
            this.Expanded += new RoutedEventHandler(OnExpanded);
            this.Collapsed += new RoutedEventHandler(OnCollapsed);
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        /// <summary>
        /// Top or Bottom docking sizes the container by its height; any other dock sizes it by its
        /// width.
        /// </summary>
        private bool IsHorizontal()
        {
            return DockPanel.GetDock(this) == Dock.Top || DockPanel.GetDock(this) == Dock.Bottom;
        }

        private static void DockChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DockContainer)d).DockChanged();
        }

        /// <summary>
        /// Only the axis that now runs along the docked edge is set back to automatic so it
        /// stretches. Its last actual size is kept for when the dock switches back.
        /// </summary>
        private void DockChanged()
        {
            // The size of the DockContainer must be reinitialized.
            if (IsHorizontal())
            {
                previousWidth = this.ActualWidth;
                this.Width = double.NaN;
            }
            else
            {
                previousHeight = this.ActualHeight;
                this.Height = double.NaN;
            }
        }

        /// <summary>
        /// Loaded can be raised more than once, so the first-time sizing is guarded by isLoaded.
        /// </summary>
        private void OnLoaded(Object sender, RoutedEventArgs e)
        {
            // If DockContainer not expanded, no size is specified and set the default size
            if (!this.IsExpanded)
            {
                // Starting collapsed: pin the container to 30 but keep any stored size, so the
                // first expand has something to restore.
                SetDefaultSize(true);
            }
            else
            {
                // If it's the first time the DockContainer is loaded, initialize it's size :
                // Either size to content, either size to specified default size.
                if (!isLoaded)
                {
                    // Set before RestorePreviousSize below, so that method does not apply the
                    // defaults a second time.
                    isLoaded = true;
                    
                    if (IsHorizontal())
                    {
                        if (!double.IsNaN(DefaultHeight))
                            this.Height = Math.Max(DefaultMinHeight, DefaultHeight);
                    }
                    else
                    {
                        if (!double.IsNaN(DefaultWidth))
                            this.Width = Math.Max(DefaultMinWidth, DefaultWidth);
                    }

                    // Capture the current size and limits, then reapply them, leaving an explicit
                    // size that no longer follows the content.
                    if (!this.DynamicallyAdaptSizeToContent)
                    {
                        SetDefaultSize(false);
                        if (IsHorizontal() && !double.IsNaN(DefaultHeight))
                            previousHeight = Math.Max(DefaultMinHeight, DefaultHeight);
                        else if (!IsHorizontal() && !double.IsNaN(DefaultWidth))
                            previousWidth = Math.Max(DefaultMinWidth, DefaultWidth);

                        RestorePreviousSize();
                    }
                }

                else
                {
                    if (!this.DynamicallyAdaptSizeToContent)
                    {
                        SetDefaultSize(false);
                        RestorePreviousSize();
                    }
                }
            }
        }

        private void OnCollapsed(Object sender, RoutedEventArgs e)
        {
            // Expanded and Collapsed are routed events, so a nested Expander in the content also
            // arrives here. Only this container's own events change its size.
            if (e.Source.Equals(this))
            {
                SetDefaultSize(false);
            }
        }

        private void OnExpanded(Object sender, RoutedEventArgs e)
        {
            if (e.Source.Equals(this))
            {
                RestorePreviousSize();
            }
        }

        /// <summary>
        /// Pins the sizing axis with min, max and size all 30, so a collapsed container cannot be
        /// resized. Stored limits keep the larger of the old and current value; with the default
        /// MaxHeight, Math.Max(-1, +infinity) stores +infinity.
        /// </summary>
        private void SetDefaultSize(bool isCollapsed)
        {
            if (IsHorizontal())
            {
                
                previousMinHeight = Math.Max(this.MinHeight, previousMinHeight);
                previousMaxHeight = Math.Max(previousMaxHeight, this.MaxHeight);

                this.MinHeight = DefaultMinHeight;
                this.MaxHeight = DefaultMinHeight;

                // On collapse the current size is captured. When called while already collapsed,
                // the stored size wins and the actual size is used only if nothing is stored.
                if (!isCollapsed)
                    previousHeight = this.ActualHeight;
                else
                {
                    previousHeight = double.IsNaN(previousHeight) ? ActualHeight : previousHeight;
                }

                this.Height = DefaultMinHeight;
            }
            else
            {
                previousMinWidth = Math.Max(previousMinWidth, this.MinWidth);
                previousMaxWidth = Math.Max(previousMaxWidth, this.MaxWidth);

                this.MinWidth = DefaultMinWidth;
                this.MaxWidth = DefaultMinWidth;

                if (!isCollapsed)
                    previousWidth = this.ActualWidth;
                else
                {
                    previousWidth = double.IsNaN(previousWidth) ? ActualWidth : previousWidth;
                }

                this.Width = DefaultMinWidth;
            }
        }

        /// <summary>
        /// Reverses SetDefaultSize on the sizing axis by restoring the stored limits and size. A
        /// NaN stored size leaves that axis on automatic sizing.
        /// </summary>
        private void RestorePreviousSize()
        {
            if (IsHorizontal())
            {
                this.MinHeight = previousMinHeight >= 0 ? previousMinHeight : this.MinHeight;
                this.MaxHeight = previousMaxHeight >= 0 ? previousMaxHeight : this.MaxHeight;

                // First expand of a container loaded collapsed: DefaultHeight, floored at 30,
                // replaces the captured size.
                if (!isLoaded)
                {
                    isLoaded = true;
                    if (!double.IsNaN(DefaultHeight))
                        previousHeight = Math.Max(DefaultMinHeight, DefaultHeight);
                }

                this.Height = previousHeight;
            }
            else
            {
                this.MinWidth = previousMinWidth >= 0 ? previousMinWidth : this.MinWidth;
                this.MaxWidth = previousMaxWidth >= 0 ? previousMaxWidth : this.MaxWidth;

                if (!isLoaded)
                {
                    isLoaded = true;
                    if (!double.IsNaN(DefaultWidth))
                        previousWidth = Math.Max(DefaultMinWidth, DefaultWidth);
                }

                this.Width = previousWidth;
            }
        }

        #region IPersistentLayout Members

        /// <summary>
        /// Saves the layout of the element into the specified writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void SaveLayout(StreamWriter writer)
        {
            // we don't save explicitely the IsExpanded value because it is set by code according
            // to the position in the panel. Instead of that, we save the visibility which has the same
            // information
            writer.WriteLine(this.Visibility.ToString());

            // Nine lines in total, in the order LoadLayout reads them. The invariant culture keeps
            // the decimal separator independent of the user's locale.
            writer.WriteLine(previousHeight.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(previousWidth.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(previousMinHeight.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(previousMinWidth.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(previousMaxHeight.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(previousMaxWidth.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(this.Width.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(this.Height.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Loads the layout of the element from the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void LoadLayout(StreamReader reader)
        {
            // Read visibility
            string s = reader.ReadLine();
            // Case is ignored. An unknown name throws ArgumentException, and a missing line throws
            // ArgumentNullException.
            this.Visibility = (Visibility)Enum.Parse(typeof(Visibility), s, true);

            // Read previous height
            previousHeight = double.NaN;
            // Each value falls back to its preset only on FormatException. At the end of the
            // stream ReadLine returns null, and double.Parse then throws ArgumentNullException,
            // which is not caught.
            try
            {
                previousHeight = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // The loaded value was NaN, so we do nothing
            }

            // Read previous width
            previousWidth = double.NaN;
            try
            {
                previousWidth = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // The loaded value was NaN, so we do nothing
            }

            // Read previous min height
            previousMinHeight = double.NaN;
            try
            {
                previousMinHeight = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // The loaded value was NaN, so we do nothing
            }

            // Read previous min width
            previousMinWidth = double.NaN;
            try
            {
                previousMinWidth = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // The loaded value was NaN, so we do nothing
            }

            // Read previous max height
            previousMaxHeight = double.PositiveInfinity;
            // Max limits fall back to +infinity, the WPF default for no upper limit, rather than
            // NaN.
            try
            {
                previousMaxHeight = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // The loaded value was +infinity, so we do nothing
            }

            // Read previous max width
            previousMaxWidth = double.PositiveInfinity;
            try
            {
                previousMaxWidth = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // The loaded value was +infinity, so we do nothing
            }

            // Read width
            this.Width = double.NaN;
            // Both sizes start on automatic, so a line that fails to parse leaves that axis sized
            // to its content.
            this.Height = double.NaN;
            try
            {
                this.Width = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // The loaded value was NaN, so we do nothing
            }

            // Read height
            try
            {
                this.Height = double.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // The loaded value was NaN, so we do nothing
            }
        }
        #endregion
    }
}
