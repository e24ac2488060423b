using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Interface for all components which enclosed in a box. For example panel and assembly.
    /// </summary>
    public interface IBoxComponent : IIdentifiable
    {
        /// <summary>
        /// Gets the name of the electrical component element.
        /// </summary>
        NetworkItemNameElectricalProperty Name { get; }

        /// <summary>
        /// The components held inside this box, for example the contents of a panel or an assembly.
        /// </summary>
        BoxComponentDictionary EnclosedComponentDictionary { get; }

        /// <summary>
        /// Moves the content of the given box component into this one.
        /// </summary>
        void MergeWithBoxComponent(IBoxComponent boxComponent);

        /// <summary>
        /// Number of enclosed components.
        /// </summary>
        int ComponentCount { get; }
    }
}
