using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// Default implementation of a switch sizing controller, suitable for LV/international components
    /// </summary>
    [SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Not concerned" )]
    public class SwitchSizingController
        : ElectricalEquipmentSizing.SwitchSizingController
    {
        #region Constructors
        /// <summary>
        /// Protected constructor so only Factories can create instances of this class.
        /// </summary> 
        protected internal SwitchSizingController()
        {
            // The base class reads and clears ComponentSizingResult, so it must be created here
            // before Size runs; Size then clears it again at the start of every call.
            ComponentSizingResult = new SwitchSizingResult();
        }
        #endregion

        /// <summary>
        /// Returns true when the RCD repository lists at least one enclosure RCD solution for this
        /// switch and RCD technology; any technology not named in a case below, Automatic included,
        /// returns false.
        /// </summary>
        private bool IsTechnologyMatching(int switchId, int tripId, RcdImplementation technology, double protectionRating, int protectionInterruptedPoles)
        {
            Boolean isAvailable = false;
            switch (technology)
            {
                case RcdImplementation.SelfAlimentedElectronic:
                    List<RcdSolution> rcdSolutionList = RcdSolutionRepository.Instance.GetAllRCDWihtImplementation(RcdImplementation.SelfAlimentedElectronic, RcdLocation.ENCLOSURE, switchId, tripId, 0, protectionRating, protectionInterruptedPoles);
                    isAvailable = (rcdSolutionList != null && rcdSolutionList.Count > 0);
                    break;
                case RcdImplementation.FrequencyTolerant:
                    List<RcdSolution> rcdSolutionList4 = RcdSolutionRepository.Instance.GetAllRCDWihtImplementation(RcdImplementation.FrequencyTolerant, RcdLocation.ENCLOSURE, switchId, tripId, 0, protectionRating, protectionInterruptedPoles);
                    isAvailable = (rcdSolutionList4 != null && rcdSolutionList4.Count > 0);
                    break;
                case RcdImplementation.Residual:
                    List<RcdSolution> rcdSolutionList2 = RcdSolutionRepository.Instance.GetAllRCDWihtImplementation(RcdImplementation.Residual, RcdLocation.ENCLOSURE, switchId, tripId, 0, protectionRating, protectionInterruptedPoles);
                    isAvailable = (rcdSolutionList2 != null && rcdSolutionList2.Count > 0);
                    break;
                case RcdImplementation.SelectiveWithFourPoles:
                    List<RcdSolution> rcdSolutionList3 = RcdSolutionRepository.Instance.GetAllRCDWihtImplementation(RcdImplementation.SelectiveWithFourPoles, RcdLocation.ENCLOSURE, switchId, tripId, 0, protectionRating, protectionInterruptedPoles);
                    isAvailable = (rcdSolutionList3 != null && rcdSolutionList3.Count > 0);
                    break;
            }

            return isAvailable;
        }

        /// <summary>
        /// Ranking score for ordering offers by RCD preference: 2 means same range, same
        /// designation and the preferred technology is available; 1 means same range only; 0 means
        /// another range. OrderByDescending puts the highest score first.
        /// </summary>
        private int ComparePreference(SwitchSolution x, RcdSolutionPreference pref, SwitchSizingWishes cbWishes)
        {
            if (x.Range == pref.DeviceRange)
            {
                if (x.Designation == pref.DeviceName &&
                    IsTechnologyMatching(x.SwitchDatabaseId, 0, pref.PreferedTechnology, 0, cbWishes.SwitchgearItem.InterruptedPoles.Value))
                {
                    return 2;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.SwitchSizingController.Size"/>
        /// </summary>
        public override bool Size(SizingWishes wishes, Guid theSizedComponentId, string theSizedFunctionalBlockName, string theSizedComponentName, bool isFixedSizing)
        {
            SwitchSizingWishes theSwitchWishes = (SwitchSizingWishes)wishes;

            // Purging Sizing result in case of any previously generated content (not hazardous if done twice)
            ComponentSizingResult.Clear();

            // Getting a unique key to make sure GUID provided by the SQR UI is not replicated 
            string key = wishes.GenerateKeyAsStringForSolutionsCaching();

            bool isSolutionsCallCacheHit = false;
            // Solutions are cached under a key built from the wishes, so identical wishes skip the
            // catalogue filtering. The returned flag tells the caller whether the cache answered.
            SwitchSolution[] switchSolutionList = (SwitchSolution[])RuntimeDatabaseManager.SolutionCachingManager.RetrieveCachedObject("SwitchSizingController", "Size", true, key);
            if (switchSolutionList == null)
            {
                switchSolutionList = this.FindSwitchOffers(theSwitchWishes, theSizedComponentId).ToArray();
            }
            else
            {
                isSolutionsCallCacheHit = true;
            }

            if (switchSolutionList != null && switchSolutionList.Length > 0)
            {

                // Reordering happens only for an automatic RCD choice on a switch that has an RCD.
                // HasRcd and SwitchgearItem must be non-null here, because .Value is read
                // directly.
                if (theSwitchWishes.SwitchgearItem.HasRcd.Value && theSwitchWishes.DDRImplementation == RcdImplementation.Automatic)
                {
                    RcdSolutionPreference pref = null;
                    foreach (SwitchSolution sol in switchSolutionList)
                    {
                        // Takes the first switch-type preference, in solution order, that names a
                        // real technology. If none names one, pref keeps the last lookup result,
                        // which may be null or a NotSelected entry.
                        pref = RcdSolutionRepository.Instance.RcdPreferenceList.Find(x => x.DeviceRange == sol.Range && x.DeviceName == sol.Designation && x.DeviceType == DeviceType.SW);
                        if (pref != null && pref.PreferedTechnology != RcdImplementation.NotSelected)
                            break;
                    }

                    // The list is reordered only when the current first solution cannot provide
                    // the preferred technology; otherwise the sizer's own order stands.
                    if (pref != null && IsTechnologyMatching(switchSolutionList[0].SwitchDatabaseId, 0, pref.PreferedTechnology, 0,
                                                             switchSolutionList[0].InterruptedPoles) == false)
                    {
                        // OrderByDescending is a stable sort, so solutions with equal scores keep
                        // the order set by SwitchSizingComparer.
                        switchSolutionList = switchSolutionList.OrderByDescending(x => ComparePreference(x, pref, theSwitchWishes)).ToArray();
                    }
                }

                if (switchSolutionList != null && switchSolutionList.Length > 0)
                {

                    // Store solution(s) found.
                    ComponentSizingResult.SolutionList.AddRange(switchSolutionList);

                    // Store warnings etc...
                    RcdSolutionRepository rcdRepository = RcdSolutionRepository.Instance;
                    if (theSwitchWishes.IsDDRAssociation == true)
                    {
                        // With RCD association, the current solution must be a designation that
                        // has a preference with a real technology. If none qualifies, the error
                        // message below is raised while SolutionList still holds every solution.
                        switchSolutionList = (from sa in switchSolutionList
                                              where rcdRepository.RcdPreferenceList.Any(rcd => rcd.PreferedTechnology != RcdImplementation.NotSelected && sa.Designation == rcd.DeviceName)
                                              select sa).ToArray();
                    }

                    if (switchSolutionList != null && switchSolutionList.Length > 0)
                    {
                        SwitchSolution currentSolution = switchSolutionList.ElementAt<SwitchSolution>(0);
                        ComponentSizingResult.CurrentSolution = currentSolution;

                        foreach (SizingMessage message in currentSolution.SizingMessageList)
                        {
                            this.AddMessage(message);
                        }
                    }
                    else
                    {
                        AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoSwitchEarthLeakageImplementationForCurrentAndVoltage",
                                                        theSizedComponentId, null,
                                                        ElectricalPropertyBuilder.Build( theSwitchWishes.Voltage, Power10Ratio.One, MksaUnit.Volt ),
                                                        ElectricalPropertyBuilder.Build( theSwitchWishes.Ikmax, Power10Ratio.One, MksaUnit.Amp )));
                    }
                }
            }

            // Returns the cache-hit flag, not success; a run with no solution can still return
            // false or true.
            return isSolutionsCallCacheHit;
        }

        /// <summary>
        /// <see cref="FindSwitchOffers"/>
        /// </summary>
        public List<SwitchSolution> FindSwitchOffers(SwitchSizingWishes wishes, Guid theSizedComponentId)
        {
            if (wishes == null)
            {
                throw new ArgumentNullException("wishes");
            }

            bool errorsFound = false;

            List<SwitchSolution> finalSolutionList = new List<SwitchSolution>();
            // verify all wishes are completed and some are NOT Null
            SwitchSizingController.VerifyInputData(wishes);

            // --- Get all Switchs
            List<SwitchOfferMainData> allSwitchData = null;
            IEnumerable<SwitchOfferMainData> sizingResultFilteredOfferData = null;

            // A missing or empty catalogue stops all filtering; errorsFound then skips every later
            // step and an empty list is returned.
            allSwitchData = SwitchRuntimeDatabase.ReadSwitchOfferData(false);
            if (allSwitchData == null || allSwitchData.Count <= 0)
            {
                AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Exception.NoNoneObsoleteRange",
                                                theSizedComponentId, null));
                errorsFound = true;
            }

            // Sizes on the larger of the phase and neutral current. For example, 40 A phase and 63
            // A neutral gives 63 A.
            double sizingCurrent = Math.Max(wishes.ISizePhase, wishes.ISizeNeutral);
            // default, use the smallest (Kp = 0%)
            double sizingCurrentPlusMargin = sizingCurrent + CalculateAbsoluteMargingValue(sizingCurrent);

            // --------------- Filter according to wishes
            Dictionary<int, SizingSwitchRangeInformation> rangeInformation = new Dictionary<int, SizingSwitchRangeInformation>();

            #region ================================================  Electrical Matching START 

            #region filter range according current ----- STEP 1

            if (errorsFound == false)
            {
                // A value of -1 in RatingMin or RatingMax means that bound is open. A range is
                // kept when its minimum is at or below the current plus margin and its maximum is
                // at or above the current. The query is deferred, so each Any() below re-runs it
                // over the catalogue.
                sizingResultFilteredOfferData = allSwitchData.Where(switchData => (switchData.RatingMin <= sizingCurrentPlusMargin || switchData.RatingMin == -1)
                                                                               && (switchData.RatingMax >= sizingCurrent || switchData.RatingMax == -1));

                // handle upper bound limit for first rangeRatingUpperboundFilteredRanges = ranges where RatingMax >= Ikn
                // when ur is the first range
                if (!sizingResultFilteredOfferData.Any())
                {
                    #region get min upperbound, get all entries which match upperbound

                    // Fallback used when no range brackets the current: among the ranges whose
                    // maximum still covers the current, take the lowest minimums.
                    IEnumerable<SwitchOfferMainData> thisRange = (from switchData in allSwitchData
                                                                  where switchData.RatingMax >= sizingCurrent || switchData.RatingMax == -1
                                                                  orderby switchData.RatingMin
                                                                  select switchData);

                    List<SwitchOfferMainData> nr = new List<SwitchOfferMainData>();
                    Double first = 0, second = 0, third = 0;

                    // Keeps every offer that shares one of the first three distinct RatingMin
                    // values in ascending order and stops at the first offer above the third. For
                    // example, minimums 100, 100, 160, 250, 400 keep the first four offers.
                    foreach (SwitchOfferMainData offer in thisRange)
                    {
                        // will take the first three ranges in the list
                        if (first == 0)
                            first = offer.RatingMin;
                        else if (second == 0 && offer.RatingMin > first)
                            second = offer.RatingMin;
                        else if (third == 0 && (offer.RatingMin > first && offer.RatingMin > second))
                            third = offer.RatingMin;

                        // the fourth is different from the three, stop
                        if (first != 0.0 && second != 0.0 && third != 0.0 && offer.RatingMin > third)
                            break;

                        nr.Add(offer);
                    }
                    sizingResultFilteredOfferData = nr;

                    #endregion
                }

                if (wishes.SwitchBddIdFilter >= 0)
                {
                    // An explicit switch id overrides both current filters above and selects from
                    // the whole catalogue, so a forced switch is kept even if its range does not
                    // fit the current.
                    sizingResultFilteredOfferData = allSwitchData.Where(switchData => switchData.SwitchId == wishes.SwitchBddIdFilter);
                }

                //     ----------------- (step 1) if no switch left with the appropriate current then give fatal error
                if (sizingResultFilteredOfferData.Any() == false)
                {
                    AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Exception.NoSwitchRangeForCurrent",
                                                     theSizedComponentId, null,
                                                     ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp)));
                    errorsFound = true;
                }
            }
            #endregion

            #region non isolation position and canalization already defined by generic CF

            // special test for MLVS, circuit breaker filling factor and busbar module,
            // from mono source busbar canalization, we must choose a circuit breaker with the emplacement for a module for MLVS.
            // From the mono source busbar canalization, we must choose a circuit breaker that authorize cascading Sub-circuit breaker with different filling factor.
            // From the mono source busbar canalization, we must choose a circuit breaker with the emplacement of module connection.
            if (errorsFound == false)
            {
                // Each position flag narrows the list only when the wish asks for it; an offer
                // flagged for a position is still allowed when the wish does not require that
                // position.
                sizingResultFilteredOfferData =
                    from switchData in sizingResultFilteredOfferData
                    where (!wishes.IsMlvsProtection || wishes.IsMlvsProtection == switchData.MLVS)
                       && (!wishes.IsDSIncomerProtection || wishes.IsDSIncomerProtection == switchData.DSIncomer)
                       && (!wishes.IsDSFeederProtection || wishes.IsDSFeederProtection == switchData.DSFeeder)
                       && (!wishes.IsInCoupling || wishes.IsInCoupling == switchData.Coupler)
                    select switchData;

                //     ----------------- (step 1b) if no switch left with the necessary switch position is given then give fatal error
                if (sizingResultFilteredOfferData.Any() == false)
                {
                    AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Exception.NoSwitchRangeForSwitchPosition",
                                                    theSizedComponentId, null));
                    errorsFound = true;
                }
            }
            #endregion

            #region is a clear mistake but they use standalone rcd, or d that are not ddr requesteed
            if (errorsFound == false)
            {
                // filter on switch with RCD : add on and standalone switches are not compatible with switches used to represent all type of C60 (C60LV, RCD modules, etc) that are not declared 
                // as standalone RCD anymore.
                if (wishes.IsDDRAssociation == false)
                {
                    // Stand-alone RCD offers are removed unless an RCD association is wanted. A
                    // null StandAloneRCD counts as not stand-alone and is kept.
                    sizingResultFilteredOfferData = sizingResultFilteredOfferData.Where(switchData => switchData.StandAloneRCD != true);
                }

                //     ----------------- (step 1f) if None Obsolete Range than give fatal error
                if (sizingResultFilteredOfferData.Any() == false)
                {
                    AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Exception.NoNoneObsoleteRange",
                                                     theSizedComponentId, null));
                    errorsFound = true;
                }
            }
            #endregion

            #region gather information about switch range
            if (errorsFound == false)
            {
                //    1) gather information about switch range 
                foreach (Int32 sId in sizingResultFilteredOfferData.Select(sw => sw.SwitchRangeId).Distinct())
                {
                    rangeInformation.Add(sId, new SizingSwitchRangeInformation() { SwitchRangeId = sId });
                }

                foreach (SizingSwitchRangeInformation switchRangeInformation in rangeInformation.Values)
                {
                    SizingSwitchRangeInformation currentRangeInformation = switchRangeInformation;

                    // get the name of the switch range
                    switchRangeInformation.SwitchRangeName = sizingResultFilteredOfferData.First(sw => sw.SwitchRangeId == currentRangeInformation.SwitchRangeId).Range;
                }
            }
            #endregion

            //     2) filter by ranges, so that each range returns its best filter option and a given amount of message
            if (errorsFound == false)
            {
                foreach (SizingSwitchRangeInformation switchRangeInformation in rangeInformation.Values)
                {
                    Int32 switchId = switchRangeInformation.SwitchRangeId;

                    // Deferred per-range query; it captures switchId fresh on each pass, because
                    // the variable is declared inside the loop.
                    var filteredOfferData = (from switchData in sizingResultFilteredOfferData
                                             where switchData.SwitchRangeId == switchId
                                             select switchData);

                    // order of sizing must be very strict, most notably for ICU to be set BEFORE ICW (which implies selecting the best ICU first).

                    if (SizeSwitchRange(switchRangeInformation, wishes, theSizedComponentId, sizingCurrent, filteredOfferData))
                    {
                        errorsFound = true;
                        break;
                    }
                }
            }

            #endregion

            #region ================================================  Generate Solution START 
            List<SwitchOfferMainData> fullOfferDataList = new List<SwitchOfferMainData>();

            #region structuring and sorting --------------------------------------------------

            // reseting result 
            foreach (SizingSwitchRangeInformation switchRangeInformation in rangeInformation.Values)
            {
                // Ranges that failed some step leave this null and add no offers, but they keep
                // their messages for the no-solution report.
                if (switchRangeInformation.SizingResultFilteredOfferData != null)
                {
                    foreach (SwitchOfferMainData switchData in switchRangeInformation.SizingResultFilteredOfferData)
                    {
                        // The range's counters are copied onto each offer so SwitchSizingComparer
                        // can rank offers by their range's errors and warnings.
                        switchData.ErrorCount = switchRangeInformation.ErrorCount;
                        switchData.WarningCount = switchRangeInformation.WarningCount;
                    }

                    fullOfferDataList.AddRange(switchRangeInformation.SizingResultFilteredOfferData);
                }
            }


            #region Sort

            SwitchSizingComparer comparer = new SwitchSizingComparer(wishes);
            fullOfferDataList.Sort(comparer);

            // If the best-ranked offer is error-free, every offer with errors is dropped.
            // Otherwise only the single best offer is returned, as the least bad choice.
            if (fullOfferDataList.Count > 0)
            {
                //ordering by error count on first step, if no error ordering on second step ...
                if (fullOfferDataList[0].ErrorCount == 0)
                {
                    fullOfferDataList = fullOfferDataList.Where(switchOfferMainData => switchOfferMainData.ErrorCount == 0).ToList();
                }
                else
                {
                    SwitchOfferMainData tmpSwitchData = fullOfferDataList[0];
                    fullOfferDataList.Clear();
                    fullOfferDataList.Add(tmpSwitchData);
                }
            }

            #endregion


            #endregion


            #region build result set -------------------------------------------------------
            foreach (SwitchOfferMainData switchData in fullOfferDataList)
            {
                SwitchSolution switchSolution = ConvertSwitchDataToSwitchSolution(switchData, wishes);

                // gather and copy sizing messages
                if (rangeInformation.Keys.Contains(switchData.SwitchRangeId))
                {
                    foreach (SizingMessage message in rangeInformation[switchData.SwitchRangeId].SizingMessageList)
                    {
                        message.SolutionComponentID = switchSolution.Id;
                        switchSolution.SizingMessageList.Add(message);
                    }
                }

                finalSolutionList.Add(switchSolution);
            }

            // when not solution given
            if (fullOfferDataList.Count <= 0)
            {

                // we want to return the reason why we were unable to produce a result that is useful.
                // keeping only message for range where we managed to sizing until end (we consider that step 4 is base step that should always give same value).

                // we select <SizingSwitchRangeInformation> for which we produce sizing message until end of list and take the bigger message step number number
                List<SizingSwitchRangeInformation> ranges = rangeInformation.Values.ToList();
                // Ties keep dictionary order, so the first range in insertion order wins among
                // equals.
                List<SizingSwitchRangeInformation> rangesSortedDesc = ranges.OrderByDescending(sri => sri.MessageStepNumber).ToList();
                foreach (SizingSwitchRangeInformation range in rangesSortedDesc)
                {
                    // Only the first range in this order is reported, because of the break.
                    if (range.SizingMessageList.Count >= 0)
                    {
                        foreach (SizingMessage message in range.SizingMessageList)
                        {
                            AddMessage(message);
                        }

                        break;
                    }
                }
            }

            #endregion
            #endregion

            return finalSolutionList;
        }

        private bool SizeSwitchRange(SizingSwitchRangeInformation theSizingSwitchRangeInformation, SwitchSizingWishes wishes, Guid theSizedComponentId, Double sizingCurrent, IEnumerable<SwitchOfferMainData> theFilteredOfferData)
        {
            // Materialised once so all the later deferred Where clauses run over a fixed list. The
            // offer objects are shared with the catalogue data, so the flags set below stay on
            // them.
            IEnumerable<SwitchOfferMainData> offerDataList = theFilteredOfferData.ToList();

            // errorsFound stops this range's own steps; messageAdded is returned and is true only
            // for exception messages, so plain errors never stop the other ranges.
            bool errorsFound = false;
            bool messageAdded = false;

            #region  -----------------------STEP 4 filter offers according to all current withstand criteria

            // The exact rating must cover the sizing current with no margin; the margin only
            // widened the range selection.
            offerDataList = offerDataList.Where(switchData => switchData.Rating >= sizingCurrent);

            // ----------------- (step 5) if no switch left with the appropriate current and voltage then give fatal error
            if (offerDataList.Any() == false)
            {
                // The second argument to Add is the step number used to choose which range's
                // messages to report when nothing fits.
                messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoSwitchForCurrent",
                                                    theSizedComponentId, null,
                                                    ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp)), 40);

                errorsFound = true;
                NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 4");
            }

            #endregion

            #region  -----------------------STEP 5 filter offers according to maximum voltage

            if (errorsFound == false)
            {
                // A -1 bound means open, as in the current filter.
                offerDataList = offerDataList.Where(switchData => (switchData.VoltageMin <= wishes.Voltage | switchData.VoltageMin == -1)
                                                               && (switchData.VoltageMax >= wishes.Voltage | switchData.VoltageMax == -1));

                // ----------------- (step 5) if no switch left with the appropriate current and voltage then give fatal error
                if (offerDataList.Any() == false)
                {
                    messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoSwitchForCurrentAndVoltage",
                                                        theSizedComponentId, null,
                                                        ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp),
                                                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.One, MksaUnit.Volt)), 50);

                    errorsFound = true;
                    NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 5");
                }
            }
            #endregion

            #region Coordination with the upstream protection

            List<CircuitBreakerSwitchData> circuitBreakerSwitchList = null;

            if (errorsFound == false)
            {
                // Coordination data is read only when coordination is required and an upstream
                // breaker is named; otherwise no offer gets the coordinated flag or a
                // CircuitBreakerSwitch.
                if (wishes.IsFiliationRequired && wishes.UpstreamCircuitBreakerDesignation != null)
                {
                    //  We must read the coordination information for all the switch.
                    circuitBreakerSwitchList = SwitchRuntimeDatabase.ReadSwitchCoordinationOfferData( wishes.Voltage, wishes.UpstreamCircuitBreakerDesignation, wishes.UpstreamProtectionRating, wishes.UpstreamProtectionPolesCount );

                    if(circuitBreakerSwitchList != null)
                    {
                        List<SwitchOfferMainData> switchList = null;
                        // Only offers that have a coordination row for this upstream breaker,
                        // voltage, rating and pole count are marked as coordinated.
                        switchList = (from sw in offerDataList
                                      join cb in circuitBreakerSwitchList
                                      on sw.SwitchId equals cb.SwitchId
                                      select sw).ToList();

                        foreach (SwitchOfferMainData switchData2 in switchList)
                        {
                            switchData2.CanBeUsedWithUpstreamProtectionCoordination = true;
                        }

                        foreach (SwitchOfferMainData switchData3 in switchList)
                        {
                            SwitchOfferMainData sw = switchData3;
                            // First cannot fail, because the join above only keeps offers that
                            // have a matching row.
                            sw.CircuitBreakerSwitch = circuitBreakerSwitchList.Where(theCascadingCircuitBreakerSwitch => sw.SwitchId == theCascadingCircuitBreakerSwitch.SwitchId).First();
                        }
                    }
                }

                //Cascade or not cascade with all the switch.
                foreach (SwitchOfferMainData switchData3 in offerDataList)
                {
                    // Every remaining offer starts out as usable on its own ratings; the Icm and
                    // Icw steps clear this flag for offers whose ratings fall short.
                    switchData3.CanBeUsedWithoutUpstreamProtectionCoordination = true;
                }
            }

            #endregion

            #region ================================================= Pole number filter ------------ STEP 7
            List<int> autorizedPolesCount = null;
            if (errorsFound == false)
            {
                autorizedPolesCount = new List<int>();

                // When only ducting lies between the switch and the upstream protection, the
                // switch must have exactly the upstream pole count.
                if (wishes.OnlyCanalizationBetweenSwitchAndProtection == true)
                {
                    // ADD the unique possible pole number.
                    autorizedPolesCount.Add(wishes.UpstreamProtectionPolesCount);

                    // The pole count is added to the list before it is checked; a count of zero or
                    // less raises an exception-level message that stops all ranges.
                    if (wishes.UpstreamProtectionPolesCount <= 0)
                    {
                        messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Exception.UndefineUpstreamCircuitBreakerPoleCount",
                                                        theSizedComponentId, null), 70);

                        errorsFound = true;
                    }
                }
                else
                {
                    ///otherwise, the pole number are authorized with the pole number and sea grounding.
                    if (wishes.PolarityList != null)
                    {
                        // Determine the Pole count with the for all phase.
                        autorizedPolesCount = BuildAuthorizedPolesCountList(wishes.PolarityList);
                    }
                    else
                    {
                        // Determine the current Pole count
                        autorizedPolesCount = BuildAuthorizedPolesCountList(wishes.Sea, wishes.Polarity);
                    }

                    // An empty list here means the earthing system and polarity gave no valid pole
                    // count.
                    if (autorizedPolesCount.Count <= 0)
                    {
                        messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.UndefineSwitchPoleCount",
                                                                                                 theSizedComponentId, null,
                                                                                                 ElectricalPropertyBuilder.Build(wishes.Sea), ElectricalPropertyBuilder.Build(wishes.Polarity)), 70);

                        errorsFound = true;
                    }
                }

                // Also reached after the upstream pole count check failed, so the offers can still
                // be filtered against that count.
                if (autorizedPolesCount.Count > 0)
                {
                    offerDataList = offerDataList.Where(switchData2 => autorizedPolesCount.Contains(switchData2.InterruptedPoles));

                    if (offerDataList.Any() == false)
                    {
                        messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoSwitchForPoleCurrentAndVoltage",
                                                                                                    theSizedComponentId, null,
                                                                                                    ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp),
                                                                                                    ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.One, MksaUnit.Volt),
                                                                                                    ElectricalPropertyBuilder.Build(GetPolesString(autorizedPolesCount))), 70);

                        errorsFound = true;
                        NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 7");
                    }
                }
            }
            #endregion


            #region ------------------------------------------------------ Integrated RCD Association STEP 8
            if (errorsFound == false)
            {
                // Keeps the list from before the RCD filter so it can be restored below.
                IEnumerable<SwitchOfferMainData> sizingResultFilteredOfferData = offerDataList;

                if (wishes.IsDDRAssociation == true)
                {
                    //prefer integrated/standalone/add-

                    //    ----------------- (step 9) if no switch left with the appropriate type of RCD integration at top then give fatal error
                    offerDataList = offerDataList.Where(switchData => switchData.IntegratedRCD == true || (switchData.SeparatedRCD == true && switchData.RemoteOpening == true) || switchData.StandAloneRCD == true || switchData.AddOnRCD == true);
                }

                // If no offer can carry an RCD, the filter is dropped rather than failing, and the
                // switch is sized without RCD.
                if (offerDataList.Any() == false)
                {
                    offerDataList = sizingResultFilteredOfferData;
                }

                if (offerDataList.Any() == false)
                {
                    messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoSwitchRcdForPoleCurrentAndVoltage",
                                                                                             theSizedComponentId, null,
                                                                                             ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp),
                                                                                             ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.One, MksaUnit.Volt),
                                                                                             ElectricalPropertyBuilder.Build(GetPolesString(autorizedPolesCount))), 80);
                    errorsFound = true;
                    NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 8");
                }

            }
            #endregion

            #region ================================================================ Icm ------------- STEP 9

            if (errorsFound == false)
            {
                // Peak current derived from Ikmax, compared with the making capacity Icm.
                Double Ipcurrent = SizingController.CalculateIpCurrent(wishes.Ikmax);

                if (wishes.IsFiliationRequired)
                {
                    // CircuitBreakerSwitch is set only on coordinated offers; the coordinated flag
                    // is tested first so && never reads a null row. An offer stays coordinated
                    // only if its coordinated limit reaches Ikmax.
                    foreach (SwitchOfferMainData switchData1 in offerDataList.Where(switchData => switchData.CanBeUsedWithUpstreamProtectionCoordination == true && switchData.CircuitBreakerSwitch.CoordinatedIccMax < wishes.Ikmax))
                    {
                        switchData1.CanBeUsedWithUpstreamProtectionCoordination = false;
                    }
                }

                foreach (SwitchOfferMainData switchData2 in offerDataList.Where(switchData => switchData.Icm < Ipcurrent && switchData.CanBeUsedWithoutUpstreamProtectionCoordination == true))
                {
                    switchData2.CanBeUsedWithoutUpstreamProtectionCoordination = false;
                }

                // An offer survives when either path is still valid: coordinated with the upstream
                // breaker, or standing on its own Icm.
                offerDataList = offerDataList.Where(switchData => switchData.CanBeUsedWithUpstreamProtectionCoordination | switchData.CanBeUsedWithoutUpstreamProtectionCoordination);

                if (offerDataList.Any() == false)
                {
                    messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoSwitchIcmForCurrentAndVoltage",
                                                                                             theSizedComponentId, null,
                                                                                             ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp),
                                                                                             ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.One, MksaUnit.Volt),
                                                                                             ElectricalPropertyBuilder.Build(wishes.Ikmax, Power10Ratio.One, MksaUnit.Amp)), 90);
                    errorsFound = true;
                    NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 9");
                }
            }
            #endregion


            #region ============================================================ Icw ------------- STEP 9-bis

            // The Icw step depends on the Icm step having cleared flags first, so these steps must
            // stay in this order.
            if (errorsFound == false)
            {
                //What is the current at the break time ??
                if (wishes.IsFiliationRequired)
                {
                    // If no Upstream protection description should stop sizing.
                    if (wishes.UpstreamProtectionMaximumIcc05Second <= 0 && wishes.UpstreamProtectionMaximumIcc1Second <= 0 && wishes.UpstreamProtectionMaximumIcc3Second <= 0)
                    {
                        messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Exception.UndefineUpstreamMaximumIcc1secondWithoutFiliation",
                                                                                                 theSizedComponentId, null), 91);

                        errorsFound = true;
                    }

                    // Standalone use also requires the short-time withstand Icw to cover the
                    // upstream breaker's maximum current at the offer's own breaking time.
                    foreach (SwitchOfferMainData switchData1 in offerDataList.Where(switchData => switchData.Icw < wishes.ReadUpstreamCircuitBreakerMaximumIccAtBreakingTime(switchData.IcwBreakingTime) && switchData.CanBeUsedWithoutUpstreamProtectionCoordination == true))
                    {
                        switchData1.CanBeUsedWithoutUpstreamProtectionCoordination = false;
                    }
                }

                offerDataList = offerDataList.Where(switchData => switchData.CanBeUsedWithUpstreamProtectionCoordination | switchData.CanBeUsedWithoutUpstreamProtectionCoordination);

                if (offerDataList.Any() == false)
                {
                    messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoSwitchForUpstreamMaximumIcc1secondCurrentAndVoltage",
                                                                                             theSizedComponentId, null,
                                                                                             ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp),
                                                                                             ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.One, MksaUnit.Volt),
                                                                                             ElectricalPropertyBuilder.Build(wishes.UpstreamProtectionMaximumIcc05Second, Power10Ratio.One, MksaUnit.Amp),
                                                                                             ElectricalPropertyBuilder.Build(wishes.UpstreamProtectionMaximumIcc1Second, Power10Ratio.One, MksaUnit.Amp),
                                                                                             ElectricalPropertyBuilder.Build(wishes.UpstreamProtectionMaximumIcc3Second, Power10Ratio.One, MksaUnit.Amp)), 91);

                    errorsFound = true;
                    NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 9bis");
                }
            }

            #endregion

            #region similar to Ddr except taking switches that do not have rcd or have an rcd standalone

            // Runs only for an explicit technology; Automatic is resolved later in Size through
            // the preference list.
            if (errorsFound == false && wishes.IsDDRAssociation == true && wishes.EarthLeakageImplementation != RcdImplementation.Automatic)
            {
                Boolean isIntegrated = false;
                Boolean isSeparated = false;
                Boolean isFrequencyTolerant = false;
                Boolean isSelective = false;

                switch (wishes.EarthLeakageImplementation)
                {
                    case RcdImplementation.Residual:
                        isSeparated = true;
                        break;
                    case RcdImplementation.SelfAlimentedElectronic:
                        isIntegrated = true;
                        break;
                    case RcdImplementation.FrequencyTolerant:
                        isFrequencyTolerant = true;
                        break;
                    case RcdImplementation.SelectiveWithFourPoles:
                        isSelective = true;
                        break;
                }

                if (isSeparated | isIntegrated | isFrequencyTolerant | isSelective)
                {
                    // enclosure is a standalone product or add-on/add-in
                    offerDataList = offerDataList.Where(switchData => (isIntegrated && switchData.IntegratedRCD)
                                                                   || (isSeparated && switchData.SeparatedRCD && switchData.RemoteOpening)
                                                                   || switchData.StandAloneRCD
                                                                   || switchData.AddOnRCD);
                }

                if (offerDataList.Any() == false)
                {
                    messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoSwitchEarthLeakageImplementationForCurrentAndVoltage",
                                                                                             theSizedComponentId, null,
                                                                                             ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.One, MksaUnit.Volt),
                                                                                             ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp)), 100);

                    errorsFound = true;
                    NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 10");
                }
            }
            #endregion


            #region ================================================================ Withdrawability ------------- STEP 11

            // Optional feature filters from here on narrow the list only when the wish is not
            // NotSelected or Any (the entries' no preference).
            if (errorsFound == false && wishes.IsWithdrawable != WithDrawability.NotSelected && wishes.IsWithdrawable != WithDrawability.Any)
            {
                Boolean desiredWithdrawable = false;

                if (wishes.IsWithdrawable == WithDrawability.Withdrawable)
                {
                    desiredWithdrawable = true;
                }

                offerDataList = offerDataList.Where(switchData => switchData.Withdrawable == desiredWithdrawable);

                if (offerDataList.Any() == false)
                {
                    messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoWithdrawableImplementationForCurrentAndVoltage",
                                                                                             theSizedComponentId, null,
                                                                                             ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp),
                                                                                             ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.One, MksaUnit.Volt)), 110);
                    errorsFound = true;
                    NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 11");
                }
            }
            #endregion

            #region ================================================================ Breaking visibility ------------- STEP 12

            if (errorsFound == false && wishes.IsBreakingVisible != BreakingVisibilityTypeEnumeration.NotSelected && wishes.IsBreakingVisible != BreakingVisibilityTypeEnumeration.Any)
            {
                Boolean desiredBreakingVisibility = false;

                if (wishes.IsBreakingVisible == BreakingVisibilityTypeEnumeration.BreakingIsVisible)
                {
                    desiredBreakingVisibility = true;
                }

                offerDataList = offerDataList.Where(switchData => switchData.BreakVisible == desiredBreakingVisibility);

                if (offerDataList.Any() == false)
                {
                    messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoBreakingVisibilityForCurrentAndVoltage",
                                                                                             theSizedComponentId, null,
                                                                                             ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp),
                                                                                             ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.One, MksaUnit.Volt)), 120);
                    errorsFound = true;
                    NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 12");
                }
            }
            #endregion ================================================  Electrical Matching END

            #region ================================================  Motorized Insulation START

            #region ================================================================ Remote Insulation ------------- STEP 13

            if (errorsFound == false && wishes.HasRemoteOpening != HasRemoteOpeningTypeEnumeration.NotSelected && wishes.HasRemoteOpening != HasRemoteOpeningTypeEnumeration.Any)
            {
                Boolean desiredRemoteInsulation = false;

                if (wishes.HasRemoteOpening == HasRemoteOpeningTypeEnumeration.HasRemoteInsulation)
                {
                    desiredRemoteInsulation = true;
                }

                offerDataList = offerDataList.Where(switchData => switchData.RemoteOpening == desiredRemoteInsulation);

                if (offerDataList.Any() == false)
                {
                    messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoRemoteOpeningForCurrentAndVoltage",
                                                                                             theSizedComponentId, null,
                                                                                             ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp),
                                                                                             ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.One, MksaUnit.Volt)), 130);
                    errorsFound = true;
                    NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 13");
                }
            }
            #endregion

            #region ================================================================ Motor Mechanism ------------- STEP 14
            if (errorsFound == false && wishes.MotorMechanismRequired == true)
            {
                offerDataList = offerDataList.Where(switchData => switchData.MotorMechanism == true);

                if (offerDataList.Any() == false)
                {
                    messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoMotorMechanismForCurrentAndVoltage",
                                                                                             theSizedComponentId, null,
                                                                                             ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp),
                                                                                             ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.One, MksaUnit.Volt)), 140);
                    errorsFound = true;
                    NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 14");
                }
            }
            #endregion

            #region ================================================================ Motor Context ------------- STEP 15
            if (errorsFound == false)
            {
                // ac23 is mandatory for all type of motor network
                if (wishes.ApplicationType == IProtectApplication.MotorNetworkTypeAccordingToAC23)
                {
                    offerDataList = offerDataList.Where(switchData => switchData.AC23 == true);

                    if (offerDataList.Any() == false)
                    {
                        messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Error.NoSwitchForMotorContextCurrentAndVoltage",
                                                                                                 theSizedComponentId, null,
                                                                                                 ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.One, MksaUnit.Amp),
                                                                                                 ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.One, MksaUnit.Volt)), 150);
                        errorsFound = true;
                        NoDataRemainAfterRangeStep(theSizingSwitchRangeInformation.SwitchRangeName, theSizingSwitchRangeInformation.SwitchRangeId, "STEP 15");
                    }
                }
            }
            #endregion

            // ================================================  Motorized Insulation END
            // ================================================  Post Filtering START

            if (errorsFound == false)
            {
                // find the lowest rating 
                Double minRating = offerDataList.Min(sw => sw.Rating);

                // Only the smallest rating that passed every step is kept, for example 125 A when
                // both 125 A and 160 A survive.
                offerDataList = offerDataList.Where(switchData => switchData.Rating == minRating);
            }

            if (errorsFound == false)
            {
                // Fewer interrupted poles come first, which sets the order of the switchboard
                // lookup and of the final result.
                offerDataList = offerDataList.OrderBy(sw => sw.InterruptedPoles);
            }

            #region Switchboard requirements filter --------- STEP 16
            // "Any" means no particular switchboard is required. The check uses the range of the
            // first offer only, and it produces a warning, never a filter.
            if (errorsFound == false && wishes.IsInSwitchboard && wishes.SwitchBoardRange != "Any")
            {
                string range = offerDataList.First().Range;
                List<SwitchToSwitchboardData> switchToSwitchboardInformation =
                                                            SwitchRuntimeDatabase.ReadSwitchSwitchboardData(range, false);

                bool thereIsNoSwitchBoardCombination = false;
                // A null switchboard range or no rows for the switch range both count as no
                // combination.
                if (switchToSwitchboardInformation.Count > 0 && wishes.SwitchBoardRange != null)
                {
                    if (switchToSwitchboardInformation.Where<SwitchToSwitchboardData>(switchSwitchboardData =>
                    switchSwitchboardData.MaxSwitch != 0 && switchSwitchboardData.SwitchboardRange == wishes.SwitchBoardRange).Any() == false)
                    {
                        thereIsNoSwitchBoardCombination = true;
                    }
                }
                else
                {
                    thereIsNoSwitchBoardCombination = true;
                }

                if (thereIsNoSwitchBoardCombination == true)
                {
                    messageAdded = theSizingSwitchRangeInformation.Add(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.Switch.Warning.SwitchCannotBeIntegratedInSwitchboard",
                     theSizedComponentId, null,
                     ElectricalPropertyBuilder.Build(range),
                     ElectricalPropertyBuilder.Build(wishes.SwitchBoardRange ?? "null")), 180);
                }
            }
            #endregion

            #region Ddr filter 2 -------- STEP 17
            if (errorsFound == false)
            {
                // Coordinated offers are preferred; if none is coordinated, the list is left
                // unchanged instead of being emptied.
                if (offerDataList.Any(sw => sw.CanBeUsedWithUpstreamProtectionCoordination == true))
                {
                    offerDataList = offerDataList.Where(switchData => switchData.CanBeUsedWithUpstreamProtectionCoordination == true);
                }
            }
            #endregion


            #region Ikm-Icw filter --------- STEP 18

            if (errorsFound == false)
            {
                //We are trying to select the circuit breaker with the best Icm. 
                offerDataList = offerDataList.OrderBy(sw => sw.Icm);
            }
            #endregion


            //The solution is the ones that remain at the end of the selection process.
            //We do not limit the number of solution to 1 in order to allow multi-choice for user or any other automatic process wants it.

            if (errorsFound == false)
            {
                // Left null when any step failed, which the caller uses to skip this range.
                theSizingSwitchRangeInformation.SizingResultFilteredOfferData = offerDataList;
            }

            #endregion

            return messageAdded;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "rangeId extension, string cannot be null")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "rangeId extension, string cannot be null")]
        public static string NoDataRemainAfterRangeStep(string rangeName, Int32 rangeId, string stepName)
        {
            // Builds the diagnostic text only; the culture affects how the range id is formatted.
            return "No data remain after step[" + stepName + "] for range [" + rangeName + "(" + rangeId.ToString(CultureInfo.CurrentCulture) + ")]";
        }

        #region calculation Methods

        // This calculation function is a copy of the one in CircuitBreakerSizingController, it has only be set static
        private static Double CalculateAbsoluteMargingValue(Double idimSwitch)
        {
            // Margin interpolated between two current points; the interpolation rule belongs to
            // CalculateInterpolatedMarginValue.
            return CalculateInterpolatedMarginValue( idimSwitch, 16, 100, 100, 15 );
        }

        #endregion
        #region converter

        /// <summary>
        /// Convert SwitchData to SwitchSolution
        /// </summary>
        public static SwitchSolution ConvertSwitchDataToSwitchSolution(SwitchOfferMainData switchData, ProtectionSizingWishes switchWishes)
        {
            SwitchSolution switchSolution = ElectricalSolutionRessources.Instance.SwitchSolutionFactory.CreateSwitchSolution();

            switchSolution.ISizePhase = switchWishes.ISizePhase;

            switchSolution.VoltageMin = switchData.VoltageMin;
            switchSolution.VoltageMax = switchData.VoltageMax;

            switchSolution.Range = switchData.Range;
            switchSolution.Designation = switchData.Designation;
            
            switchSolution.InPhase = switchData.Rating;
            switchSolution.InterruptedPoles = switchData.InterruptedPoles;
            switchSolution.IsWithdrawable = switchData.Withdrawable;
            switchSolution.IsBreakingVisible = switchData.BreakVisible;
            switchSolution.HasRemoteOpening = switchData.RemoteOpening;
            switchSolution.HasMotorMechanism = switchData.MotorMechanism;
            switchSolution.SwitchDatabaseId = switchData.SwitchId;

            switchSolution.Rating = switchData.Rating;

            switchSolution.ChoosenInCoordinationWithUpstreamProtection = switchData.CanBeUsedWithUpstreamProtectionCoordination;

            switchSolution.Icm = switchData.Icm;
            switchSolution.Icw05 = switchData.Icw05;
            switchSolution.Icw1 = switchData.Icw1;
            switchSolution.Icw3 = switchData.Icw3;

            // CircuitBreakerSwitch is set only for coordinated offers, so it is read only under
            // that flag; otherwise the coordinated Icm is 0.
            if (switchSolution.ChoosenInCoordinationWithUpstreamProtection)
            {
                switchSolution.CoordinatedIcm = switchData.CircuitBreakerSwitch.CoordinatedIccMax;
            }
            else
            {
                switchSolution.CoordinatedIcm = 0;
            }

            switchSolution.RatingMin = switchData.RatingMin;
            switchSolution.RatingMax = switchData.RatingMax;

            switchSolution.IsAC21 = switchData.AC21;
            switchSolution.IsAC22 = switchData.AC22;
            switchSolution.IsAC23 = switchData.AC23;

            return switchSolution;
        }

        #endregion

        /// <summary>
        /// Per-range state for one sizing run: messages, counters, the furthest step reached, and
        /// the offers that survived every step.
        /// </summary>
        private class SizingSwitchRangeInformation
        {
            public String SwitchRangeName
            {
                get;
                set;
            }

            public Int32 SwitchRangeId
            {
                get;
                set;
            }

            public List<SizingMessage> SizingMessageList
            {
                get;
                set;
            }

            public IEnumerable<SwitchOfferMainData> SizingResultFilteredOfferData
            {
                get;
                set;
            }

            public Int32 ExceptionCount
            {
                get;
                set;
            }

            public Int32 ErrorCount
            {
                get;
                set;
            }

            public Int32 WarningCount
            {
                get;
                set;
            }

            public Int32 MessageStepNumber
            {
                get;
                set;
            }

            public SizingSwitchRangeInformation()
            {
                SizingMessageList = new List<SizingMessage>();
            }

            /// <summary>
            /// Adding a message to the list of current message and decide if we should stop sizing process: return true = stop sizing process.
            /// </summary>
            public bool Add(SizingMessage theMessage, int stepNumber)
            {
                bool stopFilteringSwitchData = false;

                // Only exceptions ask to stop; errors and warnings are counted for ranking but let
                // the other ranges continue.
                if (theMessage.IsException)
                {
                    ExceptionCount = ExceptionCount + 1;
                    stopFilteringSwitchData = true;
                }
                else if (theMessage.IsError)
                {
                    ErrorCount = ErrorCount + 1;
                }
                else if (theMessage.IsWarning)
                {
                    WarningCount = WarningCount + 1;
                }

                this.SizingMessageList.Add(theMessage);

                //message will be sorted by ascending step number in final result
                if(this.MessageStepNumber < stepNumber)
                {
                    this.MessageStepNumber = stepNumber;
                }


                return stopFilteringSwitchData;
            }
        }
    }
}
