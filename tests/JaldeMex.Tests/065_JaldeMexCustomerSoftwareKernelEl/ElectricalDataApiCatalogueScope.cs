namespace JaldeMex.Tests.ElectricalDataApi
{
    using System;
    using System.Data.Common;
    using System.Reflection;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;

    /// <summary>Test helper: keeps the kernel catalogue's regulation area and path as a test found them
    /// and puts them back when it ends, with the catalogue reopened through the Access stand-in and
    /// its caches cleared, so the next test (in the "RegulationArea" collection) starts from the same
    /// state.</summary>
    public sealed class ElectricalDataApiCatalogueScope : IDisposable
    {
        private const string OleDb = "System.Data.OleDb";
        private readonly ElectricalResourcesResources resources = ElectricalResourcesResources.Instance;
        private readonly bool previousAreaSupport;
        private readonly string previousArea;
        private readonly string previousPath;
        private readonly string previousUserId;
        private readonly string previousPassword;

        public ElectricalDataApiCatalogueScope()
        {
            this.previousAreaSupport = this.resources.IsRegulationAreaSupported;
            this.previousArea = this.resources.RegulationAreaSetting;
            this.previousPath = this.resources.DatabasePath;
            this.previousUserId = this.resources.DatabaseUserID;
            this.previousPassword = this.resources.DatabasePassword;
        }

        /// <summary>The shipped catalogue and parameter files of an area, opened through the Access stand-in.</summary>
        public static ElectricalDataApiCatalogueScope Shipped(string area = "EuropeCenelec")
        {
            ElectricalDataApiCatalogueScope scope = new ElectricalDataApiCatalogueScope();
            DbProviderFactories.UnregisterFactory(OleDb);
            scope.resources.IsRegulationAreaSupported = true;
            scope.resources.RegulationAreaSetting = area;
            Reopen();
            foreach (EventHandler reload in PropertyReloads())
            {
                scope.resources.RegulationAreaChanged -= reload;
                scope.resources.RegulationAreaChanged += reload;
            }
            return scope;
        }

        public void Dispose()
        {
            // The tests that need the fake provider register it themselves: every scope ends on the
            // Access stand-in, so no later reload reads the fake's tables.
            DbProviderFactories.UnregisterFactory(OleDb);
            this.resources.IsRegulationAreaSupported = this.previousAreaSupport;
            this.resources.DatabasePath = this.previousPath;
            this.resources.DatabaseUserID = this.previousUserId;
            this.resources.DatabasePassword = this.previousPassword;
            Reopen();

            // Blocks, solutions and display results reload their properties on an area change; only
            // the shipped area has parameter files, so the tests that switch areas run without them.
            foreach (EventHandler reload in PropertyReloads())
            {
                this.resources.RegulationAreaChanged -= reload;
            }
            this.resources.RegulationAreaSetting = this.previousArea;
        }

        private static EventHandler[] PropertyReloads()
        {
            return new[] { Reload(ElectricalTopologyResources.Instance), Reload(ElectricalSolutionResources.Instance), Reload(DisplayResultResources.Instance) };
        }

        private static EventHandler Reload(object resources)
        {
            MethodInfo handler = resources.GetType().GetMethod("Settings_RegulationAreaChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            return (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), resources, handler);
        }

        public static void Reopen()
        {
            BaseCacheManager.ClearAllCacheManager(true);
            RuntimeDatabaseManager.KernelManager.SwitchToTstDb();
        }
    }
}
