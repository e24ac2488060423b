/*
 * Sets up a WPF user control for Zigbee diagnostics. The constructor loads brand theme resources,
 * registers five view model types as singletons in the DIHelper container, points DISource lookups
 * at that container, and then builds the markup. When the control unloads, the same five
 * registrations are removed.
 */
using NLog;
using JaldeMex.Omega.Common.Controls.Themes;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Diagnostics.Zigbee;
using JaldeMex.Omega.Zigbee.UI.Controls;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Diagnostics
{
    /// <summary>
    /// Interaction logic for DiagnosticsView.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability","CA1506:Avoid excessive class coupling",Justification="Required for this class.")]
    public partial class DiagnosticsView: UserControl
    {

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();


        public DiagnosticsView()
        {
            ThemesHelper.InitializeResourcesBrandIdentity();

            // This runs before InitializeComponent so the registrations and the resolver already
            // exist while the markup loads.
            InitializeServices();

            InitializeComponent();

            Unloaded += DiagnosticsView_Unloaded;
        }



        private void InitializeServices()
        {
            // In the designer no container work happens, so the view can render without these
            // services.
            if(!ThemesHelper.IsInDesignTime)
            {
                _=DIHelper.AddSingleton<DiagnosticsZigbeeViewModel>();
                _=DIHelper.AddSingleton<ZigbeeDevicesControlViewModel>();
                _=DIHelper.AddSingleton<ZigbeeLogsControlViewModel>();
                _=DIHelper.AddSingleton<ZigbeeMonitorControlViewModel>();
                _=DIHelper.AddSingleton<ZigbeeNetworkControlViewModel>();

                // To use the same ZigbeeControlViewModel types in the "Zigbee.UI" assembly
                DISource.Resolver=(type) =>
                {
                    return DIHelper.GetRequiredService(type);
                };
            }
        }

        private void DisposeServices()
        {
            // This uses the same design-time guard as InitializeServices, so removal only happens
            // where registration did.
            if(!ThemesHelper.IsInDesignTime)
            {
                _=DIHelper.Remove<DiagnosticsZigbeeViewModel>();
                _=DIHelper.Remove<ZigbeeDevicesControlViewModel>();
                _=DIHelper.Remove<ZigbeeLogsControlViewModel>();
                _=DIHelper.Remove<ZigbeeMonitorControlViewModel>();
                _=DIHelper.Remove<ZigbeeNetworkControlViewModel>();
            }
        }

        /// <summary>
        /// The trace calls bracket the removal in the log.
        /// </summary>
        private void DiagnosticsView_Unloaded(object sender,RoutedEventArgs e)
        {
            _logger.Trace("DiagnosticsView_Unloaded()");

            DisposeServices();

            _logger.Trace("DiagnosticsView_Unloaded() done");
        }
    }
}
