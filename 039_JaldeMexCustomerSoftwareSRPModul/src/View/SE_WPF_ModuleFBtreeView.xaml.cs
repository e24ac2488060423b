using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Unity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using static JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View.TreeProperties.Controls;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using System.Windows.Input;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Resources;
using JaldeMex.CustomerSoftware.Kernel.Controller;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    public partial class SE_WPF_ModuleFBtreeView : UserControl, ISE_WPF_ModuleFBtreeView
    {
        /// <summary>
        /// Each command is bound to its Executed handler in this control's CommandBindings, so it
        /// only runs when invoked from inside this view or its children.
        /// </summary>
        public static RoutedUICommand OpenMethodOfInstallationWizardCmd = new RoutedUICommand("OpenMethodOfInstallationWizardCmd", "OpenMethodOfInstallationWizardCmd", typeof(SE_WPF_ModuleFBtreeView));
        public static RoutedUICommand OpenMotorStarterWizardCmd = new RoutedUICommand("OpenMotorStarterWizardCmd", "OpenMotorStarterWizardCmd", typeof(SE_WPF_ModuleFBtreeView));

        /// <summary>
        /// The two Clear wizard commands share one action; the RCD variant passes true and the
        /// plain one passes false.
        /// </summary>
        public static RoutedUICommand ClearRcdManualOrAlternateChoiceWizardCmd = new RoutedUICommand("ClearRcdManualOrAlternateChoiceWizardCmd", "ClearRcdManualOrAlternateChoiceWizardCmd", typeof(SE_WPF_ModuleFBtreeView));
        public static RoutedUICommand ClearManualOrAlternateChoiceWizardCmd = new RoutedUICommand("ClearManualOrAlternateChoiceWizardCmd", "ClearManualOrAlternateChoiceWizardCmd", typeof(SE_WPF_ModuleFBtreeView));
        public static RoutedUICommand ClearAlternateResultCmd = new RoutedUICommand("ClearAlternateResultCmd", "ClearAlternateResultCmd", typeof(SE_WPF_ModuleFBtreeView));
        public static RoutedUICommand OpenRcdManualChoiceWizardCmd = new RoutedUICommand("OpenRcdManualChoiceWizardCmd", "OpenRcdManualChoiceWizardCmd", typeof(SE_WPF_ModuleFBtreeView));
        public static RoutedUICommand OpenManualChoiceWizardCmd = new RoutedUICommand("OpenManualChoiceWizardCmd", "OpenManualChoiceWizardCmd", typeof(SE_WPF_ModuleFBtreeView));
        public static RoutedUICommand OpenRcdAlternateChoiceWizardCmd = new RoutedUICommand("OpenRcdAlternateChoiceWizardCmd", "OpenRcdAlternateChoiceWizardCmd", typeof(SE_WPF_ModuleFBtreeView));
        public static RoutedUICommand OpenAlternateChoiceWizardCmd = new RoutedUICommand("OpenAlternateChoiceWizardCmd", "OpenAlternateChoiceWizardCmd", typeof(SE_WPF_ModuleFBtreeView));

        /// <summary>
        /// Shared by every instance because it is static; it reads strings from the view's resource
        /// type.
        /// </summary>
        public static System.ComponentModel.ComponentResourceManager FBtreeViewResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(SE_WPF_ModuleFBtreeViewResource));
        private readonly IUnityContainer container;

        /// <summary>
        /// The container is kept so the wizards opened from the commands can resolve their own
        /// dependencies.
        /// </summary>
        public SE_WPF_ModuleFBtreeView(IUnityContainer container)
        {
            this.container = container;
            this.InitializeComponent();
        }

        private void OpenMethodOfInstallationWizardExecuted(Object sender, ExecutedRoutedEventArgs re)
        {
            // The direct cast throws InvalidCastException if the command parameter is not an
            // ElectricalPropertyData.
            var data = (ElectricalPropertyData)re.Parameter;
            CommonCommandActions.OpenMethodOfInstallationWizardAction(data, container);
        }

        private void OpenMotorStarterWizardExecuted(Object sender, ExecutedRoutedEventArgs re)
        {
            var data = (ElectricalPropertyData)re.Parameter;
            CommonCommandActions.OpenMotorStarterWizardAction(data, container);
        }

        private void ClearRcdManualOrAlternateChoiceWizardExecuted(Object sender, ExecutedRoutedEventArgs re)
        {
            // The "as" cast means a component that is not an ElectricalNetworkComponent is
            // silently ignored here.
            var data = (TreePropertiesData)re.Parameter;
            var component = data.Component as ElectricalNetworkComponent;
            if (component != null)
            {
                CommonCommandActions.ClearManualOrAlternateChoiceWizardAction(component, true);
            }
            
        }

        private void ClearManualOrAlternateChoiceWizardExecuted(Object sender, ExecutedRoutedEventArgs re)
        {
            var data = (TreePropertiesData)re.Parameter;
            // As in the RCD handler, a component that is not an ElectricalNetworkComponent is
            // ignored.
            var component = data.Component as ElectricalNetworkComponent;
            if (component != null)
            {
                CommonCommandActions.ClearManualOrAlternateChoiceWizardAction(component, false);
            }

        }

        private void ClearAlternateResultCmdExecuted(Object sender, ExecutedRoutedEventArgs re)
        {
            var data = (TreePropertiesData)re.Parameter;
            // A direct cast as well: a null component skips the action, but any other type throws.
            var component = (ElectricalNetworkComponent)data.Component;
            if (component != null)
            {
                CommonCommandActions.ClearAlternateResultAction(component);
            }
                
        }

        private void OpenRcdManualChoiceWizardExecuted(Object sender, ExecutedRoutedEventArgs re)
        {
            // The parameter may come from a tree row or from a single property row; any other type
            // leaves networkItem null, and it is still passed on.
            NetworkItem networkItem = null;
            if (re.Parameter is TreePropertiesData)
            {
                var data = (TreePropertiesData)re.Parameter;
                // A direct cast, so a tree row whose Component is not a NetworkItem throws here.
                networkItem = (NetworkItem)data.Component;
            }
            if (re.Parameter is ElectricalPropertyData)
            {
                var data = (ElectricalPropertyData)re.Parameter;
                networkItem = data.Component;
            }
            CommonCommandActions.OpenRcdManualChoiceWizardAction(networkItem, container, true);
        }

        private void OpenManualChoiceWizardExecuted(Object sender, ExecutedRoutedEventArgs re)
        {
            NetworkItem networkItem = null;
            if (re.Parameter is TreePropertiesData)
            {
                var data = (TreePropertiesData)re.Parameter;
                networkItem = (NetworkItem)data.Component;
            }
            if (re.Parameter is ElectricalPropertyData)
            {
                var data = (ElectricalPropertyData)re.Parameter;
                networkItem = data.Component;
            }
            // Manual choice draws from the part-number-filtered list, while the alternate commands
            // below use AlternativeResult.
            CommonCommandActions.OpenManualChoiceWizardAction(networkItem, ManualChoiceControllerSelectionListsSourceEnumeration.PartNumberFilteredSelection, container);
        }

        private void OpenRcdAlternateChoiceWizardExecuted(Object sender, ExecutedRoutedEventArgs re)
        {
            NetworkItem networkItem = null;
            if (re.Parameter is TreePropertiesData)
            {
                var data = (TreePropertiesData)re.Parameter;
                networkItem = (NetworkItem)data.Component;
            }
            if (re.Parameter is ElectricalPropertyData)
            {
                var data = (ElectricalPropertyData)re.Parameter;
                networkItem = data.Component;
            }
            // Uses the same wizard action as the manual choice, with AlternativeResult as the
            // source and true as the extra argument.
            CommonCommandActions.OpenManualChoiceWizardAction(networkItem, ManualChoiceControllerSelectionListsSourceEnumeration.AlternativeResult, container,true);
        }

        private void OpenAlternateChoiceWizardExecuted(Object sender, ExecutedRoutedEventArgs re)
        {
            NetworkItem networkItem = null;
            if (re.Parameter is TreePropertiesData)
            {
                var data = (TreePropertiesData)re.Parameter;
                networkItem = (NetworkItem)data.Component;
            }
            if (re.Parameter is ElectricalPropertyData)
            {
                var data = (ElectricalPropertyData)re.Parameter;
                networkItem = data.Component;
            }
            CommonCommandActions.OpenManualChoiceWizardAction(networkItem, ManualChoiceControllerSelectionListsSourceEnumeration.AlternativeResult, container);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // The focused element is recorded before the mouse leaves so the controller knows what
            // had focus.
            GuiController.FocusedElement = Keyboard.FocusedElement;
            TextBox textBox;
            // A TextBox normally pushes its text on lost focus; moving the mouse away does not
            // take focus, so the pending text is committed here instead.
            if ((textBox = Keyboard.FocusedElement as TextBox) != null)
            {
                BindingExpression bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
                if (bindingExpression != null)
                {
                    bindingExpression.UpdateSource();
                }
            }
            base.OnMouseLeave(e);
        }


    }
}
