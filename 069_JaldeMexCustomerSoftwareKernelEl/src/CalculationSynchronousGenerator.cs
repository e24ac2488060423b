using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using  JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities;
using  JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using  JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using  JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using  JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using  JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using  JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using  JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using  JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using  JaldeMex.CustomerSoftware.Kernel.Logging;
using  JaldeMex.CustomerSoftware.Kernel.Mathematics;
using  JaldeMex.CustomerSoftware.Kernel.Notifying;



namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Calculation for a synchronous generator. It runs a post-sizing power check and produces the
    /// generator's short-circuit impedances, including shares for generators operating in parallel.
    /// </summary>
    public class CalculationSynchronousGenerator : CalculationComponent
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CalculationSynchronousGenerator"/> class.
        /// </summary>
        /// <param name="myElectricalComponent">My electrical component.</param>
        /// <param name="exploitationModeCollection">The exploitation mode collection.</param>
        /// <param name="exploitationModeNames">A list of exploitation mode names and guids </param>
        public CalculationSynchronousGenerator(NetSynchronousGenerator myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        { }
        #endregion

        /// <summary>
        /// A generator has no catalogue solutions to choose from, so the list stays empty.
        /// </summary>
        protected override void FindSolutionList()
        {
        }

        /// <summary>
        /// Checks the calculation.
        /// This step is made after calculation, using calculation result, as a post sizing control
        /// </summary>
        public override bool CheckCalculation()
        {
            bool result = true;

            // Components whose current solution is not a generator solution always pass this
            // check.
            if (this.DesignElectricalNetworkComponent.CurrentSolution is SynchronousGeneratorSolution)
            {
                List<SynchronousGeneratorSolution> SynchronousGeneratorCandidate = new List<SynchronousGeneratorSolution>();
                // theCurrentEquipment may be null if the component is not a SynchronousGenerator.
                // In that case only the catalogue comparison can warn.
                SynchronousGenerator theCurrentEquipment = this.DesignElectricalNetworkComponent.ElectricalComponent as SynchronousGenerator;
                SynchronousGeneratorCandidate = SynchronousGeneratorRuntimeDatabase.GetBiggestSynchronousGenerators(theCurrentEquipment);
                // If the catalogue returns no candidates, no check is made and the method returns
                // true.
                if (SynchronousGeneratorCandidate.Count > 0)
                {
                    SizingMessage notifPower = null;

                    //check if current solution is greater than the biggest solution available
                    if (SynchronousGeneratorCandidate[0].Sr < Math.Round(this.DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower)) //ApparentPower as PowerValue
                        {
                            notifPower = new SizingMessage(this.DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckSynchronousGeneratorSolution.Warning.Power", this.MessagesLocalizer,
                                                            ElectricalPropertyBuilder.Build(SynchronousGeneratorCandidate[0].Sr, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit),
                                                            ElectricalPropertyBuilder.Build(this.DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit)
                                                            );
                        }
                        else if (theCurrentEquipment != null && theCurrentEquipment.Sr.Value < Math.Round(this.DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower)) //ApparentPower as PowerValue
                            {
                               notifPower = new SizingMessage(this.DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckSynchronousGeneratorSolution.Warning.PowerToLow", this.MessagesLocalizer,
                                                                 ElectricalPropertyBuilder.Build(DesignElectricalNetworkComponent.ElectricalComponent.Sr.Value, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit),
                                                                 ElectricalPropertyBuilder.Build(this.DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit)
                                                                 );
                            }
                            else if (theCurrentEquipment != null && theCurrentEquipment.Sr.Value * 0.7 < Math.Round(this.DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower)) //ApparentPower as PowerValue
                                {
                                    // check if 70% of the current solution is less than the load demand
                                    notifPower = new SizingMessage(this.DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckSynchronousGeneratorSolution.Warning.PowerToLow70Percent", this.MessagesLocalizer,
                                                                    ElectricalPropertyBuilder.Build(DesignElectricalNetworkComponent.ElectricalComponent.Sr.Value, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit),
                                                                    ElectricalPropertyBuilder.Build(this.DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit)
                                                                    );  
                                }
                    // At most one warning is added per check: the first failing level wins. Any
                    // warning makes the method return false.
                    if (notifPower != null)
                    {
                        this.ComponentSizingResult.SizingMessageCollection.Add(notifPower);
                        result = false;
                    }

                }


            }

            return result;
        }


        /// <summary>
        /// Compute the impedance of the given synchronous generator and its upstream cable  .
        /// Compute every impedance used to compute short-circuit currents included by the busbar.
        /// </summary>
        protected override void CalculateShortCircuitImpedance()
        {
            // get ImpedanceSelector object no matter what network type is used
            ImpedanceSelector impedanceSelector = ElectricalCalculationResources.Instance.ElectricalCalculationFactory.CreateImpedanceSelector();

            Complex theComplexImpedance;

            NetSynchronousGenerator theSynchronousGenerator = this.DesignElectricalNetworkComponent as NetSynchronousGenerator;

            // To define current as used by product Selection
            IBreakProtectionTypeOf theCaller = IBreakProtectionTypeOf._CircuitBreaker;


            //Compute Zms3p Zph-ph Zph-N for ik23 max
            theComplexImpedance = impedanceSelector.ComponentImpedance(theSynchronousGenerator, ShortCircuitFaultType.IkPhPh, ShortCircuitFaultMode.Bolted, true, false, theCaller, IsTerminalCircuit);
            this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max = new ComplexImpedance(theComplexImpedance.Re, theComplexImpedance.Im);

            //Compute Zms3p Zph-ph Zph-N for ik1 max
            theComplexImpedance = impedanceSelector.ComponentImpedance(theSynchronousGenerator, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, true, false, theCaller, IsTerminalCircuit);
            this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max = new ComplexImpedance(theComplexImpedance.Re, theComplexImpedance.Im);

            //Compute Zms3p Zph-ph Zph-N for ik2 min
            theComplexImpedance = impedanceSelector.ComponentImpedance(theSynchronousGenerator, ShortCircuitFaultType.IphiPhi, ShortCircuitFaultMode.Impedant, true, false, theCaller, IsTerminalCircuit);
            this.ShortCircuitImpedanceSetValue.ZPhaseIk2Min = new ComplexImpedance(theComplexImpedance.Re, theComplexImpedance.Im);

            //Compute Zms3p Zph-ph Zph-N for ik1 min
            theComplexImpedance = impedanceSelector.ComponentImpedance(theSynchronousGenerator, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, true, false, theCaller, IsTerminalCircuit);

            this.ShortCircuitImpedanceSetValue.ZPhaseIk1Min = new ComplexImpedance(theComplexImpedance.Re, theComplexImpedance.Im);

            //Compute Zms3p Zph-ph Zph-N for phase fault
            theComplexImpedance = impedanceSelector.ComponentImpedance(theSynchronousGenerator, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, true, false, theCaller, IsTerminalCircuit);
            this.ShortCircuitImpedanceSetValue.ZPhaseIf = new ComplexImpedance(theComplexImpedance.Re, theComplexImpedance.Im);

            //Set Natural Earthing Impedance
            this.ShortCircuitImpedanceSetValue.ZRb = new ComplexImpedance(theSynchronousGenerator.ElectricalComponent.Rb.Value, 0);
            this.ShortCircuitImpedanceSetValue.ZRa = new ComplexImpedance(theSynchronousGenerator.ElectricalComponent.Ra.Value, 0);

            SourceBlock synchronousGeneratorFG = theSynchronousGenerator.OwnerFunctionalBlock as SourceBlock;
            if (synchronousGeneratorFG != null)
            {
                // A manager is recorded only when it synchronises more than one block. Downstream
                // code reads a null MutualSourceManager as a lone generator, so a single
                // synchronised block never leads to the parallel-feeder division.
                if (synchronousGeneratorFG.ParentManager != null && synchronousGeneratorFG.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                {
                    this.ShortCircuitImpedanceSetValue.MutualSourceManager = synchronousGeneratorFG.ParentManager;
                }
            }

            // The mutualisation set is built from the set just filled above. It must stay after
            // every Z assignment in this method, or it would copy incomplete impedances.
            this.ShortCircuitImpedanceSetValue.MutualSourceGeneratorImpedanceSet = CreateMutualisationImpedancesFromImpedances(ShortCircuitImpedanceSetValue);

        }

        /// <summary>
        /// Calculates the downstream propagated impedance.
        /// </summary>
        protected override void CalculateDownstreamPropagatedImpedance(Guid exploitationModeId)
        {
            //get the complement
            PropagatedImpedanceSet theDownstreamSet = this.ExploitationComponentCalculationDictionary[exploitationModeId].DownstreamPropagatedImpedanceSet;

            //2020-01-23: MASTER-1651: Protection Setting : Wrong calc of ultimate fault amps in MA situation

            SourceBlock synchronousGeneratorFG = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
            ICouplable feededCouplable;
            int numberOfFeedersInExploitationMode = 0;
            if (synchronousGeneratorFG != null)
            {
                 feededCouplable = GetFeededCouplableBySourceBlock(synchronousGeneratorFG);
                 if (this.ShortCircuitImpedanceSetValue.MutualSourceManager != null)
                 {
                     // The feeder count depends on the exploitation mode and the fed couplable. If
                     // the generator has no manager, it counts as a single feeder. If it has no
                     // SourceBlock, the count stays 0 and the else branch below is used.
                     numberOfFeedersInExploitationMode = this.ShortCircuitImpedanceSetValue.MutualSourceManager.GetCurrentUsedFeederNumberForExploitationModeAndCouplable(exploitationModeId, feededCouplable);
                 }
                 else
                 {
                     numberOfFeedersInExploitationMode = 1;
                 }
            }
          
            //generatorImpedanceSet retrieves the already computed and generator related impedances
            if (synchronousGeneratorFG != null && this.ShortCircuitImpedanceSetValue.MutualSourceManager != null && this.ShortCircuitImpedanceSetValue.MutualSourceManager.SynchronizedFunctionalBlocks.Count > 1 && numberOfFeedersInExploitationMode > 1)
            {
                feededCouplable = GetFeededCouplableBySourceBlock(synchronousGeneratorFG);
                //Only if Operating mode is Synchronized and exploitation mode is between 2 ribbons
 
                if (synchronousGeneratorFG != null && synchronousGeneratorFG.SourceItem != null)
                {
                    if (synchronousGeneratorFG.SourceItem is NetSynchronousGenerator)
                    {
                        // This call is reached only when the source item is a generator; otherwise
                        // the parallel-case source impedances are left as they were.
                        ComputImpedanceAboveGhostCicuitBreakerInGeneratorMutualisation(theDownstreamSet, exploitationModeId, feededCouplable);
                    }

                }

                // ZRb and ZRa pass through without division by the number of feeders.
                theDownstreamSet.ZRb = this.ShortCircuitImpedanceSetValue.ZRb;
                theDownstreamSet.ZRa = this.ShortCircuitImpedanceSetValue.ZRa;

                //2020-01-21: Only for TT Earthing System
                SystemEarthingArrangementEnumeration earthingArrangement = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value);

                // In TT, the earth-fault loop passes through the source earthing resistance, so
                // ZRb is passed as the protective-earth impedance. Other arrangements pass zero.
                if (earthingArrangement == SystemEarthingArrangementEnumeration.TT)
                {
                    theDownstreamSet.ZProtectiveEarthIf = this.ShortCircuitImpedanceSetValue.ZRb;
                    theDownstreamSet.ZOnConductorProtectiveEarthIf = this.ShortCircuitImpedanceSetValue.ZRb;

                }
                else
                {
                    theDownstreamSet.ZProtectiveEarthIf = ComplexImpedance.Zero;
                    theDownstreamSet.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;
                }
            }
            else // Mutualisation (that source is contributing), other sources are in OMS
            {

                // Single-source case: the generator impedance is carried in the source fields. The
                // ordinary maximum fields are zeroed so that downstream cables add only their own
                // impedance and the generator is not counted twice.
                theDownstreamSet.ZPhaseSourceIk23Max = this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max;
                //The downstream cable Zms is the root set impedance, the generator impedance is not in the node or source set; extend impedances are not managed
                theDownstreamSet.ZPhaseIk23Max = ComplexImpedance.Zero;

                theDownstreamSet.ZPhaseSourceIk1Max = this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
                //The downstream cable Zms is the root set impedance, the generator impedance is not in the node or source set; extend impedances are not managed
                theDownstreamSet.ZPhaseIk1Max = ComplexImpedance.Zero;

                // The neutral maximum contribution of the generator is always zero on this path.
                theDownstreamSet.ZNeutralSourceIk1Max = ComplexImpedance.Zero;
                //The downstream cable Zms is the root set impedance, the generator impedance is not in the node or source set; extend impedances are not managed
                theDownstreamSet.ZNeutralIk1Max = ComplexImpedance.Zero;

                // Minimum-current impedances are copied into both the total and the on-conductor
                // fields, because the generator has no upstream conductor of its own.
                theDownstreamSet.ZPhaseIk2Min = this.ShortCircuitImpedanceSetValue.ZPhaseIk2Min;
                theDownstreamSet.ZOnConductorPhaseIk2Min = this.ShortCircuitImpedanceSetValue.ZPhaseIk2Min;
                theDownstreamSet.ZPhaseIk1Min = this.ShortCircuitImpedanceSetValue.ZPhaseIk1Min;
                theDownstreamSet.ZOnConductorPhaseIk1Min = this.ShortCircuitImpedanceSetValue.ZPhaseIk1Min;
                theDownstreamSet.ZNeutralIk1Min = ComplexImpedance.Zero;
                theDownstreamSet.ZOnConductorNeutralIk1Min = ComplexImpedance.Zero;
                theDownstreamSet.ZPhaseIf = this.ShortCircuitImpedanceSetValue.ZPhaseIf;
                theDownstreamSet.ZOnConductorPhaseIf = this.ShortCircuitImpedanceSetValue.ZPhaseIf;
                theDownstreamSet.ZRb = this.ShortCircuitImpedanceSetValue.ZRb;
                theDownstreamSet.ZRa = this.ShortCircuitImpedanceSetValue.ZRa;

                //2020-01-21: Only for TT Earthing System
                SystemEarthingArrangementEnumeration earthingArrangement = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value);
                if (earthingArrangement == SystemEarthingArrangementEnumeration.TT)
                {
                    theDownstreamSet.ZProtectiveEarthIf = this.ShortCircuitImpedanceSetValue.ZRb;
                    theDownstreamSet.ZOnConductorProtectiveEarthIf = this.ShortCircuitImpedanceSetValue.ZRb;

                }
                else
                {
                    theDownstreamSet.ZProtectiveEarthIf = ComplexImpedance.Zero;
                    theDownstreamSet.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;
                }
            }

            //Merge with the mutualisation Source part all non zero impedances. Cable zms parts have been found previously
            this.ShortCircuitImpedanceSetValue.MergeMutualSourcePartOnly(theDownstreamSet);


            //Artificially add ground connection part to the mutualisation impedance set 
            if (theDownstreamSet.MutualSourceGeneratorImpedanceSet != null)
            {
                theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZPhaseIk2Min = theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZPhaseIk2Min;
                theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZOnConductorPhaseIk2Min = theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZPhaseIk2Min;
                theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZPhaseIk1Min = theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZPhaseIk1Min;
                theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZOnConductorPhaseIk1Min = theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZPhaseIk1Min;
                theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZNeutralIk1Min = ComplexImpedance.Zero;
                theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZOnConductorNeutralIk1Min = ComplexImpedance.Zero;
                theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZPhaseIf = theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZPhaseIf;
                theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZOnConductorPhaseIf = theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZPhaseIf;
                theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZRb = theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZRb;
                theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZRa = theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZRa;

                //2020-01-21: Only for TT Earthing System
                SystemEarthingArrangementEnumeration earthingArrangement = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value);
                if (earthingArrangement == SystemEarthingArrangementEnumeration.TT)
                {
                    theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZProtectiveEarthIf = this.ShortCircuitImpedanceSetValue.ZRb;
                    theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZOnConductorProtectiveEarthIf = this.ShortCircuitImpedanceSetValue.ZRb;

                }
                else
                {
                    theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZProtectiveEarthIf = ComplexImpedance.Zero;
                    theDownstreamSet.MutualSourceGeneratorImpedanceSet.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;
                }
            }

        }

        /// <summary>
        /// Computs the impedance above the ghost cicuit breaker and remove the j part cox the source is nor contributing
        /// </summary>
        /// <param name="theDownstreamSet"></param>
        /// <param name="exploitationModeId"></param>
        /// <param name="feededCouplable"></param>
        private void ComputImpedanceAboveGhostCicuitBreakerInGeneratorMutualisation(PropagatedImpedanceSet theDownstreamSet, Guid exploitationModeId, ICouplable feededCouplable)
        {
            //Retrieve the mutual source part impedance from the source generator set
            PropagatedImpedanceSet SourceGeneratorImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceGeneratorImpedanceSet;
            PropagatedImpedanceSet SourceCableImpedanceSet;
            if (this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet == null)
            {
                // If there is no cable set, an empty one is used. Its values are passed in but are
                // not used by the division.
                SourceCableImpedanceSet = new PropagatedImpedanceSet();
            }
            else
            {
                SourceCableImpedanceSet = this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet;
            }

            // This recomputes the same feeder count that CalculateDownstreamPropagatedImpedance
            // already tested. It returns a value above 1 whenever this method is reached, so the
            // divisor below is at least 1. MutualSourceManager is not null on this path.
            int numberOfFeedersInExploitationMode = this.ShortCircuitImpedanceSetValue.MutualSourceManager.GetCurrentUsedFeederNumberForExploitationModeAndCouplable(exploitationModeId, feededCouplable);

            // A source-block component stores its parallel share in the source maximum fields. Any
            // other component clears those fields and carries the share in the ordinary maximum
            // fields instead. Both variants divide by N-1.
            if (this.IsSourceBlockComponent)
            {
                theDownstreamSet.ZPhaseSourceIk23Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZPhaseIk23Max, SourceCableImpedanceSet.ZPhaseIk23Max, numberOfFeedersInExploitationMode);
                theDownstreamSet.ZPhaseSourceIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZPhaseIk1Max, SourceCableImpedanceSet.ZPhaseIk1Max, numberOfFeedersInExploitationMode);
                theDownstreamSet.ZNeutralSourceIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZNeutralIk1Max, SourceCableImpedanceSet.ZNeutralIk1Max, numberOfFeedersInExploitationMode);
            }
            else
            {
                // default(ComplexImpedance) is used here, whereas the rest of the file uses
                // ComplexImpedance.Zero.
                theDownstreamSet.ZPhaseSourceIk23Max = default(ComplexImpedance);
                theDownstreamSet.ZPhaseSourceIk1Max = default(ComplexImpedance);
                theDownstreamSet.ZNeutralSourceIk1Max = default(ComplexImpedance);
                theDownstreamSet.ZPhaseIk23Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZPhaseSourceIk23Max, SourceCableImpedanceSet.ZPhaseIk23Max, numberOfFeedersInExploitationMode);
                theDownstreamSet.ZPhaseIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZPhaseSourceIk1Max, SourceCableImpedanceSet.ZPhaseIk1Max, numberOfFeedersInExploitationMode);
                theDownstreamSet.ZNeutralIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZNeutralSourceIk1Max, SourceCableImpedanceSet.ZNeutralIk1Max, numberOfFeedersInExploitationMode);
            }
            theDownstreamSet.ZPhaseIk2Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZPhaseIk2Min, SourceCableImpedanceSet.ZPhaseIk2Min, numberOfFeedersInExploitationMode);
            theDownstreamSet.ZOnConductorPhaseIk2Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZOnConductorPhaseIk2Min, SourceCableImpedanceSet.ZOnConductorPhaseIk2Min, numberOfFeedersInExploitationMode);
            theDownstreamSet.ZPhaseIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZPhaseIk1Min, SourceCableImpedanceSet.ZPhaseIk1Min, numberOfFeedersInExploitationMode);
            theDownstreamSet.ZOnConductorPhaseIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZOnConductorPhaseIk1Min, SourceCableImpedanceSet.ZOnConductorPhaseIk1Min, numberOfFeedersInExploitationMode);
            theDownstreamSet.ZNeutralIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZNeutralIk1Min, SourceCableImpedanceSet.ZNeutralIk1Min, numberOfFeedersInExploitationMode);
            theDownstreamSet.ZOnConductorNeutralIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZOnConductorNeutralIk1Min, SourceCableImpedanceSet.ZOnConductorNeutralIk1Min, numberOfFeedersInExploitationMode);
            theDownstreamSet.ZPhaseIf = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZPhaseIf, SourceCableImpedanceSet.ZPhaseIf, numberOfFeedersInExploitationMode);
            theDownstreamSet.ZOnConductorPhaseIf = impedanceAboveCicuitBreakerInGeneratorMutualisation(SourceGeneratorImpedanceSet.ZOnConductorPhaseIf, SourceCableImpedanceSet.ZOnConductorPhaseIf, numberOfFeedersInExploitationMode);

            // Phase Fault
            //2020-01-21 : only for TT systems
            SystemEarthingArrangementEnumeration earthingArrangement = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value);
            // Only non-TT arrangements clear the protective-earth impedances here. For TT, the
            // caller sets them to ZRb after this method returns.
            if (earthingArrangement != SystemEarthingArrangementEnumeration.TT)
            {
                theDownstreamSet.ZProtectiveEarthIf = ComplexImpedance.Zero;
                theDownstreamSet.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;
            }

        }


        /// <summary>
        /// compute impedance above the Cicuit breaker in the current exploitation mode with multiple value :
        /// Zf = Zg * (1/(generatorNumber - 1))
        /// </summary>
        /// <param name="Zg">Zg</param>
        /// <param name="generatorNumber">Numer of generator connect to beakbar (from 1 to N)</param>
        /// <returns></returns>
        private static ComplexImpedance impedanceAboveCicuitBreakerInGeneratorMutualisation(ComplexImpedance Zg, ComplexImpedance Zc, int generatorNumber)
        {
            // Returns the impedance of the other generators in parallel, which is Zg divided by
            // N-1. With N=3 and Zg=0.2+0.6j, that gives 0.1+0.3j. Zc is accepted but never used
            // here. The callers only reach this with N>1, because at N=1 the divisor would be
            // zero. That would not throw; in double arithmetic it gives an infinite factor.
            return Zg * (1.0 / (generatorNumber - 1));
        }

    }
}
