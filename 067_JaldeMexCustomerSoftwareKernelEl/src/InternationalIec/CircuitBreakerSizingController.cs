namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using System.Data;
    using Neutral = JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

    /// <summary>
    /// This class implements the algorithm to size a CircuitBreaker, and find a solution.
    /// It determines the circuit breaker rating and digital trip unit according to:
    /// - Voltage and frequency,
    /// - Functional block current,
    /// - Capacity or Icc.
    /// </summary>
    public partial class CircuitBreakerSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.CircuitBreakerSizingController
    {
        #region WarningKeys

        private const string WarningKeyCep = "Sizing.CircuitBreaker.Warning.CEP";
        private const string WarningKeyFiliation = "Sizing.CircuitBreaker.Warning.Filiation";
        private const string WarningKeyIcc = "Sizing.CircuitBreaker.Warning.SizingCurrent";
        private const string WarningKeyOnePoleCapacityTns2P2D = "Sizing.CircuitBreaker.Warning.OnePoleCapacityTns2P2D";
        private const string WarningKeyPoleNumbers = "Sizing.CircuitBreaker.Warning.PoleNumbers";
        private const string WarningKeySwitchboard = "Sizing.CircuitBreaker.Warning.SwitchBoard";
        private const string WarningKeyFiliationLvTransformerBetween = "Sizing.CircuitBreaker.Warning.FiliationWithUpstreamLvLvPowerTransformer";
        #endregion

        #region Fields

        private readonly List<CircuitBreakerSizingMessageKey> listWarningMessageKeys = new List<CircuitBreakerSizingMessageKey>();
        private List<CircuitBreakerSizingMessageKey> listErrorMessageKeys = new List<CircuitBreakerSizingMessageKey>();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CircuitBreakerSizingController"/> class.
        /// </summary>
        protected internal CircuitBreakerSizingController()
        {
            this.ComponentSizingResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.CircuitBreakerSizingResult();
        }

        #region Sizing

        /// <summary>
        /// Sizes the specified wishes.
        /// </summary>
        /// <param name="wishes">The wishes.</param>
        /// <param name="theSizedComponentId">The sized component id.</param>
        /// <param name="theSizedFunctionalBlockName">Name of the the sized functional block.</param>
        /// <param name="theSizedComponentName">Name of the the sized component.</param>
        /// <param name="isFixedSizing">if set to <c>true</c> [is fixed sizing].</param>
        /// <returns></returns>
        public override bool Size(SizingWishes wishes, Guid theSizedComponentId, string theSizedFunctionalBlockName, string theSizedComponentName, bool isFixedSizing)
        {
            this.SizedComponentId = theSizedComponentId;
            // CircuitBreakerSizingWishes has extra properties ISizeUpstreamToUps etc.
            // if ISizeUpstreamToUps has a value, then assign that to ISize. Assign ISizePhase back to original value after use of ISizeUpstreamToUps has been done!
            CircuitBreakerSizingWishes cbWishes = (CircuitBreakerSizingWishes)wishes;
            RangeCircuitBreakerTripUnitCoupleDictionary rangecbTripUnitCoupleDictionary = null;
            Neutral.RangeCircuitBreakerSurgeArresterCoupleDictionary rangeCircuitBreakerSurgeArresterCouple = null;
            // ISizePhase is saved here and put back after the breaker selection. This keeps the
            // UPS upstream current from leaking into the caller's wishes after this call.
            double isizePhaseOrig = cbWishes.ISizePhase;
            if (cbWishes.ISizeUpstreamToUps != null)
            {
                cbWishes.ISizePhase = (double)cbWishes.ISizeUpstreamToUps;
            }

            // Clears the solutions.
            this.ComponentSizingResult.SolutionList.Clear();
            this.ComponentSizingResult.CurrentSolution = null;

            // Clears the messages.
            this.ComponentSizingResult.SizingMessageCollection.Clear();

            // Retrieve eventual cached solution list, due to equal uinput, for MCCB with 
            // the given Ip for magnetic tripping.
            string solutionRetrieveKey = wishes.GenerateKeyAsStringForSolutionsCaching()
                + "SizedComponentId=" + this.SizedComponentId.ToString();
            bool isCacheUsed = false;
            List<Neutral.CircuitBreakerSolution> currentSolution = null;

            List<DataRow> arrSolution = (List<DataRow>)RuntimeDatabaseManager.SolutionCachingManager.RetrieveCachedObject(
                "CircuitBreakerSizingController",
                "Size",
                true,
                new string[] { solutionRetrieveKey });
            arrSolution = null;
            if (cbWishes.ApplicationType == IProtectApplication.Motor)
            {
                // The motor breaker and trip unit couples are read before selection. The same
                // dictionary is used again later when the motor starter result is built.
                rangecbTripUnitCoupleDictionary = ReadCbTripunitForMotors(cbWishes.MotorStarterWishes, this.SizedComponentId);
            }

            // The application type is compared as a combined flag: it matches only when its value
            // equals SurgeArrester and CircuitBreaker OR-ed together, not when just one of those
            // bits is set.
            if ((int)cbWishes.ApplicationType == ((int)PowerSwitchEnum.SurgeArrester | (int)PowerSwitchEnum.CircuitBreaker))
            {
                rangeCircuitBreakerSurgeArresterCouple = ReadCbTripUnitForSurgeArrestors(cbWishes);
            }

            // Test if a cached result exist for sizing, if not compute it.
            if (arrSolution == null || arrSolution.Count == 0)
            {
                // Selects the correct CB according to the wishes
                arrSolution = SelectCorrectCircuitBreakers(cbWishes, rangecbTripUnitCoupleDictionary, rangeCircuitBreakerSurgeArresterCouple);

                // Caching of the results
                RuntimeDatabaseManager.SolutionCachingManager.AddCachedObject("CircuitBreakerSizingController", "Size", arrSolution, new string[] { solutionRetrieveKey });
            }
            else
            {
                isCacheUsed = true;
            }

            // Reset ISizePhase back to original value so it isn't permanently affected for wishes being passed in here
            cbWishes.ISizePhase = isizePhaseOrig;

            // ISizePhase has already been restored at this point, so the conversion and the later
            // steps see the original phase current, not the UPS one.
            if (arrSolution != null)
            {
                currentSolution = this.ConvertCircuitBreakerDatarowToObjet(arrSolution, cbWishes);
                if (cbWishes.ApplicationType == IProtectApplication.Lighting)
                {
                    if (cbWishes.SwitchgearItem.NeedModularContactor.Value)
                    {
                        // The contactor check can only succeed if the list already holds at least
                        // one breaker, because the next step reads its first element.
                        currentSolution = this.CheckLightingModularContactor(cbWishes, currentSolution);
                    }
                }

                // Call of PowerComboSizingController to find if company exist for previously found optimum solution
                if (currentSolution != null && currentSolution.Count > 0 && this.PowerComboSizingController != null)
                {
                    // This runs after the lighting check, so the power combo sizing sees the list
                    // as the contactor step leaves it.
                    this.PowerComboSizingController.Size(cbWishes, theSizedComponentId, currentSolution);
                }
            }

            // If a solution corresponding to the input wishes is found.
            if (currentSolution != null && currentSolution.Count > 0)
            {
                // Add all the different circuit breakers solutions.
                this.ComponentSizingResult.SolutionList.AddRange(currentSolution.ToArray());

                // The first solution in the list becomes the current solution. Messages, the motor
                // starter check and the curve update apply to it only.
                ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution firstSolution = currentSolution.ElementAt<ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution>(0);
                this.ComponentSizingResult.CurrentSolution = firstSolution;

                // Sizing messages
                this.GenerateSizingMessageCollection(firstSolution, cbWishes);
                // Warnings are produced after the sizing messages, from the message key lists this
                // controller fills.
                this.GenerateSizingWarning();

                if (cbWishes.ApplicationType == IProtectApplication.Motor)
                {
                    CreateAndCheckMotorStarterResultForCircuitBreaker(cbWishes, rangecbTripUnitCoupleDictionary, firstSolution);
                }

                // Update the solution with tripping curve
                if (firstSolution != null)
                {
                    // NVO_137360 we will transmit the type of thermal relay (tripClass)
                    ElectricalSolution.Solutions.Neutral.ThermalRelaySolution motorThermalRelay = null; // Default value
                    if (this.SizingTracking != null)
                    {
                        this.SizingTracking.StartTracking("UpdateCurve");
                    }

                    if (this.MotorStarterSizingResultGroup != null
                        && this.MotorStarterSizingResultGroup.MotorStarterThermalRelaySizingResult != null)
                    {
                        motorThermalRelay = this.MotorStarterSizingResultGroup.MotorStarterThermalRelaySizingResult.CurrentSolution;
                    }

                    // Class10a is used unless motor starter wishes are present. In that case it is
                    // replaced by their trip class.
                    ThermalRelayStartClass thermalClassTripUnit = ThermalRelayStartClass.Class10a; // Defaut Value
                    if (cbWishes.MotorStarterWishes != null)
                    {
                        thermalClassTripUnit = cbWishes.MotorStarterWishes.TripClass;

                        // The trip class is updated on every solution in the list, but the curve
                        // below is updated only for the first one.
                        foreach (Neutral.CircuitBreakerSolution currentCircuitBreakerSolution in this.ComponentSizingResult.SolutionList)
                        {
                            CurveSolutionData curve = CurveSearch.GetCircuitBreakerCurve(
                            new CircuitBreakerCurveParameter()
                            {
                                BreakerId = currentCircuitBreakerSolution.BddBreakerId,
                                TripUnitId = currentCircuitBreakerSolution.BddTripUnitId,
                                TripUnitDesignation = currentCircuitBreakerSolution.IProtectDevice.Designation.Value,
                                TripUnitRating = currentCircuitBreakerSolution.IProtectDevice.TripUnitComponent.InPhase.Value,
                                ThermalClass = thermalClassTripUnit
                            });
                            // The breaker's trip class is overwritten only when the curve search
                            // returns one. Otherwise the existing value stays.
                            if (curve != null && curve.TripClass != null)
                            {
                                currentCircuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.TripClass.Value = curve.TripClass;
                            }
                        }
                    }

                    // The motor starter flag is true only when the application type value equals
                    // MotorStarter exactly. If no thermal relay result exists, motorThermalRelay
                    // stays null.
                    CurveController.UpdateSolutionCurve(firstSolution, (int)cbWishes.ApplicationType == (int)PowerSwitchEnum.MotorStarter, motorThermalRelay, thermalClassTripUnit);
                    if (this.SizingTracking != null)
                    {
                        this.SizingTracking.EndTracking("UpdateCurve");
                    }
                }
            }

            // The return value only tells whether cached solutions were used. The solutions
            // themselves are stored in ComponentSizingResult.
            return isCacheUsed;
        }

        /// <summary>Corrects the solution according to modular contactor LED wishes.
        /// </summary>
        /// <param name="cbWishes">The cb wishes.</param>
        /// <param name="arrSolution">The array solution.</param>
        private List<Neutral.CircuitBreakerSolution> CheckLightingModularContactor(CircuitBreakerSizingWishes cbWishes, List<Neutral.CircuitBreakerSolution> arrSolution)
        {
            if (cbWishes.ModularContactorSizingWishes.SelectedLamp.Value == "LEDModuleWithElectronicDriver")
            {
                ModularContactorSolutionDictionary dico = new ModularContactorSolutionDictionary();
                ModularContactorSolutionDictionary dicoModCon = ModularContactorRuntimeDatabase.ReadModularContactorForLEDSolutionDictionary();
                List<Neutral.Poles> solCache = getCompatiblePoles(cbWishes);
                // OrderBy is stable, so the second OrderBy decides the order: contactors are
                // sorted by MarketingOrder, and the rating order only breaks ties within the same
                // MarketingOrder.
                List<Neutral.ModularContactorSolution> contactsSol = dicoModCon.Values.Cast<Neutral.ModularContactorSolution>().Where(modConSol => solCache.Where(pole => pole.InterruptedPole.ToString() == modConSol.ModularContactorInterruptedPoles.ToString() && pole.DetectedPole.ToString() == modConSol.ModularContactorDetectedPoles.ToString()).Count() > 0 && modConSol.ModularContactorRating >= cbWishes.ModularContactorSizingWishes.Calibre.Value && modConSol.LAMPPower == cbWishes.ModularContactorSizingWishes.LampPower.Value && modConSol.MinLampCount <= cbWishes.ModularContactorSizingWishes.LampCount.Value && modConSol.MaxLampCount >= cbWishes.ModularContactorSizingWishes.LampCount.Value && arrSolution.Where(arrSol => arrSol.BddBreakerId.ToString() == modConSol.ModularContactorCompatibleBreakerId.ToString()).Count() > 0).OrderBy(x => x.ModularContactorRating).OrderBy(x => x.MarketingOrder).ToList();
                this.GetModularContactorCompatibleWithCircuitBreaker(ref arrSolution, ref contactsSol, cbWishes.ModularContactorSizingWishes);
            }
            else
            {
                ModularContactorSolutionDictionary dico = new ModularContactorSolutionDictionary();
                ModularContactorSolutionDictionary dicoModCon = ModularContactorRuntimeDatabase.ReadModularContactorForNonLEDSolutionDictionary();
                List<Neutral.Poles> solCache = getCompatiblePoles(cbWishes);
                // This is the same filter as the LED case without the lamp power and lamp count
                // conditions, because the non-LED table is only matched on poles, rating and
                // breaker.
                List<Neutral.ModularContactorSolution> contactsSol = dicoModCon.Values.Cast<Neutral.ModularContactorSolution>().Where(modConSol => solCache.Where(pole => pole.InterruptedPole.ToString() == modConSol.ModularContactorInterruptedPoles.ToString() && pole.DetectedPole.ToString() == modConSol.ModularContactorDetectedPoles.ToString()).Count() > 0 && modConSol.ModularContactorRating >= cbWishes.ModularContactorSizingWishes.Calibre.Value && arrSolution.Where(arrSol => arrSol.BddBreakerId.ToString() == modConSol.ModularContactorCompatibleBreakerId.ToString()).Count() > 0).OrderBy(x => x.ModularContactorRating).OrderBy(x => x.MarketingOrder).ToList();
                this.GetModularContactorCompatibleWithCircuitBreaker(ref arrSolution, ref contactsSol, cbWishes.ModularContactorSizingWishes);
            }

            return arrSolution;
        }

        /// <summary>
        /// Gets the modular contactor compatible with circuit breaker.
        /// </summary>
        /// <param name="arrSolution">The array solution.</param>
        /// <param name="contactorCompatibleWithCB">The contactor compatible with cb.</param>
        /// <param name="modularContactorSizingWishes">The modular contactor sizing wishes.</param>
        private void GetModularContactorCompatibleWithCircuitBreaker(ref List<Neutral.CircuitBreakerSolution> arrSolution, ref List<Neutral.ModularContactorSolution> contactorCompatibleWithCB, ModularContactorSizingWishes modularContactorSizingWishes)
        {
            List<Neutral.CircuitBreakerSolution> sol = arrSolution;
            // The first breaker solution's Poles string is compared with text built from the
            // contactor, such as "1P1d" for one interrupted and one detected pole. The two only
            // match when they have exactly that format.
            List<Neutral.ModularContactorSolution> contactorsMatchingPoles = contactorCompatibleWithCB.Cast<Neutral.ModularContactorSolution>().Where(modSol => sol[0].Poles == modSol.ModularContactorInterruptedPoles.ToString() + "P" + modSol.ModularContactorDetectedPoles.ToString() + "d").ToList();

            // If no contactor matches the first breaker's poles, the whole filtered list is kept
            // instead, so a contactor can still be offered.
            contactorCompatibleWithCB = contactorsMatchingPoles.Count() > 0 ? contactorsMatchingPoles : contactorCompatibleWithCB;

            if (contactorCompatibleWithCB != null && contactorCompatibleWithCB.Count > 0)
            {
                // The first entry is taken because it comes first in the MarketingOrder sorting.
                // The lamp power is set on the cloned instance, not on the entry from the read
                // dictionary.
                ElectricalSolution.Solutions.Neutral.ModularContactorSolution modCont = contactorCompatibleWithCB[0].Clone();
                modCont.LAMPPower = modularContactorSizingWishes.LampPower.Value;
                this.ModularContactorSizingResult = new ElectricalSolution.Solutions.ModularContactorSizingResult();
                this.ModularContactorSizingResult = new ModularContactorSizingResult();
                this.ModularContactorSizingResult.CurrentSolution = modCont;
            }
            else
            {
                // When no contactor passes the filters, the breaker solutions are left unchanged
                // and only an error message is added.
                this.AddMessage(this.SizedComponentId, "Sizing.ModularContactor.Error.NoCBForMoudlarContactor");
            }
        }
        #endregion
    }
}
