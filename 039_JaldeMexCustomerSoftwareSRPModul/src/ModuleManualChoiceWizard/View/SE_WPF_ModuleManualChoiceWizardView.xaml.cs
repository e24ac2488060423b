using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleManualChoiceWizard.View
{
    /// <summary>
    /// Interaction logic for SE_WPF_ModuleManualChoiceWizardView.xaml
    /// </summary>
    /// 
    public partial class SE_WPF_ModuleManualChoiceWizardView : UserControl, ISE_WPF_ModuleManualChoiceWizardView
    {
        public SE_WPF_ModuleManualChoiceWizardView()
        {
            InitializeComponent();
            Loaded += SeWpfModuleManualChoiceWizardViewLoaded;
        }

        /// <summary>
        /// Runs once the view is loaded. It takes non-input elements out of focus and tab order,
        /// then brings the three lists back in stages.
        /// </summary>
        private void SeWpfModuleManualChoiceWizardViewLoaded(object sender, RoutedEventArgs e)
        {
            var components = TreeHelper.FindVisualChildren<UIElement>(this);

            foreach (UIElement o in components)
            {
                // Only these control kinds stay focusable and in the tab order; every other visual
                // child is skipped by keyboard navigation.
                var isFocusableComponent = (o is TextBox || o is ListBox || o is ListBoxItem || o is Button ||
                                           o is RadioButton || o is ComboBox);
                if (!isFocusableComponent)
                {
                    o.Focusable = false;
                    KeyboardNavigation.SetIsTabStop(o, false);
                }
            }

            // The templates are saved before they are cleared so they can be restored below.
            // SecondResultList reuses the ResultList template.
            var orderListItemTemplate = OrderList.ItemTemplate;
            var resultListItemTemplate = ResultList.ItemTemplate;

            // Hidden rather than Collapsed keeps the layout space, so the page does not shift when
            // the lists reappear.
            OrderList.Visibility = Visibility.Hidden;
            ResultList.Visibility = Visibility.Hidden;
            SecondResultList.Visibility = Visibility.Hidden;
            
            // HACK: On enleve temporairement les datatemplates pour eviter un out of memory exception aleatoire !!
            // on les retablis a la fin du chargement de la page, apres le rendu trop gourmand en ressource, ce qui rend l'exception peut probable
            OrderList.ItemTemplate = null;
            ResultList.ItemTemplate = null;
            SecondResultList.ItemTemplate = null;
            // Loaded priority runs before Input priority, so the templates are back before the
            // lists are shown again.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action( () => 
                                 {
                                    OrderList.ItemTemplate = orderListItemTemplate;
                                    ResultList.ItemTemplate = resultListItemTemplate;
                                    SecondResultList.ItemTemplate = resultListItemTemplate;
                                 } ));

            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
             {
                 // An empty list has no first item to scroll to.
                 if (OrderList.Items.Count > 0)
                 {
                    OrderList.ScrollIntoView(OrderList.Items[0]);
                 }
                OrderList.Visibility = Visibility.Visible;
                ResultList.Visibility = Visibility.Visible;
                SecondResultList.Visibility = Visibility.Visible;
             }));
            
        }
    }
}
