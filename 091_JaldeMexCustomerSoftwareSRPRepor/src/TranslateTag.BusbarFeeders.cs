namespace JaldeMex.CustomerSoftware.SRP.Report
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.Logging;

    /// <summary>
    /// Cette class permet de remplacer les tags trouver dans les templates
    /// </summary>       
    public partial class TranslateTag : IDataReferenceResolver
    {
        #region Private Methods



        private void buildBusbarFeedersForComponentType(String componentType)
        {
            // A component type absent from the collection adds nothing and does not fail.
            if (listElectricalNetworkComponent.ContainsKey(componentType))
            {
                foreach (Distribution networkBus in listElectricalNetworkComponent[componentType].Values)
                {
                    // Dictionary.Add throws if the same bus Id is met twice, whether within this
                    // component type or from an earlier call for another type, so each bus Id must
                    // be unique across all calls.
                    reportNetBusbarFeederList.Add(networkBus.Id, new List<BusbarFeeder>());

                    

                    foreach (Terminal terminal in networkBus.AllTerminals.Values)
                    {

                        // Only output terminals with a connection are treated as feeders; input
                        // terminals and unconnected outputs produce no entry.
                        if (terminal.Type == TerminalType.Output && terminal.ConnectedConnection != null)
                        {
                            // The feeder's circuit and protection come from the component on the
                            // far end of the connection, not from the bus itself.
                            Terminal oppositTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                            if (oppositTerminal != null && oppositTerminal.OwnerComponent != null)
                            {
                                BusbarFeeder feeder = new BusbarFeeder();
                                // OwnerFunctionalBlock is dereferenced without a null check, so
                                // every downstream component must belong to a functional block.
                                feeder.CircuitName = oppositTerminal.OwnerComponent.OwnerFunctionalBlock.Name.DisplayedValue;


                                feeder.ProtectionName = oppositTerminal.OwnerComponent.Name.DisplayedValue;

                                // Busbar trunking distribution and lighting buses read the tap-off
                                // unit from the sizing solution in the same way; it is keyed by
                                // the bus-side terminal Id, not the downstream one.
                                if (networkBus is NetBtsDistribution)
                                {
                                    BtsSolution bs = networkBus.SizingResult.CurrentSolution as BtsSolution;
                                    if (bs != null && bs.FeederType != null && bs.FeederType.ContainsKey(terminal.Id))
                                    {
                                        // When no solution or no entry exists for this terminal,
                                        // TapOffUnit keeps its default value instead of the empty
                                        // string set for other bus types.
                                        feeder.TapOffUnit = ElectricalPropertyBuilder.ParameterBuilderInstance.Build(bs.FeederType[terminal.Id]).DisplayedValue;
                                    }
                                }
                                else if (networkBus is NetBtsLighting)
                                {
                                    BtsSolution bs = networkBus.SizingResult.CurrentSolution as BtsSolution;
                                    if (bs != null && bs.FeederType != null && bs.FeederType.ContainsKey(terminal.Id))
                                    {
                                        feeder.TapOffUnit = ElectricalPropertyBuilder.ParameterBuilderInstance.Build(bs.FeederType[terminal.Id]).DisplayedValue;
                                    }
                                }
                                else
                                {
                                    feeder.TapOffUnit = "";
                                }


                                // Checked in order: circuit breaker designation, then fuse
                                // combination unit, then switch range; the first match decides the
                                // protection type.
                                CircuitBreakerSolution cbs = oppositTerminal.OwnerComponent.CurrentSolution as CircuitBreakerSolution;
                                if (cbs != null && cbs.IBreakDesignation != null)
                                {
                                    feeder.ProtectionType = cbs.IBreakDesignation.DisplayedValue;
                                }
                                else if (oppositTerminal.OwnerComponent.DisplayedResult as FuseCombinationUnitDisplayResult != null)
                                {
                                    FuseCombinationUnitDisplayResult fdr = (FuseCombinationUnitDisplayResult)oppositTerminal.OwnerComponent.DisplayedResult;
             
                                       // A fuse carrier designation takes precedence over the fuse
                                       // technology; when both values are empty the protection
                                       // type is set to an empty string.
                                       if(!String.IsNullOrEmpty(fdr.FuseCarrierDesignation.Value)){
                                           feeder.ProtectionType = fdr.FuseCarrierDesignation.DisplayedValue;
                                       }else if(!String.IsNullOrEmpty(fdr.FuseTypeTechnology.Value)){
                                             feeder.ProtectionType = fdr.FuseTypeTechnology.DisplayedValue;
                                       }else {
                                            feeder.ProtectionType = "";
                                       }
                                }
                                else if(oppositTerminal.OwnerComponent.DisplayedResult as SwitchDisplayResult != null)
                                {
                                    SwitchDisplayResult swd = (SwitchDisplayResult)oppositTerminal.OwnerComponent.DisplayedResult;

                                    // When no branch matches, ProtectionType keeps its default
                                    // value, and the feeder is still added to the list.
                                    if (swd.Range.Value != null)
                                    {
                                        feeder.ProtectionType = swd.Range.Value;
                                    }
                                    else {
                                        feeder.ProtectionType = "";
                                    }

                                }

                              
                                // Feeders are appended in the enumeration order of AllTerminals.
                                this.reportNetBusbarFeederList[networkBus.Id].Add(feeder);





                            }

                        }


                    }
                }
           }
        }

        #endregion

        #region IDataReferenceResolver Members

        /// <summary>
        /// Current content
        /// </summary>
        public object Content
        {
            get { return this.currentContent; }

           
        }
        
        /// <summary>
        /// Indicates if it is a leaf.
        /// </summary>
        public bool IsLeaf
        {
            // Always true; this resolver has no children.
            get { return true; }
        }

        /// <summary>
        /// List of the exception got while executing the resolver.
        /// </summary>
        public List<Exception> ResolverExceptionList
        {
            get
            {
                return this._resolverExceptionList;
            }
            set
            {
                this._resolverExceptionList = value;
            }
        }
        #endregion

    }

    
    
}
