namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility.Network
{
    /// <summary>
    /// Layout of the medium-voltage source block, split by coupling and parallel operation.
    /// </summary>
    public enum SourceBlockType
    {
        MTSourceNoCouplingNoParallel,
        MTSourceNoCouplingWithParallel,
        MTSourceWithCoupling,
        Unknown
    }
}
