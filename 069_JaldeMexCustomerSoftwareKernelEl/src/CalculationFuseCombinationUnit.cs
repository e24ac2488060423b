#region [Using directives]
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation.CalculationTools;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public class CalculationFuseCombinationUnit : CalculationProtection
    {
        #region Constructor      

        public CalculationFuseCombinationUnit(NetFuseCombinationUnit myElectricalComponent,
                                              Collection<Guid> exploitationModeCollection,
                                              Dictionary<Guid, String> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames) { }

        #endregion

        #region Sizing wish used only by fuse and low voltage switchboard
        public FuseCombinationUnitSizingWishes SizingWishes
        {
            get { return base.SizingWishes as FuseCombinationUnitSizingWishes; }
            set { base.SizingWishes = value; }
        }
        #endregion
        #region SizingController       
        public FuseCombinationUnitSizingController SizingController
        {
            get { return base.SizingController as FuseCombinationUnitSizingController; }
            protected set
            {
                base.SizingController = value;
            }
        }
        #endregion

        #region Methodes
        protected override void FindSolutionList()
        {
            // Simulated sizing leaves the controller and the cached-solution flag untouched.
            if(SolutionRequired && !IsSimulatedSizing)
            {
                //Act as CircuitBreaker Sizer to compute fuse wishes and then use it to get the list of fuse combination units.
                FuseCombinationUnitSizingController theFuseCombinationUnitSizingController = ElectricalEquipmentSizingFactory.Instance.CreateFuseCombinationUnitSizingController();
                theFuseCombinationUnitSizingController.FunctionalBlockName = DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value;
                theFuseCombinationUnitSizingController.ComponentName = DesignElectricalNetworkComponent.Name.Value;
                theFuseCombinationUnitSizingController.SizingTracking = SizingTracking;
                SizingController = theFuseCombinationUnitSizingController;

                // The return value of Size marks whether the displayed result came from the cache.
                DesignElectricalNetworkComponent.DisplayedResult.IsCachedSolution.Value = theFuseCombinationUnitSizingController.Size(SizingWishes,
                   DesignElectricalNetworkComponent.Id, DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value,
                   DesignElectricalNetworkComponent.Name.Value, IsFixedSizing);

                // For a user-fixed choice, the fuse carrier Icm from the sizer is copied onto the
                // fixed solution so the user's fuse can be validated. When the sizer gives no
                // solution, Icm is set to 0. This casts the current solution directly, so it must
                // be a FuseCombinationUnitSolution.
                if(IsFixedSizing)
                {
                    if(null != SizingController.ComponentSizingResult && null != SizingController.ComponentSizingResult.CurrentSolution)
                        // to force fuse carrier in order to validate fuse choosen by the user
                        ((FuseCombinationUnitSolution)(DesignElectricalNetworkComponent.SizingResult.CurrentSolution)).FuseCarrierIcm = SizingController.ComponentSizingResult.CurrentSolution.FuseCarrierIcm;
                    else
                        ((FuseCombinationUnitSolution)(DesignElectricalNetworkComponent.SizingResult.CurrentSolution)).FuseCarrierIcm = 0;
                }
            }
        }


        /// <summary>
        /// Update the fourth triplet with calculated sc value only if set = none.
        /// </summary>
        /// <param name="shortCircuitConnexions"></param>
        /// <returns></returns>
        public ShortCircuitImLimit UpdateDefaultCurveNonThermalSetting(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions,
                                                                       bool isShortCircuitForFusingTime)
        {
            // Stays a default limit when no solution is required, or when sizing is not fixed and
            // the result is missing or its curve is locked.
            var returnShortCircuitImLimit = new ShortCircuitImLimit();

            if(SolutionRequired)
            {
                FuseCombinationUnitSizingResult theFuseCombinationUnitSizingResult = ComponentSizingResult as FuseCombinationUnitSizingResult;

                // Fixed sizing recalculates whenever a fuse combination result exists, even if its
                // curve is locked. Free sizing also needs a controller and an unlocked curve.
                if(IsFixedSizing)
                {
                    if(null != theFuseCombinationUnitSizingResult)
                    {
                        returnShortCircuitImLimit = CalculateShortCircuitUsingDefaultCurveNonThermalSetting(shortCircuitConnexions, isShortCircuitForFusingTime);

                    }
                }
                else if(null != SizingController && null != theFuseCombinationUnitSizingResult && !theFuseCombinationUnitSizingResult.CurveLocked)
                {

                    returnShortCircuitImLimit = CalculateShortCircuitUsingDefaultCurveNonThermalSetting(shortCircuitConnexions, isShortCircuitForFusingTime);


                }
            }

            return returnShortCircuitImLimit;
        }



        /// <summary>
        /// Takes the minimum short-circuit values over all the given connexions and modes, then
        /// applies the normative Im rule for this component's earthing arrangement and polarity.
        /// </summary>
        private ShortCircuitImLimit CalculateShortCircuitUsingDefaultCurveNonThermalSetting(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions,
                                                                bool isShortCircuitForFusingTime)
        {
            double theIf = IfMin(shortCircuitConnexions);
            double theIk1 = Ik1Min(shortCircuitConnexions);
            double theIk2 = Ik2Min(shortCircuitConnexions);
            double theIf2 = If2Min(shortCircuitConnexions);


            return GetScImSettingLimit(DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value, DesignElectricalNetworkComponent.ElectricalComponent.PolarityAsEnum, theIf2, theIf, theIk1, theIk2, isShortCircuitForFusingTime);
        }

        /// <summary>
        /// Builds the short-circuit limit for the Im setting. IT earthing compares against If2Min
        /// and every other arrangement against If. Phase-phase and phase-neutral (OnePhaseNeutral) polarities take
        /// Ik1Min, and every other polarity takes Ik2Min.
        /// </summary>
        static public ShortCircuitImLimit GetScImSettingLimit(String protectionSEA, PolarityEnumeration polarity, double scIf2Min, double scIf, double scIk1Min, double scIk2Min, bool isShortCircuitForFusingTime)
        {
            var returnShortCircuitImLimit = new ShortCircuitImLimit();

            string sFrShortCircuitUsedVariable;
            if(protectionSEA == SystemEarthingArrangementEnumeration.IT.ToString())
            {
                returnShortCircuitImLimit.ShortCircuitIfToUseForSEA = scIf2Min;
                sFrShortCircuitUsedVariable = ElectricalNetworkCalculationDictionaryAccessor.Instance.GetString("ShortCircuitUsedForNormativeRuleRegardingImSetting.If2Min");
            }
            else
            {
                returnShortCircuitImLimit.ShortCircuitIfToUseForSEA = scIf;
                sFrShortCircuitUsedVariable = ElectricalNetworkCalculationDictionaryAccessor.Instance.GetString("ShortCircuitUsedForNormativeRuleRegardingImSetting.If");
            }

            if(polarity == PolarityEnumeration.PhasePhase || polarity == PolarityEnumeration.PhaseNeutral || polarity == PolarityEnumeration.OnePhaseNeutral)
            {
                returnShortCircuitImLimit.ShortCircuitImSettingLimit = scIk1Min;
                returnShortCircuitImLimit.ShortCircuitUsedForNormativeRuleRegardingImSetting =
                ElectricalNetworkCalculationDictionaryAccessor.Instance.GetString("ShortCircuitUsedForNormativeRuleRegardingImSetting.Ik1Min");
            }
            else
            {
                returnShortCircuitImLimit.ShortCircuitImSettingLimit = scIk2Min;
                returnShortCircuitImLimit.ShortCircuitUsedForNormativeRuleRegardingImSetting =
                ElectricalNetworkCalculationDictionaryAccessor.Instance.GetString("ShortCircuitUsedForNormativeRuleRegardingImSetting.Ik2Min");
            }

            // For fusing-time checks, the limit stays the polarity-based Ik value. Otherwise,
            // under TN or IT earthing, the smaller of the fault current and the Ik value is kept.
            if(!isShortCircuitForFusingTime)
            {
                // This uses a prefix match, so any arrangement name starting with "TN" or "IT" is
                // included. The exact IT test above uses equality instead.
                if(protectionSEA.StartsWith(SystemEarthingArrangementEnumeration.TN.ToString(),
                                          StringComparison.CurrentCulture)
                   || protectionSEA.StartsWith(SystemEarthingArrangementEnumeration.IT.ToString(),
                                          StringComparison.CurrentCulture))
                {
                    // Keeps the lower current as the limit. For example, If = 800 A and Ik1Min =
                    // 1200 A give a limit of 800 A, labelled with the If text.
                    if(returnShortCircuitImLimit.ShortCircuitIfToUseForSEA < returnShortCircuitImLimit.ShortCircuitImSettingLimit)
                    {
                        returnShortCircuitImLimit.ShortCircuitImSettingLimit = returnShortCircuitImLimit.ShortCircuitIfToUseForSEA;
                        returnShortCircuitImLimit.ShortCircuitUsedForNormativeRuleRegardingImSetting = sFrShortCircuitUsedVariable;
                    }
                }
            }



            return returnShortCircuitImLimit;
        }
        /// <summary>
        /// Returns the smallest Ik1Min over every exploitation mode of every connexion. Connexions
        /// without a short-circuit set are skipped. A null or empty input returns double.MaxValue,
        /// which callers see as "no limit found".
        /// </summary>
        static private double Ik1Min(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions)
        {
            var scIk1Min = double.MaxValue;

            if(null != shortCircuitConnexions)
            {
                foreach(var item in shortCircuitConnexions.Values)
                {
                    foreach(var exploitationCalculationConnexion in item.ExploitationCalculationConnexionDictionary.Values)
                    {
                        if(null != exploitationCalculationConnexion.ShortCircuitSetValue && scIk1Min > exploitationCalculationConnexion.ShortCircuitSetValue.Ik1Min)
                        {
                            scIk1Min = exploitationCalculationConnexion.ShortCircuitSetValue.Ik1Min;
                        }
                    }
                }
            }

            return scIk1Min;
        }

        /// <summary>
        /// Has the same rules as Ik1Min but reads Ik2Min. It returns double.MaxValue when no value
        /// is present.
        /// </summary>
        static private double Ik2Min(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions)
        {
            var scIk2Min = double.MaxValue;

            if(null != shortCircuitConnexions)
            {
                foreach(var item in shortCircuitConnexions.Values)
                {
                    foreach(var exploitationCalculationConnexion in item.ExploitationCalculationConnexionDictionary.Values)
                    {
                        if(null != exploitationCalculationConnexion.ShortCircuitSetValue && scIk2Min > exploitationCalculationConnexion.ShortCircuitSetValue.Ik2Min)
                        {
                            scIk2Min = exploitationCalculationConnexion.ShortCircuitSetValue.Ik2Min;
                        }
                    }
                }
            }

            return scIk2Min;
        }

        /// <summary>
        /// Has the same rules as Ik1Min but reads If. It returns double.MaxValue when no value is
        /// present.
        /// </summary>
        static private double IfMin(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions)
        {
            var scIfMin = double.MaxValue;

            if(null != shortCircuitConnexions)
            {
                foreach(var item in shortCircuitConnexions.Values)
                {
                    foreach(var exploitationCalculationConnexion in item.ExploitationCalculationConnexionDictionary.Values)
                    {
                        if(null != exploitationCalculationConnexion.ShortCircuitSetValue && scIfMin > exploitationCalculationConnexion.ShortCircuitSetValue.If)
                        {
                            scIfMin = exploitationCalculationConnexion.ShortCircuitSetValue.If;
                        }
                    }
                }
            }

            return scIfMin;
        }

        /// <summary>
        /// Has the same rules as Ik1Min but reads If2Min. It returns double.MaxValue when no value
        /// is present.
        /// </summary>
        static private double If2Min(IIdentifiableDictionary<CalculationConnexion> shortCircuitConnexions)
        {
            var scIf2Min = double.MaxValue;

            if(null != shortCircuitConnexions)
            {
                foreach(var item in shortCircuitConnexions.Values)
                {
                    foreach(var exploitationCalculationConnexion in item.ExploitationCalculationConnexionDictionary.Values)
                    {
                        if(null != exploitationCalculationConnexion.ShortCircuitSetValue && scIf2Min > exploitationCalculationConnexion.ShortCircuitSetValue.If2Min)
                        {
                            scIf2Min = exploitationCalculationConnexion.ShortCircuitSetValue.If2Min;
                        }
                    }
                }
            }

            return scIf2Min;
        }

        /// <summary>
        /// Picks the protection application from the owning block. Surge arrester blocks return at
        /// once. Source blocks give generator protection, or branch protection for an MV-source LV
        /// feeder, or source protection for other LV feeders. An LV transformer block gives
        /// transformer protection only when this component is the block's switchgear. Motor blocks
        /// give motor protection. Every other case falls back to branch feeder protection.
        /// </summary>
        public static IProtectApplication GetIProtectApplicationBasedOnTopology(FunctionalBlock theFunctionalBlock, ElectricalComponent theElectricalComponentToSize)
        {
            IProtectApplication returnValue = IProtectApplication.BranchFeederProtection;


            if(theFunctionalBlock is SurgeArresterBlock)
                return IProtectApplication.SurgeArresterProtection;

            SourceBlock theSourceBlock = theFunctionalBlock as SourceBlock;
            if(null != theSourceBlock)
            {
                if(theSourceBlock.SourceItem is NetSynchronousGenerator)
                    returnValue = IProtectApplication.GeneratorProtection;
                else
                {
                    // A source that is neither a generator nor an LV feeder keeps the branch
                    // feeder default.
                    ElectricalEquipment.LVNetworkFeeder theLvNetworkFeeder = theSourceBlock.SourceItem.ElectricalComponent as ElectricalEquipment.LVNetworkFeeder;

                    if(null != theLvNetworkFeeder)
                        returnValue = theLvNetworkFeeder.TypeOf.Value == LvFeederTypeofSourceEnumeration.MV_Source.ToString() ? IProtectApplication.BranchFeederProtection : IProtectApplication.SourceProtection;
                }
            }
            else if(theFunctionalBlock.isLVTransformerBlock())
            {
                // Another device in the same transformer block keeps the branch feeder default.
                if(((LVTransformerBlock)theFunctionalBlock).SwitchgearItem.ElectricalComponent.Id == theElectricalComponentToSize.Id)
                    returnValue = IProtectApplication.ProtectionOfLVTransformer;
            }
            else if(theFunctionalBlock.IsMotorBlock())
                returnValue = IProtectApplication.ProtectionOfMotor;


            return returnValue;
        }
        /// <summary>
        /// Create <see cref="ProtectionSizingWishes"/>. 
        /// </summary>
        /// <param name="wiringSystem">Wiring system use to compute sizing new polarity list.</param>
        /// <param name="isMLVSIncomerProtection">Is current component MLVS incomer protection.</param>
        /// <param name="isMLVSFeederProtection">Is current component MLVS feeder protection.</param>
        /// <param name="isDSIncomerProtection">Is current component DS incomer protection.</param>
        /// <param name="isDSFeederProtection">Is current component DS feeder protection.</param>
        /// <param name="isBTSFeederProtection">Is current component BTS feeder protection.</param>
        /// <param name="busbar">busbar using only in Mlvs.</param>
        /// <param name="btsSolution">Bts solution using only in Bts.</param>
        /// <param name="listCalculationFuseCombinationUnit">list of protection for filiation</param>
        /// <param name="testFiliation">usefull to know if we have a feeder protection</param>
        /// <param name="isDRRProtectedUpstream">usefulle to compute sizing wishes polarity</param>
        /// <param name="isNeutralReducedIfPossible">Usefull to compute sizing wishes polarity</param>
        /// <param name="theMotorStarterSizingWishes">motor rating is mandatory</param>
        /// <returns>true : sizing should go on</returns>
        public bool CreateSizingWishes(IWiringSystem wiringSystem,
                                        bool isMLVSIncomerProtection,
                                        bool isMLVSFeederProtection,
                                        bool isDSIncomerProtection,
                                        bool isDSFeederProtection,
                                        bool isBTSFeederProtection,
                                        NetLVSwitchboard busbar,
                                        BtsSolution btsSolution,
                                        List<ProtectionSolutionForFiliation> listCalculationFuseCombinationUnit,
                                        bool testFiliation,
                                        bool isDRRProtectedUpstream,
                                        bool isNeutralReducedIfPossible,
                                        MotorStarterSizingWishes theMotorStarterSizingWishes)
        {
            //Creation of switchgearSizingWishes
            SizingWishes = new FuseCombinationUnitSizingWishes();

            // Becomes false when no maximum short-circuit value is found, so sizing should not go
            // on. The wishes are still filled in that case.
            bool retBool = true;

            ElectricalEquipment.FuseCombinationUnit theFuseCombinationUnit = (ElectricalEquipment.FuseCombinationUnit)DesignElectricalNetworkComponent.ElectricalComponent;

            // Enum.Parse throws when the stored text is not a member of the enum.
            SizingWishes.FuseTechnology = (FuseTechnologyTypeOf)Enum.Parse(typeof(FuseTechnologyTypeOf), theFuseCombinationUnit.FuseTechnology.Value);
            SizingWishes.FuseType = (FuseTypeOf)Enum.Parse(typeof(FuseTypeOf), theFuseCombinationUnit.TypeOf.Value);

            SizingWishes.IsFuseSizedAlone = theFuseCombinationUnit.IsFuseSizedAlone.Value;

            //Common parameters for a protection
            SizingWishes.SwitchgearItem = theFuseCombinationUnit;
            SizingWishes.ApplicationType = GetIProtectApplicationBasedOnTopology(DesignElectricalNetworkComponent.OwnerFunctionalBlock, DesignElectricalNetworkComponent.ElectricalComponent);

            //BT/BT transformers
            if(SizingWishes.ApplicationType == IProtectApplication.ProtectionOfLVTransformer)
            {

                //[Hmis 804425] If no solution for the trafo, do not size the protection device
                if(((LVTransformerBlock)DesignElectricalNetworkComponent.OwnerFunctionalBlock).TransformerItem.CurrentSolution == null)
                {
                    // Without a transformer solution there is no database id to size against. In
                    // that case the wishes are left only partly filled.
                    return false;
                }

                SizingWishes.TheLVTransformerId = ((LVLVTransformerSolution)(((LVTransformerBlock)DesignElectricalNetworkComponent.OwnerFunctionalBlock).TransformerItem.CurrentSolution)).DataBaseId;
            }

            SizingWishes.MotorStarterWishes = theMotorStarterSizingWishes;



            //Sizing conductor
            SizingWishes.SizingConductor = WishesHelper.GetSizingConductor(DesignElectricalNetworkComponent);

            //Sizing current
            SizingWishes.ISizePhase = WishesHelper.GetSizingPhaseCurrent(DesignElectricalNetworkComponent);
            // The neutral current depends on the sizing conductor and the phase current, so both
            // are set first.
            SizingWishes.ISizeNeutral = WishesHelper.GetSizingNeutralCurrent(SizingWishes.SizingConductor, DesignElectricalNetworkComponent, SizingWishes.ISizePhase);


            IWantOverloadProtectionChoiceAvaillable theIWantOverloadProtectionChoiceAvaillable = theFuseCombinationUnit as IWantOverloadProtectionChoiceAvaillable;

            SizingWishes.WantOverloadProtection = true;

            // Without overload protection, both sizing currents are scaled by the device's factor.
            // This must happen before the neutral/phase ratio and the polarity checks, which read
            // these currents.
            if(theIWantOverloadProtectionChoiceAvaillable != null && !theIWantOverloadProtectionChoiceAvaillable.GlobalWantOverloadProtection.Value)
            {
                SizingWishes.WantOverloadProtection = false;
                SizingWishes.ISizePhase *= theIWantOverloadProtectionChoiceAvaillable.OverloadFactorForNonThermalProtectionUsage;
                SizingWishes.ISizeNeutral *= theIWantOverloadProtectionChoiceAvaillable.OverloadFactorForNonThermalProtectionUsage;
            }
            //Sizing neutral phase ratio 
            if(wiringSystem != null)
                SizingWishes.NeutralPhaseRatio = wiringSystem.GetNeutralPhaseRatio(SizingWishes.SizingConductor, SizingWishes.ISizePhase, SizingWishes.ISizeNeutral);
            else
                SizingWishes.NeutralPhaseRatio = NeutralPhaseRatioEnum.N100_PH100;

            SizingWishes.IsBTSFeederProtection = isBTSFeederProtection;
            SizingWishes.IsDSFeederProtection = isDSFeederProtection;
            SizingWishes.IsDSIncomerProtection = isDSIncomerProtection;
            SizingWishes.IsMLVSFeederProtection = isMLVSFeederProtection;
            SizingWishes.IsMLVSIncomerProtection = isMLVSIncomerProtection;

            SizingWishes.IsMotorMechanismRequired = theFuseCombinationUnit.MotorMechanismRequired.Value;

            SizingWishes.Usage = theFuseCombinationUnit.StandardTypeOfAsEnum;

            SizingWishes.Polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), theFuseCombinationUnit.Polarity.Value);

            // The polarity list depends on the neutral/phase ratio computed above. It is then
            // filtered by the upstream residual-current protection, the currents, the
            // reduced-neutral option and Thdi3.
            PolarityForSizingCollection theConstrainedPolarities = WishesHelper.GetActiveConductorsPolesConfigurationsForSizing(DesignElectricalNetworkComponent, SizingWishes.NeutralPhaseRatio, DefaultSizingPolarity);

            SizingWishes.Sea = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), theFuseCombinationUnit.SystemEarthingArrangement.Value);


            theConstrainedPolarities = WishesHelper.VerifyConditionsForPolarityList(theConstrainedPolarities, theFuseCombinationUnit.PolarityAsEnum, isDRRProtectedUpstream, SizingWishes.ISizePhase, SizingWishes.ISizeNeutral, isNeutralReducedIfPossible, theFuseCombinationUnit.Thdi3.Value);
            SizingWishes.PolarityList = theConstrainedPolarities.MainListPolarities;
            SizingWishes.PolarityListAlternative = theConstrainedPolarities.AlternativeListPolarities;


            // A phase-phase device is sized on the voltage converted to phase-neutral. Any other
            // polarity uses Vr directly.
            if(theFuseCombinationUnit.Polarity.Value.ToString() != PolarityEnumeration.PhasePhase.ToString())
            {
                SizingWishes.Voltage = DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value;
            }
            else
            {
                // Vr is truncated to int before the conversion.
                SizingWishes.Voltage = ElectricalSolution.SizingComponentWishes.SizingWishes.ConvertPhasePhaseToPhaseNeutralVoltage((int)DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value);
            }

            //Protection situation n°1 : LV Switchboard
            if(busbar != null && busbar.Range.Value != NetLVSwitchBoardRange.Any.ToString())
            {
                // Find returns null when no range matches the busbar range name, and this line
                // throws in that case.
                SizingWishes.TheLVSwitchBoardRangeId = LVSwitchBoardSearch.Instance.Ranges.Find(x => x.Name == busbar.Range.Value).DbId;
                SizingWishes.TheLVSwitchBoardRangeName = busbar.Range.Value;
                SizingWishes.ProtectionSituation = ProtectionSituation.PartiallyTested;
            }

            else if(btsSolution != null)
            {
                //Protection situation n°2 : BTS 
                SizingWishes.BtsSolutionRangeName = btsSolution.RangeDesignation;
                SizingWishes.BtsSolutionRating = btsSolution.Rating;
                SizingWishes.BtsRangeId = btsSolution.RangeId;
                SizingWishes.ProtectionSituation = ProtectionSituation.Fully_Tested;
            }

            else
            {
                //Protection situation n°3 : no assembly tested, sizing depends on the cable method
                SizingWishes.ProtectionSituation = ProtectionSituation.DeviceAlone;
            }

            //Filiation
            if(theFuseCombinationUnit.IsFiliationAsked.Value & testFiliation == true)
            {
                //Upstream CB present
                SizingWishes.IsFiliation = theFuseCombinationUnit.IsFiliationAsked.Value;
                SizingWishes.UpstreamProtectionSolutionList = listCalculationFuseCombinationUnit;
            }
            else
            {
                SizingWishes.IsFiliation = false;
            }

            //Short circuits
            double theIkmax = -1.0;
            double theIk1max = -1.0;
            double theIk2max = -1.0;
            double theIk3max = -1.0;
            double theIf2max = -1.0;

            foreach(ExploitationCalculationConnexion exploitationCalculationConnexion in UpstreamConnectionDictionary.FirstValue.ExploitationCalculationConnexionDictionary.Values)
            {
                if(exploitationCalculationConnexion.ShortCircuitSetValue != null)
                {
                    double databaseIkmax;
                    // IkMax depends on the polarity and is returned through the out parameter.
                    exploitationCalculationConnexion.ShortCircuitSetValue.IkMax(theFuseCombinationUnit.PolarityAsEnum, out databaseIkmax);

                    theIkmax = Math.Max(theIkmax, databaseIkmax);
                    theIk1max = Math.Max(theIk1max, exploitationCalculationConnexion.ShortCircuitSetValue.Ik1Max);
                    theIk2max = Math.Max(theIk2max, exploitationCalculationConnexion.ShortCircuitSetValue.Ik2Max);
                    theIk3max = Math.Max(theIk3max, exploitationCalculationConnexion.ShortCircuitSetValue.Ik3Max);
                    theIf2max = Math.Max(theIf2max, exploitationCalculationConnexion.ShortCircuitSetValue.If2Max);
                }
            }

            // A negative If2max means no mode carried a short-circuit set, so the maximum values
            // are left unset.
            if(theIf2max < 0)
            {
                retBool = false;
            }
            else
            {
                SizingWishes.Ikmax = theIkmax;
                SizingWishes.Ik1max = theIk1max;
                SizingWishes.Ik2max = theIk2max;
                SizingWishes.Ik3max = theIk3max;
                SizingWishes.If2max = theIf2max;
            }

            //Management of DDR for DDR Associations 
            if(theFuseCombinationUnit.HasRcd.Value)
            {
                SizingWishes.IsDDRAssociation = true;
                SizingWishes.DDRImplementation = theFuseCombinationUnit.DesiredRcdImplementation;
            }

            // A fixed solution overrides the technology, type and filters taken from the
            // component, so sizing checks the user's exact fuse. Carrier filters apply only when
            // the solution has a carrier.
            if(IsFixedSizing)
            {
                FuseCombinationUnitSolution theFuseCombinationUnitSolution = DesignElectricalNetworkComponent.CurrentSolution as FuseCombinationUnitSolution;
                if(null != theFuseCombinationUnitSolution)
                {
                    SizingWishes.FuseTechnology = theFuseCombinationUnitSolution.FuseTechnology;
                    SizingWishes.FuseType = theFuseCombinationUnitSolution.FuseType;
                    SizingWishes.FuseSizeFilter = theFuseCombinationUnitSolution.FuseSize;
                    SizingWishes.PhaseFuseRatingFilter = theFuseCombinationUnitSolution.PhaseRating;
                    // A solution with no carrier means the fuse is sized alone.
                    SizingWishes.IsFuseSizedAlone = !theFuseCombinationUnitSolution.HasFuseCarrier;
                    SizingWishes.NeutralFuseRatingFilter = theFuseCombinationUnitSolution.NeutralRating;
                    if(theFuseCombinationUnitSolution.HasFuseCarrier)
                    {
                        SizingWishes.FuseCarrierDesignationFilter = theFuseCombinationUnitSolution.FuseCarrierDesignation;
                        SizingWishes.FuseCarrierPolarityFilter = theFuseCombinationUnitSolution.FuseCarrierPolarity;
                        SizingWishes.FuseCarrierRangeFilter = theFuseCombinationUnitSolution.FuseCarrierRange;
                    }
                }
            }
			
			// For a fuse that protects a surge arrester, its associated protections and SPD id are
			// taken from any upstream arrester solution. When several arrester connexions have
			// solutions, the last one wins.
			if(DesignElectricalNetworkComponent.OwnerFunctionalBlock is SurgeArresterBlock)
			{
				foreach(CalculationConnexion calculationConnexion in this.UpstreamConnectionDictionary.Values)
				{
					if(calculationConnexion.UpstreamConnectedComponent is CalculationSurgeArrester)
					{
						SurgeArresterSolution theSurgeArresterSolution = calculationConnexion.UpstreamConnectedComponent.ComponentSizingResult.CurrentSolution as SurgeArresterSolution;
						if(theSurgeArresterSolution != null)
						{
							SizingWishes.DownstreamSurgeArresterSolution = theSurgeArresterSolution.AssociatedProtections;
							SizingWishes.SpdIdForFuse = theSurgeArresterSolution.SpdId;
						}
					}
				}
			}
			
            return retBool;
        }

        public override bool CheckBeforeSizing()
        {
            LVTransformerBlock blk = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock as LVTransformerBlock;
            // The context is the block id. It is used below to avoid adding the same message
            // twice.
            IComparable[] messageContext = new IComparable[] { this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Id.ToString() };
            // Sizing cannot proceed without a transformer solution. In that case the base checks
            // are skipped.
            if(blk != null && blk.TransformerItem.CurrentSolution == null)
            {
                // No solution found for the transformer, impossible to find an associated CB
                // Message: CBE0035
                // "Functional Block <PBI_0_4_4_18>: No solution found for the transformer, impossible to find an associated CB!"
                SizingMessage theSizingMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id,
                                                                   Guid.Empty,
                                                                   "Sizing.FuseCombinationUnit.Error.PowerTransformer.NoSolutionFound",
                                                                   this.MessagesLocalizer,
                                                                   this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name);
                theSizingMessage.SetContext(messageContext);
                // The message is added only when the notifier does not already hold one with the
                // same identifier.
                if(!MessagesNotifier.Instance.Messages.Any(message => message.Identifier == theSizingMessage.Identifier))
                {
                    AddSizingMessage(theSizingMessage);
                }
                return false;
            }
            return base.CheckBeforeSizing();
        }

        /// <summary>
        /// Validates a user-fixed fuse. It forwards the sizer's messages, reports a missing result,
        /// and for motors checks the motor starter data. It returns false when the fixed choice
        /// cannot be kept.
        /// </summary>
        public override bool CheckFixedSolution()
        {
            bool hasMessage = false;
            bool hasCalculationResult = true;

            FuseCombinationUnitSolution theFuseCombinationUnitSolution = ComponentSizingResult.CurrentSolution as FuseCombinationUnitSolution;
            ElectricalEquipment.FuseCombinationUnit theFuseCombinationUnit = (ElectricalEquipment.FuseCombinationUnit)DesignElectricalNetworkComponent.ElectricalComponent;


            if(null != theFuseCombinationUnitSolution && null != theFuseCombinationUnit)
            {

                // This reads SizingController, so it assumes the controller was set by
                // FindSolutionList.
                if(SizingController.ComponentSizingResult.SizingMessageCollection.Count > 0)
                {
                    foreach(SizingMessage theSizingMessage in SizingController.ComponentSizingResult.SizingMessageCollection)
                    {
                        AddSizingMessage(theSizingMessage);
                        hasMessage = true;
                    }
                }

                if(SizingController.ComponentSizingResult.CurrentSolution == null)
                {
                    hasCalculationResult = false;
                }
                else
                {
                    // Copies the sizing currents onto the fixed solution so they can be shown with
                    // it.
                    theFuseCombinationUnitSolution.ISizePhase = SizingWishes.ISizePhase;
                    theFuseCombinationUnitSolution.ISizeNeutral = SizingWishes.ISizeNeutral;
                }
            }

            // A generic "not found" message is added only when the sizer gave no result and no
            // messages of its own.
            if(!hasCalculationResult && !hasMessage)
            {
                //Add message : No Circuit Breaker found 
                AddSizingMessage("CRTL.CheckFuseCombinationUnitSolution.Error.NoFuseCombinationUnitCheckErrorMessage", DesignElectricalNetworkComponent.Name);
            }

            // This is reached even when the component solution is null, and the message and result
            // calls below use that solution.
            if(hasCalculationResult && SizingWishes.ApplicationType == IProtectApplication.ProtectionOfMotor)
            {
                Dictionary<int, MotorStarterData> theMotorStarterDatas =
                    FuseCombinationUnitSizingController.ReadFuseForMotors(SizingWishes.MotorStarterWishes, DesignElectricalNetworkComponent.Id);

                // An empty motor data table after the rated voltage changed since the motor
                // starter wizard ran is reported as a voltage change, not as an invalid starter.
                if(SizingWishes.ApplicationType == IProtectApplication.ProtectionOfMotor
                    && SizingWishes.MotorStarterWishes != null
                    && theMotorStarterDatas.Count == 0
                    && SizingWishes.MotorStarterWishes.Vr > 0
                    && SizingWishes.MotorStarterWishes.Vr != SizingWishes.MotorStarterWishes.MotorStarterWizardLaunchVr)
                {
                    SizingMessage theSizingMessage = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                                     theFuseCombinationUnitSolution.Id,
                                                                     "CRTL.CheckCircuitBreakerSolution.Error.ErrorOnMotorStarterVoltageChanged",
                                                                     MessagesLocalizer,
                                                                      ElectricalPropertyBuilder.Build(SizingWishes.MotorStarterWishes.Vr, Power10Ratio.unit, MksaUnit.V)
                                                                      );

                    ComponentSizingResult.SizingMessageCollection.Add(theSizingMessage);
                    hasCalculationResult = false;
                }
                else
                {
                    MotorStarterSizingResultGroup =
                           FuseCombinationUnitSizingController.CreateMotorStarterResultForFuseCombinationUnit(theFuseCombinationUnitSolution,
                                                                                          theMotorStarterDatas,
                                                                                          SizingWishes.MotorStarterWishes);
                    // A null group means the fuse cannot form a valid motor starter with the data
                    // read above.
                    if(null == MotorStarterSizingResultGroup)
                    {
                        SizingMessage theSizingMessage = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                                     theFuseCombinationUnitSolution.Id,
                                                                     "CRTL.CheckCircuitBreakerSolution.Error.InvalidMotorStarterSolution",
                                                                     MessagesLocalizer,
                                                                     DesignElectricalNetworkComponent.Name);

                        ComponentSizingResult.SizingMessageCollection.Add(theSizingMessage);
                        hasCalculationResult = false;
                    }
                }
            }

            return hasCalculationResult;
        }

        /// <summary>
        /// Creates a copy for other exploitation modes, keeping the same network component and mode
        /// names.
        /// </summary>
        protected override CalculationComponent CreateNewCalculationComponent(Collection<Guid> theExploitationModeCollection)
        {
            return new CalculationFuseCombinationUnit((NetFuseCombinationUnit)DesignElectricalNetworkComponent,
                                                      theExploitationModeCollection, ExploitationModeNames);
        }
        #endregion
    }
}
