using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.DefaultProperties
{
    public interface IDefaultPropertyLink
    {
        /// <summary>
        /// Tells whether the property currently holds the default defined for this distribution.
        /// </summary>
        bool IsDefaultProperty(ElectricalProperty theProperty, ElectricalDistribution electricalDistribution);
        void ApplyDefaultOnAllComponents(ElectricalNetwork electricalNetwork);
        void ApplyDefault(ElectricalComponent component, ElectricalDistribution electricalDistribution);
        /// <summary>
        /// Decides whether the component is eligible before a default is applied to it.
        /// </summary>
        bool IsDefautApplicable(ElectricalNetworkComponent component);
        bool ContainsOneRelevantElement(ElectricalNetwork currentElectricalNetwork);
    }
}
