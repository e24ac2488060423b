using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation
{
    /// <summary>
    /// The mode id is nullable; null means the test applies without restricting to one exploitation
    /// mode.
    /// </summary>
    public delegate bool
        DelegateComponentFinalTester(
            Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalComponent, Terminal myTerminal);
}
