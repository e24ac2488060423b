using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.DefaultProperties
{
    /// <summary>
    /// This class uses the grid cascading default to overwrite the properties of the circuit breakers
    /// which supply a terminal load
    /// </summary>
    public class CascadingPropertyLink : DefaultPropertyLink<CircuitBreaker>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CascadingPropertyLink(Func<CircuitBreaker, ElectricalProperty> getComponentProperty, Func<ElectricalDistribution, ElectricalProperty> getDefaultProperty)
            : base(getComponentProperty, getDefaultProperty)
        {
        }

        /// <summary>
        /// Tell if the default can be applied : the component belongs to a load block
        /// whose last component is a terminal load
        /// </summary>
        public override bool IsDefautApplicable(ElectricalNetworkComponent component)
        {
            // This is the same terminal-load test that ApplyDefaultOnAllComponents uses, and both
            // must change together.
            FunctionalBlock functionalBlock = component.OwnerFunctionalBlock;

            if (functionalBlock.IsLoadBlock())
            {
                // The last sorted component is treated as the load, so an empty load block would
                // throw on index -1.
                NetLoad netLoad = functionalBlock.SortedElectricalComponents()[functionalBlock.ElectricalComponents.Count - 1] as NetLoad;

                if (netLoad != null)
                {
                    // The result of the as-cast is not checked, so a NetLoad wrapping anything
                    // other than an AbstractPassiveLoad would throw on the next line.
                    AbstractPassiveLoad load = netLoad.ElectricalComponent as AbstractPassiveLoad;

                    // Condition  : The Circuit breaker is connected to a terminal load
                    if (load.IsTerminal.Value)
                    {
                        return true;
                    }
                }
            }

            // Components outside load blocks, or in blocks not ending in a terminal load, get no
            // default.
            return false;
        }

        /// <summary>
        /// Check if the electrical network contains at least one terminal passive load.
        /// </summary>
        /// <param name="currentElectricalNetwork">The ELN to check</param>
        /// <returns>true : the ELN contains a terminal passive load</returns>
        public override bool ContainsOneRelevantElement(ElectricalNetwork currentElectricalNetwork)
        {
            // This checks only PassiveLoad, while the block checks use the wider
            // AbstractPassiveLoad, so the two answers can differ for other load types.
            foreach (ElectricalNetworkComponent netComponent in currentElectricalNetwork.ElectricalComponents.Values)
            {
                PassiveLoad passiveLoad = netComponent.ElectricalComponent as PassiveLoad;
                // The null check must come first, because IsTerminal.Value is read only after the
                // cast succeeds.
                if ((null != passiveLoad) && passiveLoad.IsTerminal.Value)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Apply the cascading default on the first circuit breaker of each load block
        /// whose last component is a terminal load.
        /// </summary>
        /// <param name="electricalNetwork">The ELN to update</param>
        public override void ApplyDefaultOnAllComponents( ElectricalNetwork electricalNetwork )
        {
            // Only one breaker per qualifying block is overwritten, never every CircuitBreaker in
            // the network.
            foreach ( FunctionalBlock functionalBlock in electricalNetwork.FunctionalBlocks.Values )
            {
                if ( functionalBlock.IsLoadBlock() )
                {
                    NetLoad netLoad = functionalBlock.SortedElectricalComponents()[functionalBlock.ElectricalComponents.Count - 1] as NetLoad;

                    if ( netLoad != null )
                    {
                        AbstractPassiveLoad load = netLoad.ElectricalComponent as AbstractPassiveLoad;

                        // Condition  : The Circuit breaker is connected to a terminal load
                        if ( load.IsTerminal.Value )
                        {
                            // Only the first sorted component is considered. If it is not a
                            // NetCircuitBreaker, the block is skipped even if a breaker appears
                            // later.
                            NetCircuitBreaker childnetCircuitBreaker = functionalBlock.SortedElectricalComponents()[0] as NetCircuitBreaker;

                            if ( childnetCircuitBreaker != null )
                            {
                                // Overwrite Default
                                ApplyDefault( childnetCircuitBreaker.ElectricalComponent, electricalNetwork.ElectricalDistributionSolutionItem );
                            }
                        }
                    }
                }
            }
        }
    }
}
