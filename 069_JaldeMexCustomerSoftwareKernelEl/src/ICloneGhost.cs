namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// A calculation component that can be cloned as a ghost (a per-source copy used while a
    /// coupler is analysed).
    /// </summary>
    public interface ICloneGhost
    {
        CalculationComponent CloneGhost();
    }
}
