namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Interface which defines the Module label of the Maximun i1.
    /// </summary>
    public interface IFragmentModuleLabel
    {
        /// <summary>
        /// Corrected Module to main max Imr.
        /// </summary>
        string Label { get; }
    }
}
