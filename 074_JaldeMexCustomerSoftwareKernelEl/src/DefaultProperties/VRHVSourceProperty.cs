using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.DefaultProperties
{
    /// <summary>
    /// This class uses the grid default Voltage in order to overwrite the nominal Voltage
    /// </summary>
    public class VrHvSourceProperty : DefaultPropertyLink<HVNetworkFeeder>
    {
        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="getComponentProperty">The way to get the Voltage</param>
        /// <param name="getDefaultProperty">The way to get the default Voltage from the grid </param>
        public VrHvSourceProperty( Func<HVNetworkFeeder, ElectricalProperty> getComponentProperty, Func<ElectricalDistribution, ElectricalProperty> getDefaultProperty )
            : base( getComponentProperty, getDefaultProperty )
        {
        }
        #endregion Constructor
        /// <summary>
        /// Propagate the voltage from the source item of the owner source block
        /// </summary>
        protected override void AfterApplyingDefault ( ElectricalNetwork electricalNetwork, ElectricalNetworkComponent networkComponent )
        {
            // The owner block is cast to SourceBlock without a check, so every HVNetworkFeeder
            // must belong to a source block. Running after the write sends the new voltage from
            // the source item.
            Propagate.DoPropagateInsideComponent( electricalNetwork, null, PropagationTypeEnumeration.VoltagePropagation, (( SourceBlock ) networkComponent.OwnerFunctionalBlock).SourceItem );
        }
    }
}
