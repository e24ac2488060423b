/*
 * Holds one medium-voltage fuse offer as data that callers can read; the internal setters let only
 * code in this assembly, such as the runtime database converter, fill it.
 */
using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public class MVProtectionFuseOfferData : IMVProtectionFuseOfferData
    {
        public string FuseType { get; internal set; }
        public int Id { get; internal set; }
        public double DesignVoltage { get; internal set; }
        public double AssignedVoltage { get; internal set; }
        public double ProtectedTransformerPower { get; internal set; }
        public double Rating { get; internal set; }
        public string Range { get; internal set; }
        public string TypeEqt { get; internal set; }
    }
}
