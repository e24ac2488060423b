using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Data;
using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View.TreeProperties.Controls
{
    public partial class TreePropertiesUserControl : UserControl
    {
        /// <summary>
        /// The default is null; a change is passed to the instance's virtual OnTreeDatasChanged,
        /// which subclasses can override.
        /// </summary>
        public static readonly DependencyProperty TreeDatasProperty =
            DependencyProperty.Register("TreeDatas", typeof(TreePropertiesDatas), typeof(TreePropertiesUserControl), new FrameworkPropertyMetadata(null, OnTreeDatasChanged));

        public TreePropertiesUserControl()
        {
            this.InitializeComponent();
            this.MouseLeave += new MouseEventHandler(TreePropertiesUserControlMouseLeave);
        }
    
        public TreePropertiesDatas TreeDatas
        {
            get
            {
                return (TreePropertiesDatas) GetValue(TreeDatasProperty);
            }
            set
            {
                SetValue(TreeDatasProperty, value);
            }
        }

        private static void OnTreeDatasChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            ((TreePropertiesUserControl)d).OnTreeDatasChanged(args);
        }

        /// <summary>
        /// Empty by default; it only exists to be overridden.
        /// </summary>
        protected virtual void OnTreeDatasChanged(DependencyPropertyChangedEventArgs TreeData)
        {

        }

        /// <summary>
        /// A check box cell's click passes its state to the kernel through the property's displayed value.
        /// </summary>
        private void CheckBoxClick(object sender, RoutedEventArgs args)
        {
            var box = (CheckBox)sender;
            ((ElectricalPropertyData)box.DataContext).SetChecked(box.IsChecked == true);
        }

        private void TreePropertiesUserControlMouseLeave(object sender, MouseEventArgs e)
        {
            // Queued at Input priority, so it runs after the leave event has finished being
            // processed.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() =>
                 {
                     // A fake left-button MouseDown is raised from this control, so handlers that
                     // react to a click outside an open editor close it when the mouse leaves.
                     var args = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left)
                    {
                        RoutedEvent = Mouse.MouseDownEvent,
                        Source = this
                    };
                     this.RaiseEvent(args);
                 }));
        }
    }
}
