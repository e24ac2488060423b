namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using Microsoft.Practices.Composite.Regions;
    using Microsoft.Practices.Composite.Wpf.Regions;
    using WinDropPlus.Services;

    /// <summary>
    ///  MethodOfInstallationWindow Windows
    /// </summary>
	public partial class MethodOfInstallationWindow : Window
	{
        /// <summary>
        /// can reset property for show/hide reset button
        /// </summary>
        public static readonly DependencyProperty CanResetProperty =
        DependencyProperty.Register("CanReset", typeof(bool), typeof(MethodOfInstallationWindow), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The region manager is shared with the caller, so the region added here must be removed
        /// again on close.
        /// </summary>
        private readonly IRegionManager regionmanager;
        private readonly IRegion topRegion;
        private readonly object Wizard;

        /// <summary>
        /// Get or set if can reset property
        /// </summary>
        public bool CanReset
        {
            get { return (bool)GetValue(CanResetProperty); }
            set { SetValue(CanResetProperty, value); }
        }

        /// <summary>
        /// DialogResult is true for both OK and Reset. Callers read this after ShowDialog to tell a
        /// reset apart from a confirmation.
        /// </summary>
        public bool IsReseted { get; private set; }

        /// <summary>
        /// Initializes a new instance of the MethodOfInstallation class.
        /// </summary>
        /// <param name="regionmanager">Region manager</param>
        /// <param name="wizard">Wizard</param>
        /// <param name="wizardName">wizard name</param>
        public MethodOfInstallationWindow(IRegionManager regionmanager, object wizard, string wizardName)
		{
			this.InitializeComponent();
            this.IsReseted = false;
            this.regionmanager = regionmanager;
            this.Wizard = wizard;

			// Add local region manager
			RegionManager.SetRegionName(this.topContent, "CableMoiWizardTopRegion");
			// The region name and manager must both be attached to topContent before the lookup
			// below, or the region is not registered.
			RegionManager.SetRegionManager(this.topContent, regionmanager);

			this.topRegion = this.regionmanager.Regions["CableMoiWizardTopRegion"];
			// The wizard is added under the given name and then activated, so its view appears in
			// the top content area.
			this.topRegion.Add(this.Wizard, wizardName);
			this.topRegion.Activate(this.Wizard);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Window.Closed"/> event.
		/// </summary>
		/// <param name="e">Empty argument<see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnClosed(EventArgs e)
		{
			// The wizard is deactivated and the region removed before the window closes, so a
			// later window can register the same region name again.
			this.regionmanager.Regions["CableMoiWizardTopRegion"].Deactivate(this.Wizard);
			this.regionmanager.Regions.Remove("CableMoiWizardTopRegion");
			base.OnClosed(e);
		}

		/// <summary>
		/// Manage kind of window drag
		/// </summary>
		/// <param name="e">Mouse arg</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // DragMove is called after base handling, so a left click anywhere on the window body
            // starts a drag.
            this.DragMove();
        }

        /// <summary>
        /// Manage ControlsManager hardware acceleration
        /// </summary>
        /// <param name="e"> The event data.</param>
        protected override void OnActivated(EventArgs e)
        {
            // Hardware acceleration follows the environment setting each time the window is
            // activated.
            UIController.ManageHardwareAcceleration(this, JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.CSEnvironnementSettings.CSEnvironnementSettings.Instance.IsHardwareAccelerated);
            base.OnActivated(e);
        }

        private void OKButton_Click(object sender, RoutedEventArgs args)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void ResetButton_Click(object sender, RoutedEventArgs args)
        {
            // Reset closes as an accepted dialog. IsReseted carries the reset request back to the
            // caller.
            this.DialogResult = true;
            this.IsReseted = true;
            this.Close();
        }
	}
}
