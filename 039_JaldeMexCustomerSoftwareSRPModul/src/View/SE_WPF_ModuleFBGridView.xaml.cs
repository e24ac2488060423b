namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using Unity;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
	using CommonCmdActions = JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data.CommonCommandActions;
	using JaldeMex.CustomerSoftware.Kernel.Controller;
	using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;

	#region Edit necessary
	//summary : specifc file to moi and alternate choice
	#endregion

	#region Specific to client application	

	/// <summary>
    /// Interaction logic for SE_WPF_ModuleFBGridView.xaml
    /// </summary>
	public partial class SE_WPF_ModuleFBGridView : UserControl, ISE_WPF_ModuleFBGridView
	{
		/// <summary>
		/// FBGrid module ResourceManager
		/// </summary>
		public static System.ComponentModel.ComponentResourceManager FBGridViewResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(global::JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Resources.SE_WPF_ModuleFBGridViewResource));

		/// <summary>
		/// Command "Go back to Method of installation wizard" Instance declaration
		/// </summary>
		public static System.Windows.Input.RoutedUICommand OpenMethodOfInstallationWizardCmd = new RoutedUICommand("OpenMethodOfInstallationWizardCmd", "OpenMethodOfInstallationWizardCmd", typeof(SE_WPF_ModuleFBGridView));

		/// <summary>
		/// Command "Go back to Motor starter wizard" Instance declaration
		/// </summary>
		public static System.Windows.Input.RoutedUICommand OpenMotorStarterWizardCmd = new RoutedUICommand("OpenMotorStarterWizardCmd", "OpenMotorStarterWizardCmd", typeof(SE_WPF_ModuleFBGridView));

		/// <summary>
		/// Command "Clear RCD manual choice selection or Clear RCD alternate choice selection" Instance declaration
		/// </summary>
		public static System.Windows.Input.RoutedUICommand ClearRcdManualOrAlternateChoiceWizardCmd = new System.Windows.Input.RoutedUICommand("ClearRcdManualOrAlternateChoiceWizardCmd", "ClearRcdManualOrAlternateChoiceWizardCmd", typeof(SE_WPF_ModuleFBGridView));

		/// <summary>
		/// Command "Clear manual choice selection or Clear alternate choice selection" Instance declaration
		/// </summary>
		public static System.Windows.Input.RoutedUICommand ClearManualOrAlternateChoiceWizardCmd = new System.Windows.Input.RoutedUICommand("ClearManualOrAlternateChoiceWizardCmd", "ClearManualOrAlternateChoiceWizardCmd", typeof(SE_WPF_ModuleFBGridView));

		/// <summary>
		/// Command "Go RCD manual choice for selection" Instance declaration
		/// </summary>
		public static System.Windows.Input.RoutedUICommand OpenRcdManualChoiceWizardCmd = new System.Windows.Input.RoutedUICommand("OpenRcdManualChoiceWizardCmd", "OpenRcdManualChoiceWizardCmd", typeof(SE_WPF_ModuleFBtreeView));

    /// <summary>
    /// Command "Go to manual choice wizard" Instance declaration
    /// </summary>
    public static System.Windows.Input.RoutedUICommand OpenManualChoiceWizardCmd = new System.Windows.Input.RoutedUICommand("OpenManualChoiceWizardCmd", "OpenManualChoiceWizardCmd", typeof(SE_WPF_ModuleFBGridView));

		/// <summary>
		/// Command "Go RCD to alternate choice" Instance declaration
		/// </summary>
		public static System.Windows.Input.RoutedUICommand OpenRcdAlternateChoiceWizardCmd = new System.Windows.Input.RoutedUICommand("OpenRcdAlternateChoiceWizardCmd", "OpenRcdAlternateChoiceWizardCmd", typeof(SE_WPF_ModuleFBtreeView));

		/// <summary>
		/// Command "Go to alternate choice wizard" Instance declaration
		/// </summary>
		public static System.Windows.Input.RoutedUICommand OpenAlternateChoiceWizardCmd = new System.Windows.Input.RoutedUICommand("OpenAlternateChoiceWizardCmd", "OpenAlternateChoiceWizardCmd", typeof(SE_WPF_ModuleFBGridView));

        /// <summary>
        /// The container.
        /// </summary>
        private readonly IUnityContainer container;

		#region Commands

		/// <summary>
		/// Handles the Executed event of the OpenMethodOfInstallationWizard control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="re">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
		private void OpenMethodOfInstallationWizardExecuted(object sender, ExecutedRoutedEventArgs re)
		{
			// Hard cast, so the command parameter must be an ElectricalPropertyData. The action
			// gets the whole property data, not just its component, plus the container so it can
			// resolve what the wizard needs.
			ElectricalPropertyData electricalPropertyData = (ElectricalPropertyData)re.Parameter;
			CommonCmdActions.OpenMethodOfInstallationWizardAction(electricalPropertyData, this.container);
		}

		/// <summary>
		/// Handles the Executed event of the Command OpenMotorStarterWizard Instance object.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="re">Event.</param>
		private void OpenMotorStarterWizardExecuted(object sender, ExecutedRoutedEventArgs re)
		{
			// Same contract as the installation-method handler: the parameter must be
			// ElectricalPropertyData, and it is passed on whole with the container.
			ElectricalPropertyData electricalPropertyData = (ElectricalPropertyData)re.Parameter;
			CommonCmdActions.OpenMotorStarterWizardAction(electricalPropertyData, this.container);
		}

		/// <summary>
		/// Handles the Executed event of the Command ClearRcdManualOrAlternateChoiceWizard Instance object.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="re">Event.</param>
		private void ClearRcdManualOrAlternateChoiceWizardExecuted(object sender, ExecutedRoutedEventArgs re)
		{
			// The final true argument selects the RCD variant of the clear action. The non-RCD
			// handler below passes false.
			ElectricalPropertyData electricalPropertyData = (ElectricalPropertyData)re.Parameter;

			// Only an ElectricalNetworkComponent can have its choice cleared. Any other
			// NetworkItem becomes null here and nothing is cleared.
			ElectricalNetworkComponent component = electricalPropertyData.Component as ElectricalNetworkComponent;
			if (component != null)
			{
				CommonCmdActions.ClearManualOrAlternateChoiceWizardAction(component, true);
			}
		}

		/// <summary>
		/// Handles the Executed event of the Command CleraManualOrAlternateChoiceWizard Instance object.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="re">Event.</param>
		private void ClearManualOrAlternateChoiceWizardExecuted(object sender, ExecutedRoutedEventArgs re)
		{
			ElectricalPropertyData electricalPropertyData = (ElectricalPropertyData)re.Parameter;
			// As in the RCD handler, any other NetworkItem type becomes null here.
			// A null Component passes the cast and is skipped by the check below.
			ElectricalNetworkComponent component = electricalPropertyData.Component as ElectricalNetworkComponent;
			if (component != null)
			{
				CommonCmdActions.ClearManualOrAlternateChoiceWizardAction(component, false);
			}
		}

		/// <summary>
		/// Open RCD manual choice command
		/// </summary>
		private void OpenRcdManualChoiceWizardExecuted(object sender, ExecutedRoutedEventArgs re)
		{
                // Stays null when the parameter is not property data. The action is still called
                // with null, so it has to cope with a missing component.
                NetworkItem component = null;
                if (re.Parameter is ElectricalPropertyData)
                {
                    ElectricalPropertyData electricalPropertyData = (ElectricalPropertyData)re.Parameter;
                    component = electricalPropertyData.Component;
                }

			// true marks the RCD variant; the non-RCD manual choice goes through
			// OpenManualChoiceWizardAction instead.
			CommonCmdActions.OpenRcdManualChoiceWizardAction(component, container, true);
		}

		/// <summary>
		/// Open manual choice command
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="re">Event.</param>
		private void OpenManualChoiceWizardExecuted(object sender, ExecutedRoutedEventArgs re)
		{
			// Stays null when the parameter is not property data, and then no wizard opens at all.
			ElectricalNetworkComponent component = null;
			if (re.Parameter is ElectricalPropertyData)
			{
				ElectricalPropertyData electricalPropertyData = (ElectricalPropertyData)re.Parameter;
				component = (ElectricalNetworkComponent)electricalPropertyData.Component;
			}

			if (component != null)
			{
				// The default selection lists and false (not RCD) make this the plain manual
				// choice. The alternate choice uses the same action with the alternate lists.
				CommonCmdActions.OpenManualChoiceWizardAction(component, ManualChoiceControllerSelectionListsSourceEnumeration.UseDefaultSelectionlists, container, false);
			}
		}

		/// <summary>
		/// Open RCD alternate choice command
		/// </summary>
		private void OpenRcdAlternateChoiceWizardExecuted(object sender, ExecutedRoutedEventArgs re)
		{
                    // Stays null when the parameter is not property data, and the null is passed
                    // on to the action unchecked.
                    NetworkItem component = null;
                    if (re.Parameter is ElectricalPropertyData)
                    {
                        ElectricalPropertyData electricalPropertyData = (ElectricalPropertyData)re.Parameter;
                        component = electricalPropertyData.Component;
                    }

			// RCD alternate choice reuses the manual choice action. Only the alternate list source
			// and the true RCD flag set it apart.
			CommonCmdActions.OpenManualChoiceWizardAction(component, ManualChoiceControllerSelectionListsSourceEnumeration.UseAlternateSelectionlists, container, true);
		}

		/// <summary>
		/// Open alternate choice command
		/// </summary>
		private void OpenAlternateChoiceWizardExecuted(object sender, ExecutedRoutedEventArgs re)
		{
                    // Stays null when the parameter is not property data, and the null is passed
                    // on to the action unchecked.
                    NetworkItem component = null;

                    if (re.Parameter is ElectricalPropertyData)
                    {
                        ElectricalPropertyData electricalPropertyData = (ElectricalPropertyData)re.Parameter;
                        component = electricalPropertyData.Component;
                    }

			// Same call as the RCD alternate handler except for the false RCD flag.
			CommonCmdActions.OpenManualChoiceWizardAction(component, ManualChoiceControllerSelectionListsSourceEnumeration.UseAlternateSelectionlists, container, false);
		}

		#endregion

		#region Contructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SE_WPF_ModuleFBGridView"/> class
		/// </summary>
		/// <param name="container">Dependancy injector Container</param>
		public SE_WPF_ModuleFBGridView(IUnityContainer container)
		{
			// InitializeComponent runs first so the command bindings and TabControl exist before
			// any command can reach the handlers.
			this.InitializeComponent();
			this.container = container;
		}

		#endregion

		#endregion

  /// <summary>
  /// Focus on component grid or context selector when changing mouse position
  /// </summary>
  /// <param name="e">Mouse arguments</param>
  protected override void OnMouseEnter(MouseEventArgs e)
  {
      // Focus on tabcontrol when entering grid area
      this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
      {
          // this set focus and permit to reselect the last selected item of tab control after mouse leave event
          this.TabControl.Focus();
      }));

      // Focus is queued at Input priority, so it runs after the current mouse event has been fully
      // processed.
      base.OnMouseEnter(e);
  }

  /// <summary>
  /// Focus on component grid or context selector when changing mouse position
  /// </summary>
  /// <param name="e">Mouse arguments</param>
  protected override void OnMouseLeave(MouseEventArgs e)
  {
      // Store out of grid item having focus
      JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session.GuiController.FocusedElement = Keyboard.FocusedElement;

      // Focus on tabcontrol when changing mouse position
      this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
      {
          // this set focus and permit to reselect the last selected item of tab control after mouse leave event
          this.TabControl.Focus();
      }));

      // The focused element was stored before focus is queued to move, so it records the element
      // that had focus outside the grid.
      base.OnMouseLeave(e);
  }
  }
}
