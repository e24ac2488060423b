// Stand-in for Syncfusion's DockingManager (Syncfusion.Tools.Wpf, paid, not served): a plain docking panel
// with the members the shell (084) calls. Children dock to the side given by SideInDockedMode around the main
// view, which fills the rest; closing hides
// a child, activating shows it again; the dock state is saved and loaded as a list of DockingParams. There
// are no floating windows and no dragging, so WindowDragStart and WindowDragEnd are never raised.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;

namespace Syncfusion.Windows.Tools.Controls
{
    public enum DockState { Dock, Float, Hidden }

    public enum DockSide { None, Left, Top, Right, Bottom }

    /// <summary>Where a child may be docked; this stand-in only knows "anywhere".</summary>
    public enum DockAbility { All }

    public class DockStateChangingEventArgs : EventArgs
    {
        public DockStateChangingEventArgs(DockState targetState)
        {
            TargetState = targetState;
        }

        public DockState TargetState { get; private set; }
    }

    public delegate void DockStateChangingEventHandler(FrameworkElement sender, DockStateChangingEventArgs e);

    /// <summary>The header of a docked child.</summary>
    public class DockHeaderPresenter : ContentControl
    {
    }

    /// <summary>The splitter between docked children (this stand-in lays children out without one).</summary>
    public class Splitter : Control
    {
    }

    /// <summary>One child's entry in a saved dock state.</summary>
    public class DockingParams
    {
        public string Name { get; set; }
        public DockState State { get; set; }
        public DockSide SideDocked { get; set; }
        public DockSide SideRelativetoContainer { get; set; }
        public string TargetDocked { get; set; }
        public int IndexInDockMode { get; set; }
        public double DesiredWidthInDockedMode { get; set; }
        public double DesiredHeightInDockedMode { get; set; }
        public double ContainerWidth { get; set; }
        public double ContainerHeight { get; set; }

        /// <summary>Saved as its width and height, so that an empty size (negative infinite width) reads back.</summary>
        [XmlIgnore]
        public Size ContainerSize
        {
            get { return ContainerWidth >= 0 && ContainerHeight >= 0 ? new Size(ContainerWidth, ContainerHeight) : Size.Empty; }
            set { ContainerWidth = value.Width; ContainerHeight = value.Height; }
        }
    }

    public class DockingManager : DockPanel, IDisposable
    {
        public static readonly DependencyProperty StateProperty = Attached("State", DockState.Dock);
        public static readonly DependencyProperty HeaderProperty = Attached("Header", (object)null);
        public static readonly DependencyProperty CanMaximizeProperty = Attached("CanMaximize", true);
        public static readonly DependencyProperty CanMinimizeProperty = Attached("CanMinimize", true);
        public static readonly DependencyProperty CanCloseProperty = Attached("CanClose", true);
        public static readonly DependencyProperty NoHeaderProperty = Attached("NoHeader", false);
        public static readonly DependencyProperty DockAbilityProperty = Attached("DockAbility", DockAbility.All);
        public static readonly DependencyProperty SideInDockedModeProperty = DependencyProperty.RegisterAttached("SideInDockedMode", typeof(DockSide), typeof(DockingManager), new PropertyMetadata(DockSide.Left, OnSideChanged));
        public static readonly DependencyProperty SideRelativetoContainerProperty = Attached("SideRelativetoContainer", DockSide.None);
        public static readonly DependencyProperty TargetNameInDockedModeProperty = Attached("TargetNameInDockedMode", string.Empty);
        public static readonly DependencyProperty IndexInDockModeProperty = Attached("IndexInDockMode", 0);
        public static readonly DependencyProperty DesiredWidthInDockedModeProperty = Attached("DesiredWidthInDockedMode", double.NaN);
        public static readonly DependencyProperty DesiredHeightInDockedModeProperty = Attached("DesiredHeightInDockedMode", double.NaN);
        public static readonly DependencyProperty DockedElementsContainerDesiredSizeProperty = Attached("DockedElementsContainerDesiredSize", Size.Empty);

