using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.DefaultProperties
{
    /// <summary>
    /// This class uses the grid default value to overwrite the properties of the component
    /// </summary>
    public class SurgeArresterPropertyLink : DefaultPropertyLink<AbstractPassiveLoad>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SurgeArresterPropertyLink ( Func<AbstractPassiveLoad, ElectricalProperty> getComponentProperty, Func<ElectricalDistribution, ElectricalProperty> getDefaultProperty)
            : base(getComponentProperty, getDefaultProperty)
        {
        }

        /// <summary>
        /// Define applying logic for the surge arrester default :
        /// - the last component of a load block is a terminal load
        /// - the second (or else the third) component of the block is a load
        /// Actions: the over voltage sensitivity of the terminal load is applicable only when the grid default is true
        /// </summary>        
        public override void ApplyDefaultOnAllComponents( ElectricalNetwork electricalNetwork )
        {
            // Each load block is visited once, so a terminal load's applicability is rewritten on
            // every call and follows the current grid default.
            foreach ( FunctionalBlock functionalBlock in electricalNetwork.FunctionalBlocks.Values )
            {
                if ( functionalBlock.IsLoadBlock() )
                {
                    // The last sorted component is taken as the load. An empty block would make
                    // the index -1 and throw.
                    NetLoad component = functionalBlock.SortedElectricalComponents()[functionalBlock.ElectricalComponents.Count - 1] as NetLoad;
                    if ( component != null )
                    {
                        AbstractPassiveLoad theLoad = component.ElectricalComponent as AbstractPassiveLoad;
                        // The as-cast and IsTerminal are used without null checks, so the last
                        // NetLoad must wrap an AbstractPassiveLoad whose IsTerminal has a value.
                        if ( theLoad.IsTerminal.Value )
                        {
                            // Index 1 is checked first and index 2 only as a fallback, so the
                            // block must hold at least three components when index 1 is not a
                            // NetLoad.
                            NetLoad component2 = functionalBlock.SortedElectricalComponents()[1] as NetLoad;
                            if ( component2 == null )
                            {
                                component2 = functionalBlock.SortedElectricalComponents()[2] as NetLoad;
                            }

                            // When neither index 1 nor index 2 is a load, the sensitivity keeps
                            // its previous applicability.
                            if ( component2 != null )
                            {
                                //Surge Arrester condition
                                if ( !( ( ElectricalPropertyTyped<bool> )GetDefaultProperty( electricalNetwork.ElectricalDistributionSolutionItem ) ).Value )
                                {
                                    // The grid default must be an ElectricalPropertyTyped<bool>,
                                    // otherwise the cast throws.
                                    theLoad.OverVoltageSensitivity.IsApplicable = false;
                                }
                                else
                                {
                                    // Only IsApplicable is set here, and the sensitivity's own
                                    // value is never written.
                                    theLoad.OverVoltageSensitivity.IsApplicable = true;
                                }
                            }
                        }
                    }

                }
            }
        }

    }
}
