namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>
    /// The operating-modes window of the electrical network screen lists the network's modes and
    /// follows the kernel dictionary's added and removed events; its up and down buttons write the
    /// new order back through UpdateOrder.
    /// </summary>
    [Collection("RegulationArea")]
    public class OperatingModes039Tests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void TheModesListFollowsModesAddedRemovedAndReordered()
        {
            ElectricalNetwork network = ElectricalNetwork.CreateElectricalNetwork();
            ExploitationModeDictionary modes = network.ExploitationModeDictionary;
            List<ExploitationMode> added = new List<ExploitationMode>();
            List<ExploitationMode> removed = new List<ExploitationMode>();
            modes.ExploitationModeAdded += (s, e) => added.Add(e.ExploitationMode);
            modes.ExploitationModeRemoved += (s, e) => removed.Add(e.ExploitationMode);
            ExploitationMode main = modes.MainExploitationMode;
            ExploitationMode second = new ExploitationMode();

            modes.Insert(second.Id, second, 1);
            // The window moves the second mode up: every mode gets its list index as its order.
            modes.UpdateOrder(second.Id, 0);
            modes.UpdateOrder(main.Id, 1);

            Assert.Same(second, Assert.Single(added));
            Assert.Equal(new[] { second.Id, main.Id }, modes.Keys.ToArray());
            Assert.Same(second, modes.MainExploitationMode);

            modes.Remove(second.Id);
            modes.Remove(Guid.NewGuid());

            Assert.Same(second, Assert.Single(removed));
            Assert.Equal(0, main.OrderPriority);
            Assert.Same(main, modes.MainExploitationMode);
        }
    }
}