        private List<DockingParams> lastState;

        public event DockStateChangingEventHandler DockStateChanging;
        public event RoutedEventHandler WindowDragStart;
        public event RoutedEventHandler WindowDragEnd;

        private static DependencyProperty Attached<T>(string name, T defaultValue)
        {
            return DependencyProperty.RegisterAttached(name, typeof(T), typeof(DockingManager), new PropertyMetadata(defaultValue));
        }

        private static void OnSideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch ((DockSide)e.NewValue)
            {
                case DockSide.Top: SetDock((UIElement)d, Dock.Top); break;
                case DockSide.Right: SetDock((UIElement)d, Dock.Right); break;
                case DockSide.Bottom: SetDock((UIElement)d, Dock.Bottom); break;
                default: SetDock((UIElement)d, Dock.Left); break;
            }
        }

        public static DockState GetState(DependencyObject obj) { return (DockState)obj.GetValue(StateProperty); }
        public static void SetState(DependencyObject obj, DockState value) { obj.SetValue(StateProperty, value); }
        public static void SetHeader(DependencyObject obj, object value) { obj.SetValue(HeaderProperty, value); }
        public static void SetCanMaximize(DependencyObject obj, bool value) { obj.SetValue(CanMaximizeProperty, value); }
        public static void SetCanMinimize(DependencyObject obj, bool value) { obj.SetValue(CanMinimizeProperty, value); }
        public static void SetCanClose(DependencyObject obj, bool value) { obj.SetValue(CanCloseProperty, value); }
        public static void SetNoHeader(DependencyObject obj, bool value) { obj.SetValue(NoHeaderProperty, value); }
        public static void SetDockAbility(DependencyObject obj, DockAbility value) { obj.SetValue(DockAbilityProperty, value); }
        public static void SetSideInDockedMode(DependencyObject obj, DockSide value) { obj.SetValue(SideInDockedModeProperty, value); }
        public static DockSide GetSideRelativetoContainer(DependencyObject obj) { return (DockSide)obj.GetValue(SideRelativetoContainerProperty); }
        public static void SetSideRelativetoContainer(DependencyObject obj, DockSide value) { obj.SetValue(SideRelativetoContainerProperty, value); }
        public static void SetTargetNameInDockedMode(DependencyObject obj, string value) { obj.SetValue(TargetNameInDockedModeProperty, value); }
        public static void SetIndexInDockMode(DependencyObject obj, int value) { obj.SetValue(IndexInDockModeProperty, value); }
        public static void SetDockedElementsContainerDesiredSize(DependencyObject obj, Size value) { obj.SetValue(DockedElementsContainerDesiredSizeProperty, value); }

        /// <summary>Closes (hides) a child.</summary>
        public void ExecuteClose(FrameworkElement element)
        {
            ChangeState(element, DockState.Hidden);
        }

        /// <summary>Shows the child of the given name again.</summary>
        public void ActivateWindow(string name)
        {
            FrameworkElement element = Children.OfType<FrameworkElement>().FirstOrDefault(c => c.Name == name);
            if (element != null)
            {
                ChangeState(element, DockState.Dock);
            }
        }

