using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

using ListCalculationProtection = System.Collections.Generic.List<JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ProtectionSolutionForFiliation>;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// CalculationCircuitBreaker class.
    /// The class to get the sizing output.
    /// </summary>
    public partial class CalculationCircuitBreaker : CalculationProtection
    {
        #region Public Methods

        /// <summary>
        /// Creates the sizing wishes.
        /// </summary>
        /// <param name="wiringSystem">The wiring system.</param>
        /// <param name="isMLVSIncomerProtection">if set to <c>true</c> [is MLVS incomer protection].</param>
        /// <param name="isMLVSFeederProtection">if set to <c>true</c> [is MLVS feeder protection].</param>
        /// <param name="isDSIncomerProtection">if set to <c>true</c> [is DS incomer protection].</param>
        /// <param name="isDSFeederProtection">if set to <c>true</c> [is DS feeder protection].</param>
        /// <param name="isBTSFeederProtection">if set to <c>true</c> [is BTS feeder protection].</param>
        /// <param name="upstreamUps">The upstream ups.</param>
        /// <param name="downstreamUps">The downstream ups.</param>
        /// <param name="busbar">The busbar.</param>
        /// <param name="btsSolution">The BTS solution.</param>
        /// <param name="listCalculationProtection">The list calculation protection.</param>
        /// <param name="testFiliation">if set to <c>true</c> [test filiation].</param>
        /// <param name="isDRRProtectedUpstream">if set to <c>true</c> [is DRR protected upstream].</param>
        /// <param name="isNeutralReducedIfPossible">if set to <c>true</c> [is neutral reduced if possible].</param>
        /// <param name="theMotorStarterSizingWishes">The motor starter sizing wishes.</param>
        /// <param name="theModularContactorSizingWishes">The modular contactor sizing wishes.</param>
        /// <param name="capacitorIbFactor">The capacitor ib factor.</param>
        /// <param name="isOptimizedSizingDisabled">if set to <c>true</c> [is optimized sizing disabled].</param>
        /// <param name="IsBTSDownstreamCoordinateWithCB">if set to <c>true</c> [is BTS downstream coordinate with CB].</param>
        /// <param name="BtsId">The BTS id.</param>
        /// <returns></returns>
        public bool CreateSizingWishes(IWiringSystem wiringSystem, bool isMLVSIncomerProtection, bool isMLVSFeederProtection, bool isDSIncomerProtection, bool isDSFeederProtection, bool isBTSFeederProtection, NetUps upstreamUps, NetUps downstreamUps, NetLVSwitchboard busbar, BtsSolution btsSolution, ListCalculationProtection listCalculationProtection, bool testFiliation, bool isDRRProtectedUpstream, bool isNeutralReducedIfPossible, MotorStarterSizingWishes theMotorStarterSizingWishes, ModularContactorSizingWishes theModularContactorSizingWishes, double capacitorIbFactor, bool isOptimizedSizingDisabled, bool IsBTSDownstreamCoordinateWithCB, int BtsId)
        {
            // Builds SizingWishes from the component, its topology and the upstream network.
            // Returns false when a transformer incomer has no transformer solution yet, or when no
            // upstream connexion carries short-circuit values. In the second case the wishes are
            // still fully built, so callers should check the result before using them.
            bool result;
            // Fixed at -1, so the division applied to the current upstream of a downstream UPS
            // never runs. Dividing only by values of 1 or more also keeps a zero denominator out.
            int coordinationFactorDenominator = -1;

            SizingWishes = new CircuitBreakerSizingWishes();

            SizingWishes.SwitchgearItem = (ElectricalEquipment.CircuitBreaker)DesignElectricalNetworkComponent.ElectricalComponent;
            SizingWishes.ApplicationType = GetIProtectApplicationBasedOnTopology(DesignElectricalNetworkComponent.OwnerFunctionalBlock, DesignElectricalNetworkComponent.ElectricalComponent);

            // A breaker on the LV side of a transformer is sized against that transformer. Without
            // a chosen transformer solution there is no DataBaseId to pass on, so sizing stops
            // here.
            if (SizingWishes.ApplicationType == IProtectApplication.CBTransfoLV)
            {
                if (((LVTransformerBlock)DesignElectricalNetworkComponent.OwnerFunctionalBlock).TransformerItem.CurrentSolution == null)
                {
                    return false;
                }
                SizingWishes.TheLVTransformerId = ((LVLVTransformerSolution)((LVTransformerBlock)DesignElectricalNetworkComponent.OwnerFunctionalBlock).TransformerItem.CurrentSolution).DataBaseId;
            }

            SizingWishes.MotorStarterWishes = theMotorStarterSizingWishes;
            SizingWishes.ModularContactorSizingWishes = theModularContactorSizingWishes;
            SizingWishes.SizingConductor = CalculationTools.WishesHelper.GetSizingConductor(DesignElectricalNetworkComponent);
            SizingWishes.ISizePhase = CalculationTools.WishesHelper.GetSizingPhaseCurrent(DesignElectricalNetworkComponent);
            // The neutral current is derived from the sizing conductor and the phase current. The
            // phase current must therefore be read first.
            SizingWishes.ISizeNeutral = CalculationTools.WishesHelper.GetSizingNeutralCurrent(SizingWishes.SizingConductor, DesignElectricalNetworkComponent, SizingWishes.ISizePhase);

            // Zero or negative factors leave the currents unchanged. For example, a factor of 1.5
            // on 100 A phase and 40 A neutral gives 150 A and 60 A.
            if (capacitorIbFactor > 0)
            {
                SizingWishes.ISizePhase = SizingWishes.ISizePhase * capacitorIbFactor;
                SizingWishes.ISizeNeutral = SizingWishes.ISizeNeutral * capacitorIbFactor;            
            }
            // Only switchgear that offers an overload-protection choice can drop thermal
            // protection.
            IWantOverloadProtectionChoiceAvaillable iw = SizingWishes.SwitchgearItem as IWantOverloadProtectionChoiceAvaillable;
            if (iw != null)
            {
                // Without thermal protection, the application type switches to the 100 % limit
                // variant. Both currents are scaled by the item's own factor, stacking on any
                // capacitor factor already applied.
                if (!iw.GlobalWantOverloadProtection.Value)
                {
                    SizingWishes.ApplicationType = IProtectApplication.LimiteDisjoncteurSansProtectionThermique100pct;
                    SizingWishes.ISizePhase = SizingWishes.ISizePhase * iw.OverloadFactorForNonThermalProtectionUsage;
                    SizingWishes.ISizeNeutral = SizingWishes.ISizeNeutral * iw.OverloadFactorForNonThermalProtectionUsage;
                }
            }
            // With no wiring system, the ratio falls back to three-phase three-wire, meaning no
            // neutral is considered.
            if (wiringSystem != null)
            {
                SizingWishes.NeutralPhaseRatio = wiringSystem.GetNeutralPhaseRatio(SizingWishes.SizingConductor, SizingWishes.ISizePhase, SizingWishes.ISizeNeutral);
            }
            else
            {
                SizingWishes.NeutralPhaseRatio = NeutralPhaseRatioEnum.System3P3Wire;
            }

            SizingWishes.IsBTSDownstreamCoordinateWithCB = IsBTSDownstreamCoordinateWithCB;
            // An id of 0 means no busway. In that case any previously stored value is left
            // untouched.
            if (BtsId != 0)
            {
                SizingWishes.BtsIdForCB = BtsId;
            }
            SizingWishes.IsBTSFeederProtection = isBTSFeederProtection;
            SizingWishes.IsDSFeederProtection = isDSFeederProtection;
            SizingWishes.IsDSIncomerProtection = isDSIncomerProtection;
            SizingWishes.IsMLVSFeederProtection = isMLVSFeederProtection;
            SizingWishes.IsMLVSIncomerProtection = isMLVSIncomerProtection;
            SizingWishes.IsMotorMechanismRequired = SizingWishes.SwitchgearItem.MotorMechanismRequired.Value;
            // 067 and 073 name an industrial breaker's standard IEC, which 071's list also offers as Industrial.
            SizingWishes.Usage = SizingWishes.SwitchgearItem.StandardTypeOfAsEnum == SwitchgearStandardTypeOf.Industrial ? SwitchgearStandardTypeOf.IEC : SizingWishes.SwitchgearItem.StandardTypeOfAsEnum;
            // Enum.Parse throws if the stored polarity text is not a PolarityEnumeration name. The
            // same applies to the earthing and withdrawability parses below.
            SizingWishes.Polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), SizingWishes.SwitchgearItem.Polarity.Value);
            PolarityForSizingCollection pollistForSizing = CalculationTools.WishesHelper.GetActiveConductorsPolesConfigurationsForSizing(DesignElectricalNetworkComponent, SizingWishes.NeutralPhaseRatio, DefaultSizingPolarity);
            SizingWishes.Sea = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), SizingWishes.SwitchgearItem.SystemEarthingArrangement.Value);
            // The candidate polarities are filtered after the currents are final. Residual-current
            // protection upstream, neutral reduction and the third-harmonic value are all taken
            // into account.
            pollistForSizing = CalculationTools.WishesHelper.VerifyConditionsForPolarityList(pollistForSizing, SizingWishes.SwitchgearItem.PolarityAsEnum, isDRRProtectedUpstream, SizingWishes.ISizePhase, SizingWishes.ISizeNeutral, isNeutralReducedIfPossible, SizingWishes.SwitchgearItem.Thdi3.Value);

            SizingWishes.PolarityList = pollistForSizing.MainListPolarities;
            SizingWishes.PolarityListAlternative = pollistForSizing.AlternativeListPolarities;

            // A known polarity keeps the rated voltage as it is. An unknown polarity has its
            // phase-to-phase rating converted to phase-to-neutral, truncated to int first.
            if (SizingWishes.SwitchgearItem.Polarity.Value.ToString() != PolarityEnumeration.Undefined.ToString())
            {
                SizingWishes.Voltage = DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value;
            }
            else
            {
                SizingWishes.Voltage = global::JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes.SizingWishes.ConvertPhasePhaseToPhaseNeutralVoltage((int)DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value);
            }
            SizingWishes.IsWithdrawable = (WithDrawability)Enum.Parse(typeof(WithDrawability), SizingWishes.SwitchgearItem.IsWithdrawable.Value);
            // A switchboard of a catalogue range (not Any) takes precedence over the busway. Find
            // returns null for an unknown range name, so DbId would then throw.
            if (busbar != null && busbar.Range.Value != NetLVSwitchBoardRange.Any.ToString())
            {
                // Attention de taper dans la base de données    
                SizingWishes.TheLVSwitchBoardRangeId = LVSwitchBoardSearch.Instance.Ranges.Find(x => x.Name == busbar.Range.Value).DbId;
                SizingWishes.TheLVSwitchBoardRangeName = busbar.Range.Value;
                SizingWishes.ProtectionSituation = ProtectionSituation.Internal;
            }
            else
            {
                // Without an internal switchboard, a busway solution makes the protection internal
                // to the busway. Otherwise the protection is external.
                if (btsSolution != null)
                {
                    SizingWishes.BtsSolutionRangeName = btsSolution.RangeDesignation;
                    SizingWishes.BtsRangeId = btsSolution.RangeId;
                    SizingWishes.ProtectionSituation = ProtectionSituation.BTSInternal;
                }
                else
                {
                    SizingWishes.ProtectionSituation = ProtectionSituation.External;
                }
            }

            // The UPS feeder link is set only when the upstream UPS already has a chosen solution.
            // Otherwise the id is reset to 0.
            if (upstreamUps != null && upstreamUps.CurrentSolution != null)
            {
                SizingWishes.IsUpsFeederProtection = true;
                SizingWishes.TheUpstreamUpsId = ((UpsSolution)upstreamUps.CurrentSolution).DataBaseId;
            }
            else
            {
                SizingWishes.IsUpsFeederProtection = false;
                SizingWishes.TheUpstreamUpsId = 0;
            }

            #region Downstream
            // The downstream UPS is counted only when it has a solution and demands coordination
            // with this breaker. The breaker is then sized on the UPS's upstream current.
            if (downstreamUps != null && downstreamUps.CurrentSolution != null && (NetUps.IsUpstreamProtectionCoordinationRequired(DesignElectricalNetworkComponent as NetCircuitBreaker)))
            {
                SizingWishes.IsUpsIncomerProtection = true;
                SizingWishes.TheDownstreamUpsId = ((UpsSolution)downstreamUps.CurrentSolution).DataBaseId;
                SizingWishes.ISizeUpstreamToUps = downstreamUps.ISizeUpstreamToUps(DesignElectricalNetworkComponent as NetCircuitBreaker);
                if (coordinationFactorDenominator>=1)
                {
                    SizingWishes.ISizeUpstreamToUps = SizingWishes.ISizeUpstreamToUps / coordinationFactorDenominator;
                }
            }
            else
            {
                SizingWishes.IsUpsIncomerProtection = false;
                SizingWishes.TheDownstreamUpsId = 0;
            }
            #endregion

            #region Filiation

            ElectricalEquipment.CircuitBreaker cb = SizingWishes.SwitchgearItem as ElectricalEquipment.CircuitBreaker;

            // The non-short-circuit & evaluates both operands. Cascading is used only when the
            // item asks for it and the caller allows testing. Only then is the upstream protection
            // list attached.
            if (cb.IsFiliationAsked.Value & testFiliation)
            {
                SizingWishes.IsFiliation = cb.IsFiliationAsked.Value;
                SizingWishes.UpstreamProtectionSolutionList = listCalculationProtection;
            }
            else
            {
                SizingWishes.IsFiliation = false;
            }
            #endregion

            // A breaker whose owner block is a busbar is treated as a header.
            SizingWishes.IsHeader = DesignElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.Busbar;
            SizingWishes.IsOptimizedSizingDisabled = isOptimizedSizingDisabled;

            #region In Amont Ik

            // The -1 starting values stay in place when no connexion has short-circuit data. They
            // are lower than any real current, so any real value wins Math.Max.
            double maxAmonthIKRates = -1;
            string amontIKMax = string.Empty;

            double maxAmonthIK1 = -1;
            double maxAmonthIK2 = -1;
            double maxAmonthIK3 = -1;
            double maxAmonthIf2 = -1;
            double maxAmonthIef = -1;

            // Only the first upstream connection's exploitation connexions are scanned. For each
            // quantity, the maximum over all operating cases is kept.
            foreach (ExploitationCalculationConnexion connexion in UpstreamConnectionDictionary.FirstValue.ExploitationCalculationConnexionDictionary.Values)
            {
                if (connexion.ShortCircuitSetValue != null)
                {
                    double Ikmax;
                    string amontIK = connexion.ShortCircuitSetValue.IkMax((SizingWishes.SwitchgearItem).PolarityAsEnum, out Ikmax);
                    // The label follows the case with the highest polarity-dependent Ikmax. Ties
                    // keep the first case found.
                    if (maxAmonthIKRates < Ikmax) { amontIKMax = amontIK; maxAmonthIKRates = Ikmax; }

                    maxAmonthIK1 = Math.Max(maxAmonthIK1, connexion.ShortCircuitSetValue.Ik1Max);
                    maxAmonthIK2 = Math.Max(maxAmonthIK2, connexion.ShortCircuitSetValue.Ik2Max);
                    maxAmonthIK3 = Math.Max(maxAmonthIK3, connexion.ShortCircuitSetValue.Ik3Max);
                    maxAmonthIf2 = Math.Max(maxAmonthIf2, connexion.ShortCircuitSetValue.If2Max);
                    maxAmonthIef = Math.Max(maxAmonthIef, connexion.ShortCircuitSetValue.IefMax);
                }
            }

            // If2 staying at -1 means no connexion had short-circuit values. The wishes then keep
            // their earlier short-circuit fields and the method reports failure.
            if (maxAmonthIf2 < 0)
            {
                result = false;
            }
            else
            {
                SizingWishes.Ikmax = maxAmonthIKRates;
                SizingWishes.IkmaxLabel = amontIKMax;
                SizingWishes.Ik1max = maxAmonthIK1;
                SizingWishes.Ik2max = maxAmonthIK2;
                SizingWishes.Ik3max = maxAmonthIK3;
                SizingWishes.If2max = maxAmonthIf2;
                SizingWishes.iefmax = maxAmonthIef;
                result = true;
            }

            #endregion

            #region RCD protection

            // RCD fields are set only when the item has an RCD. Otherwise they keep their
            // defaults.
            if (SizingWishes.SwitchgearItem.HasRcd.Value)
            {
                SizingWishes.IsDDRAssociation = true;
                SizingWishes.DDRImplementation = SizingWishes.SwitchgearItem.DesiredRcdImplementation;
                SizingWishes.DDRClassType = SizingWishes.SwitchgearItem.DesiredRcdClass;
            }
            #endregion

            // For a surge arrester block, the protections associated with an upstream arrester's
            // chosen solution are passed on. If several arresters qualify, the last one wins.
            if (DesignElectricalNetworkComponent.OwnerFunctionalBlock is SurgeArresterBlock)
            {
                foreach (CalculationConnexion connection in UpstreamConnectionDictionary.Values)
                {
                    if (connection.UpstreamConnectedComponent is CalculationSurgeArrester)
                    {
                        SurgeArresterSolution tmpSurgeArresterSolution = (connection.UpstreamConnectedComponent.ComponentSizingResult.CurrentSolution as SurgeArresterSolution);
                        if (tmpSurgeArresterSolution != null)
                        {
                            SizingWishes.DownstreamSurgeArresterSolution = tmpSurgeArresterSolution.AssociatedProtections;
                        }
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
