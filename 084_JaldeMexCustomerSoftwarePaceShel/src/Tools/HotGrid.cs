/*
 * Extends Grid with four edge strips (top, left, bottom, right) that act as drop targets for
 * dragged shell items. On Loaded the strips are added as children, styled and sized, and then
 * shown or collapsed from IsHotAreaVisible combined with the IsOnlyLeftRight and IsOnlyTopBottom
 * flags. A drop on a strip hides every strip and raises the bubbling HotAreaDropped event, which
 * reports the edge, the original drag arguments, this grid's row in its parent and
 * IsMainContainer. Style, background and thickness are read only during Loaded, while the three
 * visibility flags refresh the strips at once through their change callbacks.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Tools
{
    /// <summary>
    /// Shell sub-class of Grid to automatically manage hot areas to drag/drop shell items.
    /// </summary>
    public class HotGrid : Grid
    {
        #region Fields
        /// <summary>
        /// Only the two corners facing the grid's interior are rounded, so each strip's outer edge
        /// stays flush with the grid border.
        /// </summary>
        private readonly double hotAreaCornerRadius = 7;

        /// <summary>
        /// Each instance creates its strips once and reuses them, so a repeated Loaded restyles the
        /// same objects instead of making new ones.
        /// </summary>
        private readonly Border borderTop = new Border();
        private readonly Border borderLeft = new Border();
        private readonly Border borderBottom = new Border();
        private readonly Border borderRight = new Border();
        #endregion

        #region Properties
        /// <summary>
        /// Master switch for the strips; any change calls HotColdUpdate, and OnBorderDrop sets it
        /// back to false after each drop.
        /// </summary>
        public bool IsHotAreaVisible
        {
            get { return (bool)GetValue(IsHotAreaVisibleProperty); }
            set { SetValue(IsHotAreaVisibleProperty, value); }
        }

        /// <summary>
        /// Height of the top and bottom strips and width of the left and right ones, default 50.
        /// SetCommonProperties reads it, so a change shows only after the next Loaded.
        /// </summary>
        public int HotAreaThickness
        {
            get { return (int)GetValue(HotAreaThicknessProperty); }
            set { SetValue(HotAreaThicknessProperty, value); }
        }

        /// <summary>
        /// With the defaults (this true, IsOnlyTopBottom false) only the left and right strips can
        /// appear.
        /// </summary>
        public bool IsOnlyLeftRight
        {
            get { return (bool)GetValue(IsOnlyLeftRightProperty); }
            set { SetValue(IsOnlyLeftRightProperty, value); }
        }

        /// <summary>
        /// Setting both this and IsOnlyLeftRight to true makes HotColdUpdate collapse all four
        /// strips.
        /// </summary>
        public bool IsOnlyTopBottom
        {
            get { return (bool)GetValue(IsOnlyTopBottomProperty); }
            set { SetValue(IsOnlyTopBottomProperty, value); }
        }

        public int HotAreaMargin
        {
            get { return (int)GetValue(HotAreaMarginProperty); }
            set { SetValue(HotAreaMarginProperty, value); }
        }

        /// <summary>
        /// Used only when HotAreaStyle is null; defaults to LightBlue.
        /// </summary>
        public System.Windows.Media.Brush HotAreaBackground
        {
            get { return (System.Windows.Media.Brush)GetValue(HotAreaBackgroundProperty); }
            set { SetValue(HotAreaBackgroundProperty, value); }
        }

        /// <summary>
        /// Not used for layout here; it is only copied into the HotAreaDroppedRoutedEventArgs
        /// raised on a drop.
        /// </summary>
        public bool IsMainContainer
        {
            get { return (bool)GetValue(IsMainContainerProperty); }
            set { SetValue(IsMainContainerProperty, value); }
        }

        public string HotAreaStyleName
        {
            get { return (string)GetValue(HotAreaStyleNameProperty); }
            set { SetValue(HotAreaStyleNameProperty, value); }
        }

        /// <summary>
        /// When set, it replaces the brush entirely: SetCommonProperties assigns the style and
        /// leaves Background untouched.
        /// </summary>
        public Style HotAreaStyle
        {
            get { return (Style)GetValue(HotAreaStyleProperty); }
            set { SetValue(HotAreaStyleProperty, value); }
        }

        public int RowsNb
        {
            get { return RowDefinitions.Count; }
        }

        public int ColsNb
        {
            get { return ColumnDefinitions.Count; }
        }
        #endregion

        #region Events
        /// <summary>
        /// Because the event bubbles, handlers on ancestor elements also receive drops from this
        /// grid.
        /// </summary>
        public event EventHandler<HotAreaDroppedRoutedEventArgs> HotAreaDropped
        {
            add { AddHandler(HotAreaDroppedEvent, value); }
            remove { RemoveHandler(HotAreaDroppedEvent, value); }
        }
        #endregion

        #region Method(s)
        /// <summary>
        /// Default constructor of HotGrid class.
        /// </summary>
        public HotGrid()
        {
            // Loaded can fire again when the grid re-enters the visual tree. The Contains checks
            // keep a strip that already belongs to Children from being added twice, which would
            // fail since an element can have only one parent.
            Loaded += (s, e) =>
            {
                if (!Children.Contains(borderTop))
                {
                    Children.Add(borderTop);
                }

                if (!Children.Contains(borderLeft))
                {
                    Children.Add(borderLeft);
                }

                if (!Children.Contains(borderBottom))
                {
                    Children.Add(borderBottom);
                }

                if (!Children.Contains(borderRight))
                {
                    Children.Add(borderRight);
                }

                // Initialize hot areas
                InitializeHotArea();
                // Refresh hot area state
                HotColdUpdate();
            };
        }

        #region Private methods
        private void InitializeHotArea()
        {
            // The Stretch alignment must be set before SetCommonProperties, which uses it to
            // choose between setting Height and Width.
            borderTop.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            borderTop.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            borderTop.CornerRadius = new CornerRadius(0, 0, hotAreaCornerRadius, hotAreaCornerRadius);
            SetCommonProperties(borderTop);

            borderLeft.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            borderLeft.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            borderLeft.CornerRadius = new CornerRadius(0, hotAreaCornerRadius, hotAreaCornerRadius, 0);
            SetCommonProperties(borderLeft);

            borderBottom.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            borderBottom.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            borderBottom.CornerRadius = new CornerRadius(hotAreaCornerRadius, hotAreaCornerRadius, 0, 0);
            SetCommonProperties(borderBottom);

            borderRight.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            borderRight.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            borderRight.CornerRadius = new CornerRadius(hotAreaCornerRadius, 0, 0, hotAreaCornerRadius);
            SetCommonProperties(borderRight);
        }

        /// <summary>
        /// Applies the shared styling, sizing and drop wiring, and leaves the strip collapsed.
        /// </summary>
        private void SetCommonProperties(Border border)
        {
            if (HotAreaStyle != null)
            {
                border.Style = HotAreaStyle;
            }
            else
            {
                border.Background = HotAreaBackground;
            }

            border.Visibility = Visibility.Collapsed;
            // A span of 10 lets the strip cover the whole grid for layouts of up to 10 rows or
            // columns; Grid limits a larger span to the rows and columns that exist.
            Grid.SetRowSpan(border, 10);
            Grid.SetColumnSpan(border, 10);
            // Example with thickness 50: the top and bottom strips get height 50 and are inset 20
            // from the left and right sides, while the side strips get width 50 and are inset 20
            // from the top and bottom.
            if (border.HorizontalAlignment == System.Windows.HorizontalAlignment.Stretch)
            {
                border.Margin = new Thickness(20, 0, 20, 0);
                border.Height = HotAreaThickness;
            }
            else
            {
                border.Margin = new Thickness(0, 20, 0, 20);
                border.Width = HotAreaThickness;
            }

            // Removing before adding keeps a repeated Loaded from attaching the handler twice;
            // removing a handler that is not attached does nothing.
            border.Drop -= OnBorderDrop;
            border.Drop += OnBorderDrop;
        }

        private void OnBorderDrop(object sender, DragEventArgs e)
        {
            // Runs the grid's own OnDrop handling before the edge is resolved and the routed event
            // is raised.
            OnDrop(e);
            // Goes through the property, so its callback collapses all strips before handlers see
            // the event.
            IsHotAreaVisible = false;

            // The value stays HotDropNone only if the sender matches none of the four strips.
            var dropArea = HotDropArea.HotDropNone;
            if (sender == borderTop)
            {
                dropArea = HotDropArea.HotDropTop;
            }
            else if (sender == borderLeft)
            {
                dropArea = HotDropArea.HotDropLeft;
            }
            else if (sender == borderBottom)
            {
                dropArea = HotDropArea.HotDropBottom;
            }
            else if (sender == borderRight)
            {
                dropArea = HotDropArea.HotDropRight;
            }
            // GetRow(this) is the row of this grid within its parent Grid, not the row of the
            // strip that received the drop.
            var args = new HotAreaDroppedRoutedEventArgs(HotAreaDroppedEvent, dropArea, e, GetRow(this), IsMainContainer);
            RaiseEvent(args);
        }

        /// <summary>
        /// Example: IsHotAreaVisible true with the default flags (IsOnlyLeftRight true,
        /// IsOnlyTopBottom false) takes the first branch, so left and right become Visible and top
        /// and bottom stay Collapsed. With IsHotAreaVisible false, every branch collapses all
        /// strips.
        /// </summary>
        private void HotColdUpdate()
        {
            var value = (IsHotAreaVisible) ? Visibility.Visible : Visibility.Collapsed;
            // Each branch covers one combination of the two flags; the final else is the case
            // where both are true.
            if (IsOnlyLeftRight && !IsOnlyTopBottom)
            {
                borderTop.Visibility = Visibility.Collapsed;
                borderLeft.Visibility = value;
                borderBottom.Visibility = Visibility.Collapsed;
                borderRight.Visibility = value;
            }
            else if (!IsOnlyLeftRight && IsOnlyTopBottom)
            {
                borderTop.Visibility = value;
                borderLeft.Visibility = Visibility.Collapsed;
                borderBottom.Visibility = value;
                borderRight.Visibility = Visibility.Collapsed;
            }
            else if (!IsOnlyLeftRight && !IsOnlyTopBottom)
            {
                borderTop.Visibility = value;
                borderLeft.Visibility = value;
                borderBottom.Visibility = value;
                borderRight.Visibility = value;
            }
            else
            {
                borderTop.Visibility = Visibility.Collapsed;
                borderLeft.Visibility = Visibility.Collapsed;
                borderBottom.Visibility = Visibility.Collapsed;
                borderRight.Visibility = Visibility.Collapsed;
            }
        }
        #endregion
        #endregion

        #region Dependency Properties
        /// <summary>
        /// The default is false, so the strips start collapsed until a drag operation turns them
        /// on.
        /// </summary>
        public static readonly DependencyProperty IsHotAreaVisibleProperty =
            DependencyProperty.Register("IsHotAreaVisible",
                                        typeof(bool),
                                        typeof(HotGrid),
                                        new FrameworkPropertyMetadata(false, (d, e) => ((HotGrid) d).HotColdUpdate()));

        /// <summary>
        /// This property has no change callback, so an updated value reaches the strips only
        /// through InitializeHotArea on the next Loaded.
        /// </summary>
        public static readonly DependencyProperty HotAreaThicknessProperty =
            DependencyProperty.Register("HotAreaThickness",
                                        typeof(int),
                                        typeof(HotGrid),
                                        new FrameworkPropertyMetadata(50));

        /// <summary>
        /// This callback and the one below refresh the strips immediately, even before the first
        /// Loaded, because the Border fields already exist.
        /// </summary>
        public static readonly DependencyProperty IsOnlyLeftRightProperty =
            DependencyProperty.Register("IsOnlyLeftRight",
                                        typeof(bool),
                                        typeof(HotGrid),
                                        new FrameworkPropertyMetadata(true, (d, e) => ((HotGrid) d).HotColdUpdate()));

        public static readonly DependencyProperty IsOnlyTopBottomProperty =
            DependencyProperty.Register("IsOnlyTopBottom",
                                        typeof(bool),
                                        typeof(HotGrid),
                                        new FrameworkPropertyMetadata(false, (d, e) => ((HotGrid) d).HotColdUpdate()));

        public static readonly DependencyProperty HotAreaMarginProperty =
            DependencyProperty.Register("HotAreaMargin",
                                        typeof(int),
                                        typeof(HotGrid),
                                        new FrameworkPropertyMetadata(0));

        /// <summary>
        /// This property has no change callback; the brush is copied into the strips only while
        /// they are initialized.
        /// </summary>
        public static readonly DependencyProperty HotAreaBackgroundProperty =
            DependencyProperty.Register("HotAreaBackground",
                                        typeof(System.Windows.Media.Brush),
                                        typeof(HotGrid),
                                        new FrameworkPropertyMetadata(System.Windows.Media.Brushes.LightBlue));

        public static readonly DependencyProperty IsMainContainerProperty =
            DependencyProperty.Register("IsMainContainer",
                                        typeof(bool),
                                        typeof(HotGrid),
                                        new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty HotAreaStyleNameProperty =
            DependencyProperty.Register("HotAreaStyleName",
                                        typeof(string),
                                        typeof(HotGrid),
                                        new FrameworkPropertyMetadata(string.Empty));
        /// <summary>
        /// Like the background, a new style reaches the strips only when InitializeHotArea runs
        /// again.
        /// </summary>
        public static readonly DependencyProperty HotAreaStyleProperty =
            DependencyProperty.Register("HotAreaStyle",
                                        typeof(Style),
                                        typeof(HotGrid),
                                        new FrameworkPropertyMetadata(null));
        #endregion

        #region Routed Events
        /// <summary>
        /// Registered with the Bubble strategy, so the event travels from this grid up through its
        /// ancestors.
        /// </summary>
        public static readonly RoutedEvent HotAreaDroppedEvent =
            EventManager.RegisterRoutedEvent("HotAreaDropped",
                                             RoutingStrategy.Bubble,
                                             typeof(EventHandler<HotAreaDroppedRoutedEventArgs>),
                                             typeof(HotGrid));
        #endregion
    }
}