        private void ChangeState(FrameworkElement element, DockState state)
        {
            if (DockStateChanging != null)
            {
                DockStateChanging(element, new DockStateChangingEventArgs(state));
            }

            SetState(element, state);
            element.Visibility = state == DockState.Hidden ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Each shown child docks to its side of what the children before it leave, and the first shown child that
        /// is docked to no other (the task's main view) fills the rest; with none, the last shown child does.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            List<UIElement> shown = Children.OfType<UIElement>().Where(c => c.Visibility != Visibility.Collapsed).ToList();
            UIElement fill = shown.FirstOrDefault(c => string.IsNullOrEmpty((string)c.GetValue(TargetNameInDockedModeProperty))) ?? shown.LastOrDefault();
            Rect rest = new Rect(arrangeSize);
            foreach (UIElement child in shown.Where(c => c != fill))
            {
                double width = Math.Min(child.DesiredSize.Width, rest.Width);
                double height = Math.Min(child.DesiredSize.Height, rest.Height);
                switch (GetDock(child))
                {
                    case Dock.Left: child.Arrange(new Rect(rest.X, rest.Y, width, rest.Height)); rest.X += width; rest.Width -= width; break;
                    case Dock.Right: child.Arrange(new Rect(rest.Right - width, rest.Y, width, rest.Height)); rest.Width -= width; break;
                    case Dock.Top: child.Arrange(new Rect(rest.X, rest.Y, rest.Width, height)); rest.Y += height; rest.Height -= height; break;
                    default: child.Arrange(new Rect(rest.X, rest.Bottom - height, rest.Width, height)); rest.Height -= height; break;
                }
            }
            if (fill != null)
            {
                fill.Arrange(rest);
            }
            return arrangeSize;
        }

        public void SaveDockState(XmlWriter writer)
        {
            lastState = Children.OfType<FrameworkElement>().Select(c => new DockingParams
            {
                Name = c.Name,
                State = GetState(c),
                SideDocked = (DockSide)c.GetValue(SideInDockedModeProperty),
                SideRelativetoContainer = GetSideRelativetoContainer(c),
                TargetDocked = (string)c.GetValue(TargetNameInDockedModeProperty),
                IndexInDockMode = (int)c.GetValue(IndexInDockModeProperty),
                DesiredWidthInDockedMode = SizeOf(c.ActualWidth, (double)c.GetValue(DesiredWidthInDockedModeProperty)),
                DesiredHeightInDockedMode = SizeOf(c.ActualHeight, (double)c.GetValue(DesiredHeightInDockedModeProperty)),
                ContainerSize = (Size)c.GetValue(DockedElementsContainerDesiredSizeProperty),
            }).ToList();
            new XmlSerializer(typeof(List<DockingParams>)).Serialize(writer, lastState);
            writer.Flush();
        }

        /// <summary>The laid-out size, else the desired one; never negative nor NaN.</summary>
        private static double SizeOf(double actual, double desired)
        {
            return actual > 0 ? actual : (desired > 0 && !double.IsInfinity(desired) ? desired : 0);
        }

        public void LoadDockState(XmlReader reader)
        {
            Apply((List<DockingParams>)new XmlSerializer(typeof(List<DockingParams>)).Deserialize(reader));
        }

        /// <summary>Loads the state saved last.</summary>
        public void LoadDockState()
        {
            Apply(lastState);
        }

        private void Apply(IEnumerable<DockingParams> state)
        {
            if (state == null)
            {
                return;
            }

            foreach (DockingParams param in state)
            {
                FrameworkElement element = Children.OfType<FrameworkElement>().FirstOrDefault(c => c.Name == param.Name);
                if (element != null)
                {
                    SetSideInDockedMode(element, param.SideDocked);
                    SetSideRelativetoContainer(element, param.SideRelativetoContainer);
                    SetTargetNameInDockedMode(element, param.TargetDocked);
                    SetIndexInDockMode(element, param.IndexInDockMode);
                    element.SetValue(DesiredWidthInDockedModeProperty, param.DesiredWidthInDockedMode);
                    element.SetValue(DesiredHeightInDockedModeProperty, param.DesiredHeightInDockedMode);
                    SetDockedElementsContainerDesiredSize(element, param.ContainerSize);
                    ChangeState(element, param.State == DockState.Hidden ? DockState.Hidden : DockState.Dock);
                }
            }
        }

        /// <summary>Forgets the saved state and shows every child.</summary>
        public void ResetState()
        {
            lastState = null;
            foreach (FrameworkElement element in Children.OfType<FrameworkElement>())
            {
                SetState(element, DockState.Dock);
                element.Visibility = Visibility.Visible;
            }
        }

        public void Dispose()
        {
            Children.Clear();
        }
    }
}
