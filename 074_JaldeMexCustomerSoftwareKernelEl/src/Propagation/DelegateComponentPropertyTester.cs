using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation
{
    /// <summary>
    /// Takes the same arguments as the final tester: an optional mode id, the component, and the
    /// terminal being crossed.
    /// </summary>
    public delegate bool
        DelegateComponentPropertyTester(
            Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalComponent, Terminal myTerminal);
}
