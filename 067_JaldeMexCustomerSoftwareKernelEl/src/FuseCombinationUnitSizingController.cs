namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Provides functionalities to... sizing a fuse combination unit
    /// </summary>
    public abstract class FuseCombinationUnitSizingController : SwitchgearSizingController
    {
        /// <summary>
        /// Hides the base result with the fuse combination unit type; the getter returns null when
        /// the stored result is of another type, because it uses "as".
        /// </summary>
        public new FuseCombinationUnitSizingResult ComponentSizingResult
        {
            get
            {
                return base.ComponentSizingResult as FuseCombinationUnitSizingResult;
            }
            set
            {
                base.ComponentSizingResult = value;
            }
        }

        /// <summary>
        /// Verify the input data.
        /// Throw an exception refering the error.
        /// </summary>
        protected static void VerifyInputData(ProtectionSizingWishes wishes)
        {
            // The NaN check has to come first, since NaN compares false with every number and
            // would slip past the "<= 0" test below.
            if (double.IsNaN(wishes.ISizePhase))
            {
                throw new System.ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
                    "Sizing.FuseCombinationUnit.Exception.UnavailableValue",
                    wishes.ISizePhase.ToString(System.Globalization.CultureInfo.CurrentCulture)));
            }
            if (wishes.ISizePhase <= 0)
            {
                throw new System.ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
                    "Sizing.FuseCombinationUnit.Exception.LowerValue",
                    wishes.ISizePhase.ToString(System.Globalization.CultureInfo.CurrentCulture)));
            }
            // A null polarity list is rejected here, but an empty list is let through.
            if (wishes.PolarityList == null)
            {
                throw new System.ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
                    "Sizing.FuseCombinationUnit.Exception.NullValue"));
            }
            if (double.IsNaN(wishes.Voltage))
            {
                throw new System.ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
                    "Sizing.FuseCombinationUnit.Exception.NullValue"));
            }
            if (wishes.Voltage <= 0)
            {
                throw new System.ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
                    "Sizing.FuseCombinationUnit.Exception.LowerValue",
                    wishes.Voltage.ToString(System.Globalization.CultureInfo.CurrentCulture)));
            }
            // Filiation needs at least one upstream protection solution; a null or empty list
            // throws before any sizing starts.
            if (wishes.IsFiliation)
            {
                if (wishes.UpstreamProtectionSolutionList == null ||
                    wishes.UpstreamProtectionSolutionList.Count == 0)
                {
                    throw new System.ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
                        "Sizing.FuseCombinationUnit.Exception.NoUpstreamProtectionForFiliation"));
                }
            }
        }

        /// <summary>
        /// Calculate absolute margin value in relation to protection short circuit breaking current value
        /// The raw value is 16kA (<=) and the max value is 100kA.
        /// </summary>
        /// <param name="idimSwitch">Short circuit breaking current of protection</param>
        protected static double CalculateAbsoluteMargingValue(double idimSwitch)
        {
            // The interpolation runs between 16 and 100 on the breaking current, with a margin
            // going from 100 down to 5.
            return CalculateInterpolatedMarginValue(idimSwitch, 16.0, 100.0, 100.0, 5.0);
        }

        /// <summary>
        /// Convert fuse combination unit data to fuse combination unit solution
        /// </summary>
        /// <param name="phaseFuseCombinationUnitData">The phase fuse combination unit data</param>
        /// <param name="neutralFuseCombinationUnitData">The neutral fuse combination unit data</param>
        /// <param name="fuseCarrierOfferMainData">The fuse carrier data</param>
        /// <param name="fuseCombinationUnitWishes">The fuse combination unit wishes object</param>
        /// <returns>The created fuse combination unit offer</returns>
        public static FuseCombinationUnitSolution ConvertFuseCombinationUnitDataToFuseCombinationUnitSolution(
            FuseOfferMainData phaseFuseCombinationUnitData,
            FuseOfferMainData neutralFuseCombinationUnitData,
            FuseCarrierOfferMainData fuseCarrierOfferMainData,
            ProtectionSizingWishes fuseCombinationUnitWishes,
            PolarityForSizing defaultPolarity)
        {
            // Every call creates a new solution from the shared factory, so returned offers never
            // share state.
            FuseCombinationUnitSolution fuseCombinationUnitOffer = ElectricalSolutionRessources.Instance.FuseCombinationUnitSolutionFactory.CreateFuseCombinationUnitSolution();

            fuseCombinationUnitOffer.PhaseFuseId = phaseFuseCombinationUnitData.FuseId;
            fuseCombinationUnitOffer.ISizePhase = fuseCombinationUnitWishes.ISizePhase;
            fuseCombinationUnitOffer.ISizeNeutral = fuseCombinationUnitWishes.ISizeNeutral;
            fuseCombinationUnitOffer.PhaseBreakingCapacity = phaseFuseCombinationUnitData.BreakingCapacity;
            fuseCombinationUnitOffer.FuseSize = phaseFuseCombinationUnitData.FuseSize;
            fuseCombinationUnitOffer.MarketingOrder = phaseFuseCombinationUnitData.MarketingOrder;
            fuseCombinationUnitOffer.FuseTechnology = phaseFuseCombinationUnitData.FuseTechnology;
            fuseCombinationUnitOffer.FuseType = phaseFuseCombinationUnitData.FuseType;
            fuseCombinationUnitOffer.PhaseRating = phaseFuseCombinationUnitData.Rating;

            // The requested polarity is the default fuse carrier polarity; when carrier data is
            // given further down, the carrier's own polarity overwrites it.
            fuseCombinationUnitOffer.FuseCarrierPolarity = (defaultPolarity == null) ? null : defaultPolarity.Pole;

            // Without neutral fuse data the neutral fields get sentinel values, with id -1 and
            // rating and breaking capacity 0.0. Callers look up the neutral id -1 as a dictionary
            // key, so it must not be a real fuse id.
            if (neutralFuseCombinationUnitData != null)
            {
                fuseCombinationUnitOffer.HasNeutralFuse = true;
                fuseCombinationUnitOffer.NeutralBreakingCapacity = neutralFuseCombinationUnitData.BreakingCapacity;
                fuseCombinationUnitOffer.NeutralRating = neutralFuseCombinationUnitData.Rating;
                fuseCombinationUnitOffer.NeutralFuseId = neutralFuseCombinationUnitData.FuseId;
            }
            else
            {
                fuseCombinationUnitOffer.HasNeutralFuse = false;
                fuseCombinationUnitOffer.NeutralRating = 0.0;
                fuseCombinationUnitOffer.NeutralBreakingCapacity = 0.0;
                fuseCombinationUnitOffer.NeutralFuseId = -1;
            }

            fuseCombinationUnitOffer.RatingMin = phaseFuseCombinationUnitData.RatingMin;
            fuseCombinationUnitOffer.RatingMax = phaseFuseCombinationUnitData.RatingMax;
            fuseCombinationUnitOffer.VoltageMin = phaseFuseCombinationUnitData.VoltageMin;
            fuseCombinationUnitOffer.VoltageMax = phaseFuseCombinationUnitData.VoltageMax;

            // All fuse carrier fields stay at their factory defaults when no carrier data is
            // given, and HasFuseCarrier then stays unset.
            if (fuseCarrierOfferMainData != null)
            {
                fuseCombinationUnitOffer.HasFuseCarrier = true;
                fuseCombinationUnitOffer.FuseCarrierDesignation = fuseCarrierOfferMainData.FuseCarrierDesignation;
                fuseCombinationUnitOffer.FuseCarrierPolarity = fuseCarrierOfferMainData.Polarity;
                fuseCombinationUnitOffer.FuseCarrierRange = fuseCarrierOfferMainData.FuseCarrierRange;
                fuseCombinationUnitOffer.FuseCarrierRangeDesignation = fuseCarrierOfferMainData.FuseCarrierRangeDesignation;
                fuseCombinationUnitOffer.FuseCarrierId = fuseCarrierOfferMainData.FuseCarrierId;
                fuseCombinationUnitOffer.FuseCapacity = FuseCombinationUnitSolution.ConvertCapacitiesToFuseCapacityTypeOf(fuseCarrierOfferMainData.IsInter, fuseCarrierOfferMainData.IsSect,
fuseCarrierOfferMainData.IsMobil);
                fuseCombinationUnitOffer.FuseCarrierIcm = fuseCarrierOfferMainData.IcmForVoltage;
                fuseCombinationUnitOffer.FuseCarrierIp = fuseCarrierOfferMainData.Ip;
                fuseCombinationUnitOffer.FuseCarrierMarketingOrder = fuseCarrierOfferMainData.MarketingOrder;
                // The carrier's maximum rating depends on the phase fuse's type, technology and
                // size, and on the requested voltage, not on the carrier alone.
                fuseCombinationUnitOffer.FuseCarrierRatingMax = fuseCarrierOfferMainData.FuseTypeTechnoSizeVoltageRatingDictionary.FindRatingMax(
                    phaseFuseCombinationUnitData.FuseType, phaseFuseCombinationUnitData.FuseTechnology, phaseFuseCombinationUnitData.FuseSize, fuseCombinationUnitWishes.Voltage);
            }

            // The cable behind sizes its neutral by the ratio of the fuses' polarity, as behind a breaker by its trip unit's.
            fuseCombinationUnitOffer.NeutralPhaseRatio = fuseCombinationUnitOffer.FuseCarrierPolarity == null ? NeutralPhaseRatioEnum.Equal : fuseCombinationUnitOffer.FuseCarrierPolarity.NeutralPhaseCsaRatio;
            return fuseCombinationUnitOffer;
        }

        /// <summary>
        /// Find into dictionary motors with fuse in fuse combination unit.
        /// </summary>
        public static Dictionary<int, MotorStarterData> ReadFuseForMotors(MotorStarterSizingWishes motorStarterWishes, System.Guid sizedComponentId)
        {
            Dictionary<int, MotorStarterData> motorStarterDictionary = null;
            // The cache key joins the wishes key with the sized component id, so two components
            // with the same wishes still get separate cache entries.
            string keyString = motorStarterWishes.GenerateKeyAsStringForSolutionsCaching() + "theSizedComponentId=" + sizedComponentId.ToString();

            // The cache category is "SwitchgearSizingController", not this class name; it must
            // match the category used in AddCachedObject below.
            motorStarterDictionary = (Dictionary<int, MotorStarterData>)RuntimeDatabaseManager.SolutionCachingManager.RetrieveCachedObject(
                "SwitchgearSizingController",
                "ReadFuseForMotors",
                true, keyString);

            // A cached null counts as a miss, so the database is read again until a non-null
            // dictionary is stored.
            if (motorStarterDictionary == null)
            {
                motorStarterDictionary = FuseCombinationUnitRuntimeDatabase.ReadFuseForMotors(motorStarterWishes);
                RuntimeDatabaseManager.SolutionCachingManager.AddCachedObject("SwitchgearSizingController",
                    "ReadFuseForMotors",
                    motorStarterDictionary, keyString);
            }

            return motorStarterDictionary;
        }

        /// <summary>
        /// Create corresponding motor starter result for fuse combination unit in input.
        /// </summary>
        public static MotorStarterSizingResultGroup CreateMotorStarterResultForFuseCombinationUnit(
            FuseCombinationUnitSolution currentSolution, Dictionary<int, MotorStarterData> motorStarterFuseDictionary,
            MotorStarterSizingWishes motorStarterWishes)
        {
            MotorStarterSizingResultGroup theMotorStarterResult = null;
            // Returns null when the solution or dictionary is null, or when neither fuse id is a
            // key.
            if (currentSolution != null &&
                motorStarterFuseDictionary != null
                && (motorStarterFuseDictionary.ContainsKey(currentSolution.PhaseFuseId)
                    || motorStarterFuseDictionary.ContainsKey(currentSolution.NeutralFuseId)))
            {
                MotorStarterData theMotorStarter;
                // The phase fuse takes priority; the neutral fuse id is only used when the phase
                // id has no motor starter.
                if (motorStarterFuseDictionary.ContainsKey(currentSolution.PhaseFuseId))
                {
                    theMotorStarter = motorStarterFuseDictionary[currentSolution.PhaseFuseId];
                }
                else
                {
                    theMotorStarter = motorStarterFuseDictionary[currentSolution.NeutralFuseId];
                }

                // The group is built from this single matched starter, sized at the solution's
                // phase current and the wished Ir.
                MotorStarterDataList motorStartersList = new MotorStarterDataList();
                motorStartersList.Add(theMotorStarter);
                theMotorStarterResult = MotorStarterGroupSizingController.CreateMotorStarterSizingResultGroup(motorStartersList,
                    currentSolution.ISizePhase, motorStarterWishes.Ir);
                // With the coordination material startup type the group is returned without sizing
                // its components.
                if (motorStarterWishes.StartupTypeOf != MotorBlockStartUpTypeOf.CoordinationMaterial)
                {
                    MotorStarterGroupSizingController.SizeMotorStarterComponents(theMotorStarterResult);
                }
            }
            return theMotorStarterResult;
        }

    }
}
