using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// Defines an interface to be implemented by objects that support a property for selectivity
    /// </summary>
    public interface IIsSelective
    {
		/// <summary>
        /// Gets the electrical property that tells if the solution is selective
        /// </summary>
        /// <value>An ElectricalProperty</value>
        BooleanElectricalProperty IsSelectif { get; }
    }
}
