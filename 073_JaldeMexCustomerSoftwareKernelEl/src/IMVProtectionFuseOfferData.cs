namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Medium-voltage fuse offer, including the transformer power it is rated to protect.
    /// </summary>
    public interface IMVProtectionFuseOfferData
    {
        string FuseType { get; }
        double DesignVoltage { get; }
        double AssignedVoltage { get; }
        double ProtectedTransformerPower { get; }
        int Id { get; }
        string Range { get; }
        double Rating { get; }
        string TypeEqt { get; }
    }
}
