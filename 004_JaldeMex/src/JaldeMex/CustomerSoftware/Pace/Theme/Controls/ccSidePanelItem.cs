/*
 * A TabItem that, once loaded, locates its enclosing ccSidePanel and on mouse-up switches that
 * panel to its top layout.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace JaldeMex.CustomerSoftware.Pace.Theme.Controls
{
    public class ccSidePanelItem : TabItem
    {
        private ccSidePanel parent;
        MouseButtonEventHandler _handler;

        static ccSidePanelItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ccSidePanelItem),
                new FrameworkPropertyMetadata(typeof(ccSidePanelItem)));
        }

        public ccSidePanelItem()
        {
            this.Loaded += new RoutedEventHandler(ccSidePanelItem_Loaded);
        }

        private void ccSidePanelItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Begins the type test at the grandparent, since FindParentOfType steps up twice
            // before comparing.
            parent = this.FindParentOfType<ccSidePanel>(this);
            _handler =
              new MouseButtonEventHandler(
                  ccSidePanelItem_MouseUp);
            this.MouseUp += _handler;
        }

        private void ccSidePanelItem_MouseUp(
            object sender,
            MouseButtonEventArgs e)
        {
            // Dock.Top.ToString() yields "Top", the key changeState matches; the handler is
            // detached first and reattached only on a later Loaded.
            if (parent.TabStripPlacement != Dock.Top)
            {
                this.MouseUp -= _handler;
                parent.changeState(Dock.Top.ToString());
            }
        }


        private T FindParentOfType<T>(DependencyObject item) where T : DependencyObject
        {
            DependencyObject parent = null;
            // Walks VisualTreeHelper parents until one's exact runtime type equals T; subclasses
            // of T do not match.
            if (item != null)
            {
                parent = VisualTreeHelper.GetParent(item);
                if (parent != null)
                    do
                    {
                        parent = VisualTreeHelper.GetParent(parent);
                    } while (parent.GetType() != typeof(T));
            }
            return parent as T;
        }

    }
}
