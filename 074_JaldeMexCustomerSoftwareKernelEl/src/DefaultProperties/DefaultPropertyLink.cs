using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.DefaultProperties
{
    /// <summary>
    /// This class uses to overwrite the properties of the component
    /// </summary>
    /// <typeparam name="TElectricalComponent">The type of the component which will be concerned</typeparam>
    public class DefaultPropertyLink<TElectricalComponent> : IDefaultPropertyLink
        where TElectricalComponent : ElectricalComponent
    {
        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="getComponentProperty">The way to get the property</param>
        /// <param name="getDefaultProperty">The way to get the default properity from the grid</param>
        public DefaultPropertyLink(Func<TElectricalComponent, ElectricalProperty> getComponentProperty, Func<ElectricalDistribution, ElectricalProperty> getDefaultProperty)
        {
            // Both delegates are stored unchecked, so passing null fails later when ApplyDefault
            // runs.
            GetComponentProperty = getComponentProperty;
            GetDefaultProperty = getDefaultProperty;
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// The method to get the property
        /// </summary>
        public Func<TElectricalComponent, ElectricalProperty> GetComponentProperty { get; set; }

        /// <summary>
        /// The method to get the default property from the grid
        /// </summary>
        public Func<ElectricalDistribution, ElectricalProperty> GetDefaultProperty { get; set; }
        #endregion Properties

        public bool IsDefaultProperty(ElectricalProperty theProperty, ElectricalDistribution electricalDistribution)
        {
            // This compares references, so it is true only when the given property is the same
            // object returned by the grid delegate, not merely an equal value.
            return theProperty == GetDefaultProperty( electricalDistribution );
        }
        /// <summary>
        /// This function is used to overwrite a property by the default property of the grid for all each component
        /// </summary>
        public virtual void ApplyDefaultOnAllComponents(ElectricalNetwork electricalNetwork)
        {
            // The grid item is read once and shared by every component in the loop.
            ElectricalDistribution electricalNetworkElectricalDistributionItem = electricalNetwork.ElectricalDistributionSolutionItem;

            // overwrite the component property with the Distribution System property

            foreach (ElectricalNetworkComponent networkComponent in electricalNetwork.ElectricalComponents.Values)
            {
                // The runtime type test matches derived types too, so subclasses of
                // TElectricalComponent receive the default.
                if (networkComponent.ElectricalComponent is TElectricalComponent)
                {
                    ApplyDefault(networkComponent.ElectricalComponent, electricalNetworkElectricalDistributionItem);

                    // The hook runs once per component right after that component is written, so
                    // it always sees the new value.
                    AfterApplyingDefault(electricalNetwork, networkComponent);
                }
            }
        }


        #region Hooks
        /// <summary>
        /// Allow to do some treatment after applying the default
        /// </summary>
        protected virtual void AfterApplyingDefault(ElectricalNetwork electricalNetwork, ElectricalNetworkComponent networkComponent)
        {
        }

        /// <summary>
        /// This function is used to overwrite a property by the default property of the grid
        /// </summary>
        /// <param name="component">The concerned component which must be overwritten</param>
        /// <param name="electricalDistribution">The grid holding the default property</param>
        public void ApplyDefault(ElectricalComponent component, ElectricalDistribution electricalDistribution)
        {
            // The cast through object compiles for any generic type but throws
            // InvalidCastException at runtime when the component is not a TElectricalComponent.
            // Callers must pass a matching type.
            TElectricalComponent elecccomponent = (TElectricalComponent)(object)component;

            // Overwriting the Component property
            ElectricalProperty theProperty = GetComponentProperty(elecccomponent);
            // The grid default is read on each call, so changes to the grid between calls are
            // picked up.
            ElectricalProperty defaultProperty = GetDefaultProperty(electricalDistribution);

            // The value is copied through Read and Write rather than by swapping the property
            // object, so the component keeps its own property instance.
            theProperty.WriteValue(defaultProperty.ReadValue());
        }

        /// <summary>
        /// Tell if the component can have the default property applied due the rule set by this class
        /// (The networkComponent has this rule set)
        /// </summary>
        /// <param name="component">The Component the rule will be tested if can be applied</param>
        /// <returns>The Components Properties can overwrite from the DDP</returns>
        public virtual bool IsDefautApplicable(ElectricalNetworkComponent component)
        {
            // Subclasses narrow this base type test further with topology rules.
            return component.ElectricalComponent is TElectricalComponent;
        }

        /// <summary>
        /// Check if any schematic component is the relevant type for a default property to apply.
        /// </summary>
        /// <param name="currentElectricalNetwork">The ELN to test</param>
        /// <returns>true : if an element of the ELN has a rule to have his properties overwritten from the grid</returns>
        public virtual bool ContainsOneRelevantElement(ElectricalNetwork currentElectricalNetwork)
        {
            foreach (ElectricalNetworkComponent netComponent in currentElectricalNetwork.ElectricalComponents.Values)
            {
                // This returns on the first match and is false for a network with no components.
                if (netComponent.ElectricalComponent is TElectricalComponent)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion Hooks
    }
}
