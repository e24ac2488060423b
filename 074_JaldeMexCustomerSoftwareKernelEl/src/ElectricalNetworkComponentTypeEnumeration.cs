using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Type of a network component; names are compared by ToString() by callers.
    /// </summary>
    [Serializable]
    public enum ElectricalNetworkComponentTypeEnumeration
    {
        Undefined,
        None,
        NetSource,
        NetBusbar,
        NetCable,
        NetBts,
        NetBtsDistribution,
        NetBtsLighting,
        NetCircuitBreaker,
        NetFuseCombinationUnit,
        NetSwitch,
        NetLoad,
        NetAsynchronousMotor,
        NetSynchronousGenerator,
        NetVariableSpeedDrive,
        NetCapacitor,
        NetUps,
        NetLVSwitchBoard,
        NetMVSwitchgear,
        NetMVProtection,
        NetMVCable,
        NetPowerTransformer,
        NetLVPowerTransformer,
        NetLVNetworkFeeder,
        NetSurgeArrester,
    }
}
