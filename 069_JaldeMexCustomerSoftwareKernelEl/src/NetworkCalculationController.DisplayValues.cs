using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Win32;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.Logging;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        #region CircuitBreaker display values for coupler Block
        private void SetCBDisplayResultForCouplerBlock(CouplerBlock couplerBlock, CircuitBreakerDisplayResult cbDisplayResult, ShortCircuitSet maxShortCircuitSet)
        {
            List<SourceBlock> sourceBlocs = new List<SourceBlock>();
            CircuitBreakerDisplayResult ccdCircuitBreakerDisplayResult = null;

            #region Set Max values
            // Maximum values come from the coupler's own short-circuit set, while the minimum
            // values below come from the network sources.
            cbDisplayResult.Ik1Max.Value = maxShortCircuitSet.Ik1Max;
            cbDisplayResult.Ik2Max.Value = maxShortCircuitSet.Ik2Max;
            cbDisplayResult.Ik3Max.Value = maxShortCircuitSet.Ik3Max; 
            #endregion

            #region Select Min values
            foreach (FunctionalBlock fb in couplerBlock.OwnerElectricalNetwork.FunctionalBlocks.Values)
            {
                if (fb is SourceBlock)
                {
                    sourceBlocs.Add(fb as SourceBlock);
                }
            }

            if (sourceBlocs.Any())
            {
                CircuitBreakerDisplayResult tempCircuitBreakerDisplayResult = null;

                foreach (SourceBlock source in sourceBlocs)
                {
                    // Sources whose second switchgear holds no circuit breaker result are skipped.
                    tempCircuitBreakerDisplayResult = source.InnerSecondSwitchgear.DisplayedResult as CircuitBreakerDisplayResult;
                    if (tempCircuitBreakerDisplayResult != null)
                    {
                        // Keeps the source result with the lowest Ik1Min, so the coupler gets the
                        // weakest minimum fault current among all sources. On a tie the first
                        // source found is kept.
                        if ((ccdCircuitBreakerDisplayResult == null) || (ccdCircuitBreakerDisplayResult.Ik1Min.Value > tempCircuitBreakerDisplayResult.Ik1Min.Value))
                        {
                            ccdCircuitBreakerDisplayResult = tempCircuitBreakerDisplayResult;
                        }
                    }
                }
            }

            // Ief, Ik1Min and Ik2Min all come from that same weakest source, so the three minimum
            // values stay consistent with each other.
            if (ccdCircuitBreakerDisplayResult != null)
            {
                cbDisplayResult.Ief.Value = ccdCircuitBreakerDisplayResult.Ief.Value;
                cbDisplayResult.Ik1Min.Value = ccdCircuitBreakerDisplayResult.Ik1Min.Value;
                cbDisplayResult.Ik2Min.Value = ccdCircuitBreakerDisplayResult.Ik2Min.Value; 
            }
            #endregion
        }
        #endregion CircuitBreaker display values for coupler Block

        #region BTS display values
        private static void SetBtsDisplayValue(ShortCircuitSet maxShortCircuitSet, NetBtsDistribution netBtsDistribution)
        {
            BtsDisplayResult btsDisplayResult = netBtsDistribution.DisplayedResult as BtsDisplayResult;
            btsDisplayResult.Ik3max.Value = maxShortCircuitSet.Ik3Max;
            btsDisplayResult.Ik1min.Value = maxShortCircuitSet.Ik1Min;
            // In an IT arrangement the If2Min current is shown instead of If. Both values are
            // still written, and only the applicability flag decides which one is displayed.
            if (netBtsDistribution.ElectricalComponent.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString())
            {
                btsDisplayResult.IfCurrent.IsApplicable = false;
                btsDisplayResult.If2MinCurrent.IsApplicable = true;
            }
            else
            {

                btsDisplayResult.IfCurrent.IsApplicable = true;
                btsDisplayResult.If2MinCurrent.IsApplicable = false;
            }
            btsDisplayResult.IfCurrent.Value = maxShortCircuitSet.If;
            btsDisplayResult.If2MinCurrent.Value = maxShortCircuitSet.If2Min;
        } 
        #endregion BTS display values

        #region LV transformer before upstream protection
        /// <summary>
        /// A null connection, such as at the head of a network, counts as no LV transformer.
        /// </summary>
        private static bool HasLvTransformerBeforeUpstreamProtection(System.Guid exploitationModeId, CalculationConnexion theUpstreamConnection)
        {
            if (theUpstreamConnection == null)
            {
                return false;
            }
            // An LV transformer directly upstream answers true at once, before the general
            // transformer test below, which would otherwise return false for it.
            if (theUpstreamConnection.UpstreamConnectedComponent is CalculationLVPowerTransformer)
            {
                return true;
            }
            // Transformers, feeders, generators and sources end the search: no LV transformer can
            // lie between this component and an upstream protection past these.
            if ((theUpstreamConnection.UpstreamConnectedComponent is CalculationPowerTransformer)
                || (theUpstreamConnection.UpstreamConnectedComponent is CalculationLVNetworkFeeder)
                || (theUpstreamConnection.UpstreamConnectedComponent is CalculationSynchronousGenerator)
                || (theUpstreamConnection.UpstreamConnectedComponent is CalculationSource)
                )
            {
                return false;
            }

            CalculationComponent upStreamComponent = theUpstreamConnection.UpstreamConnectedComponent;

            // A protection directly upstream means nothing lies between it and this component.
            if (upStreamComponent is CalculationProtection)
            {
                return false;
            }
            // Otherwise the flag already computed on the upstream component for this operating
            // mode is carried down. This relies on upstream components being processed first, and
            // the key must exist in the dictionary.
            return upStreamComponent.ExploitationComponentCalculationDictionary[exploitationModeId].HasAnLvTransformerBetweenUpstreamProtectionAndMe;
        } 
        #endregion LV transformer before upstream protection

        #region SRT

        private CumulativeSrMotorDemand ReadSrt(Guid exploitationModeId, CalculationComponent myCalculationComponent)
        {
            double sumSrApplicable = 0;
            double Uk = double.NaN;

            List<NetSynchronousGenerator> netSynchronousGenerators = null;

            // The generator list is filled by the call but not read in this method; only
            // transformers flagged for power demand in this operating mode add to the total.
            List<NetPowerTransformer> transformers = GetMvLvTransformersFromCalculationComponent(myCalculationComponent, out netSynchronousGenerators);

            foreach (NetPowerTransformer transformer in transformers)
            {
                if ((transformer != null)
                    && transformer.ExploitationElectricalComponentDictionary[exploitationModeId].IsPowerDemand.Value)
                {
                    sumSrApplicable += transformer.ElectricalComponent.Sr.Value;

                    transformerUkrt = transformer.Transformer.Ukr.Value;

                    // Uk keeps the motor power demand of the first qualifying transformer only.
                    // For example, transformers of 630 and 1000 with demands 200 and 350 give a
                    // sum of 1630 and Uk 200. It stays NaN when no transformer qualifies.
                    if (double.IsNaN(Uk)
                        )
                    {
                        Uk = transformer.ExploitationElectricalComponentDictionary[exploitationModeId].ApparenteMotorPowerDemand.Value;
                        
                    }
                }

            }

            return new CumulativeSrMotorDemand(sumSrApplicable, Uk);
        }

        private List<NetPowerTransformer> GetMvLvTransformersFromCalculationComponent(CalculationComponent myCalculationComponent, out  List<NetSynchronousGenerator> netSynchronousGenerators)
        {
            Guid sourceId = Guid.Empty;
            List<Guid> listOfLinkedDeviceByDefault = new List<Guid>();

            List<Guid> listOfSourceGroupId = new List<Guid>();
            List<NetPowerTransformer> transformers = new List<NetPowerTransformer>();
            netSynchronousGenerators = new List<NetSynchronousGenerator>();
            // Only the first source whose downstream set holds this component's design id is taken
            // as the base group; its downstream ids become the overlap reference for every other
            // source.
            foreach (KeyValuePair<Guid, Dictionary<Guid, ElectricalNetworkComponent>> kvp in _listSourcesWithDownstream)
            {
                if (kvp.Value.Keys.Contains(myCalculationComponent.DesignElectricalNetworkComponent.Id))
                {
                    sourceId = kvp.Key;
                    listOfSourceGroupId.Add(sourceId);

                    listOfLinkedDeviceByDefault = _listSourcesWithDownstream[sourceId].Keys.ToList();
                    break;
                }
            }

            foreach (var idSource in _listSourcesWithDownstream.Keys)
            {
                if (idSource != sourceId)
                {
                    var downStreamDeviceForOtherSource = _listSourcesWithDownstream[idSource].Keys;

                    // A source joins the group when at least one of its downstream ids is also
                    // downstream of the first matching source; if the Except drops nothing, the
                    // counts are equal and the source stays out. With no matching source the
                    // shared list is empty, so no other source is added.
                    if ((downStreamDeviceForOtherSource.Except(listOfLinkedDeviceByDefault)).Count() != downStreamDeviceForOtherSource.Count && !listOfSourceGroupId.Contains(idSource))
                    {
                        listOfSourceGroupId.Add(idSource);
                    }
                }
            }

            // Every component downstream of each grouped source is scanned, so a transformer or
            // generator reached from two grouped sources is added twice and its power counts twice
            // in the sums.
            foreach (var idSource in listOfSourceGroupId)
            {
                foreach (ElectricalNetworkComponent motorOfGroupSource in _listSourcesWithDownstream[idSource].Values)
                {
                    if (motorOfGroupSource is NetPowerTransformer)
                    {
                        transformers.Add(motorOfGroupSource as NetPowerTransformer);
                    }
                    if (motorOfGroupSource is NetSynchronousGenerator)
                    {
                        netSynchronousGenerators.Add(motorOfGroupSource as NetSynchronousGenerator);
                    }
                }
            }
            return transformers;
        }

        private void ReadSrt(ElectricalNetwork electricalNetwork, Guid exploitationModeId, ref double TotalSrt, ref double MotorsPower)
        {
            double[] tabSRt;
            // Results are cached per operating mode, so later calls for the same mode return the
            // first computed pair even if the network changed since. Slot 0 holds the summed Sr
            // and slot 1 the motor demand.
            if (!calculatedSrt.TryGetValue(exploitationModeId, out tabSRt))
            {
                double sumSrApplicable = 0;
                double Uk = double.NaN;
                // Unlike the overload taking a component, this sums every demand-flagged
                // transformer in the whole network, with no grouping by source.
                List<NetPowerTransformer> transformers = (from sum in electricalNetwork.ElectricalComponents.Values where (sum is NetPowerTransformer) && (sum as NetPowerTransformer).ExploitationElectricalComponentDictionary[exploitationModeId].IsPowerDemand.Value select sum as NetPowerTransformer).ToList();

                foreach (NetPowerTransformer transformer in transformers)
                {
                    if ((transformer != null)
                        && transformer.ExploitationElectricalComponentDictionary[exploitationModeId].IsPowerDemand.Value)
                    {
                        sumSrApplicable += transformer.ElectricalComponent.Sr.Value;
                        if (double.IsNaN(Uk)
                            )
                        {
                            Uk = transformer.ExploitationElectricalComponentDictionary[exploitationModeId].ApparenteMotorPowerDemand.Value;
                        }
                    }
                }

                tabSRt = new Double[] { sumSrApplicable, Uk };
                calculatedSrt.Add(exploitationModeId, tabSRt);
            }
            TotalSrt = tabSRt[0];
            MotorsPower = tabSRt[1];


        } 
        #endregion SRT

        #region ClearRCD
        /// <summary>
        /// Clear the RcdDiplay result in case of occurence of the upstream protection is no more applicable
        /// </summary>
        private static void ClearRcdDisplayResult(CalculationComponent myUpstreamComponent)
        {
            // Components without an RCD result are left unchanged. Results are marked not
            // applicable rather than reset, so their stored values remain.
            IHasRcdResult hasRcdProtection = myUpstreamComponent.DesignElectricalNetworkComponent as IHasRcdResult;

            if (hasRcdProtection != null)
            {
                hasRcdProtection.RcdDisplayedResult.SetAllPropertertiesIsApplicable(false);
            }
        } 
        #endregion

        #region ClearContactorDisplayResult
        /// <summary>
        /// Clear the ContactorDiplay result in case of occurence of the upstream protection is no more applicable
        /// </summary>
        private static void ClearContactorDisplayResult(CalculationComponent myUpstreamComponent)
        {
            // Components without a contactor result are left unchanged. Only the applicability
            // flags are cleared.
            IHasContactorResult upStreamContactor = myUpstreamComponent.DesignElectricalNetworkComponent as IHasContactorResult;

            if (upStreamContactor != null)
            {
                upStreamContactor.ContactorDisplayedResult.SetAllPropertertiesIsApplicable(false);
            }
        } 
        #endregion

    }


}
