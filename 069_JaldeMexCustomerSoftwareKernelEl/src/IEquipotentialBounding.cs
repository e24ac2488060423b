namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// A component that may carry a local equipotential bonding (LE).
    /// </summary>
    public interface IEquipotentialBounding
    {
        bool HasLE();
    }
}
