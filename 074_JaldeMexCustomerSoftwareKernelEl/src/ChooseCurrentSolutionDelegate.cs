using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Chooses the current solution of the given component; returns whether a solution was chosen.
    /// </summary>
    public delegate bool ChooseCurrentSolutionDelegate(IHasElectricalProperty ownerComponent);
}
