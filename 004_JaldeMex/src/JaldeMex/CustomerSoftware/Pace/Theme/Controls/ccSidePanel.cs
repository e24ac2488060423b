/*
 * A TabControl whose layout switches between a docked state named by Orientation and a top state,
 * by swapping templates looked up from resources. It reapplies Orientation when loaded and when
 * the template's CloseIcon border is pressed, while ccSidePanelItem switches it to "Top" on
 * mouse-up.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.Pace.Theme.Controls
{
    public class ccSidePanel : TabControl
    {
        private static int MIN_TAB_SIZE = 25;

        [Description("Set orientation of sidePanel")]
        [Category("Values")]
        [DefaultValue("Left")]
        [Browsable(true)]
        public string Orientation
        {
            get; set;
        }

        static ccSidePanel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ccSidePanel),
                new FrameworkPropertyMetadata(typeof(ccSidePanel)));
        }

        public ccSidePanel()
        {
            Orientation = "Left";
            this.Loaded += new RoutedEventHandler(ccSidePanel_Loaded);
        }

        private void ccSidePanel_Loaded(object sender, RoutedEventArgs e)
        {
            changeState(Orientation);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            DependencyObject closeIcon = GetTemplateChild("CloseIcon");
            if (closeIcon != null)
            {
                ((Border)closeIcon).MouseDown +=
                    new MouseButtonEventHandler(ccSidePanel_BorderMouseDown);
            }

        }

        /// <summary>
        /// The target both picks the tab strip side and forms the resource keys, e.g. "Left" gives
        /// Dock.Left and keys ccSidePanel_Left and ccSidePanelItem_Left; an unmatched value keeps
        /// the current placement but still sets those keys.
        /// </summary>
        public void changeState(string target)
        {
            int currentTab = SelectedIndex;
            switch (target)
            {
                case "Top": TabStripPlacement = Dock.Top; break;
                case "Left": TabStripPlacement = Dock.Left; break;
                case "Right": TabStripPlacement = Dock.Right; break;
            }
            this.SetResourceReference(TemplateProperty, "ccSidePanel_" + target);
            // Every item must be a ccSidePanelItem, or the foreach cast throws.
            foreach (ccSidePanelItem item in Items)
            {
                item.SetResourceReference(
                    TemplateProperty, 
                    "ccSidePanelItem_" + target);
            } 
            // Restores the selection captured before the templates were swapped.
            SelectedIndex = currentTab;
        }

        private void ccSidePanel_BorderMouseDown(
            object sender, 
            MouseButtonEventArgs e)
        {
            changeState(Orientation);
        }

        private T FindParentOfType<T>(DependencyObject item) where T : DependencyObject
        {
            DependencyObject parent = null;
            // The type test starts at the grandparent of item and continues up the visual tree.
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
