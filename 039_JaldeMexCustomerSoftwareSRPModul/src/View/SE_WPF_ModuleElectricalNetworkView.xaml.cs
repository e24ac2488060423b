namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleElectricalNetwork.View.Resources;
    using Microsoft.Practices.Composite.Regions;
    using Microsoft.Practices.Composite.Wpf.Regions;

    /// <summary>
    /// The view that hosts the electrical network's sub-views in its three regions (SchematicRegion,
    /// TreeRegion, GridRegion); its presenter fills and switches them.
    /// </summary>
    public partial class SE_WPF_ModuleElectricalNetworkView : UserControl, ISE_WPF_ModuleElectricalNetworkView
    {
        /// <summary>
        /// The texts of the electrical network screen and of its windows.
        /// </summary>
        public static ComponentResourceManager ElectricalNetworkViewResourceManager = new ComponentResourceManager(typeof(SE_WPF_ModuleElectricalNetworkViewResource));

        private const double DefaultPropertiesWidth = 350;

        /// <summary>
        /// Made by the shell's task layout, which needs a constructor without parameters.
        /// </summary>
        public SE_WPF_ModuleElectricalNetworkView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes the three regions with the application's region manager; the module does it before the
        /// presenter, which looks them up, is created.
        /// </summary>
        public void SetRegionManager(IRegionManager regionManager)
        {
            RegionManager.SetRegionManager(this.TreeRegion, regionManager);
            RegionManager.SetRegionManager(this.GridRegion, regionManager);
            RegionManager.SetRegionManager(this.SchematicRegion, regionManager);
        }

        /// <summary>
        /// Gives the left side its default width back (a new project).
        /// </summary>
        public void SetDefaultWidth()
        {
            this.PropertiesColumn.Width = new GridLength(DefaultPropertiesWidth);
        }

        private void Splitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            SE_WPF_ModuleElectricalNetworkPresenter presenter = DataContext as SE_WPF_ModuleElectricalNetworkPresenter;
            if (presenter != null)
                presenter.DockSplitterDrag(true);
        }

        private void Splitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            SE_WPF_ModuleElectricalNetworkPresenter presenter = DataContext as SE_WPF_ModuleElectricalNetworkPresenter;
            if (presenter != null)
                presenter.DockSplitterDrag(false);
        }
    }
}
