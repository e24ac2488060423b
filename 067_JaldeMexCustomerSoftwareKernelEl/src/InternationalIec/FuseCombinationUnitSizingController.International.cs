#region using directives

using System;
using System.Collections.Generic;
using System.Globalization;

using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// Sizing controller for FuseCombinationUnit family based component using an international IEC methodology
    /// </summary>
    public class FuseCombinationUnitSizingController : ElectricalEquipmentSizing.FuseCombinationUnitSizingController
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FuseCombinationUnitSizingController"/> class.
        /// </summary>
        protected internal FuseCombinationUnitSizingController()
            : base()
        {
            ComponentSizingResult = new FuseCombinationUnitSizingResult();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sizes the component according to the given wishes.
        /// </summary>
        /// <param name="wishes">The sizing wishes.</param>
        /// <param name="theSizedComponentId">The sizing component identifier.</param>
        /// <param name="theSizedFunctionalBlockName">Name of the sized functional block.</param>
        /// <param name="theSizedComponentName">Name of the sized component.</param>
        /// <param name="isFixedSizing">True for fixed device sizing, false for selectable device sizing.</param>
        /// <returns>True when the solutions come from the solution cache, false otherwise.</returns>
        public override bool Size(SizingWishes wishes, Guid theSizedComponentId, String theSizedFunctionalBlockName, String theSizedComponentName, Boolean isFixedSizing)
        {
            FuseCombinationUnitSizingWishes fuseWishes = (FuseCombinationUnitSizingWishes)wishes;
            Dictionary<int, MotorStarterData> motorStarterFuseDictionary = null;

            // The previous result is cleared first, so messages and solutions from an earlier
            // sizing never mix with this one.
            this.ComponentSizingResult.Clear();

            string wishesKey = wishes.GenerateKeyAsStringForSolutionsCaching();
            bool isException = false;

            // retrieve solutions from the global solution cache
            List<FuseCombinationUnitSolution> theSolutionObjectListFromCurves =
                (List<FuseCombinationUnitSolution>)RuntimeDatabaseManager.SolutionCachingManager.RetrieveCachedObject("FuseCombinationUnitController", "Size", true, wishesKey);

            // if needed, read the fuse for applications specific to the default motor wish
            if (fuseWishes.ApplicationType == IProtectApplication.FuseForMotorProtection && fuseWishes.MotorStarterWishes != null)
            {
                motorStarterFuseDictionary = ReadFuseForMotors(fuseWishes.MotorStarterWishes, this.SizedComponentId);
            }

            // If there are no solutions found in the global cache, find them, else use them as the calculated offers 
            if (theSolutionObjectListFromCurves == null)
            {
                theSolutionObjectListFromCurves = this.FindFuseCombinationUnitOffers(fuseWishes, theSizedComponentId, isFixedSizing);
            }
            else
            {
                // A cached list means the offers were not recomputed. The method returns true in
                // that case, as its documentation states.
                isException = true;
            }

            if (fuseWishes.ApplicationType == IProtectApplication.FuseForMotorProtection && motorStarterFuseDictionary != null)
            {
                // An empty motor starter dictionary reports one of two errors. It is a
                // voltage-change error when the motor starter voltage is set and differs from the
                // voltage at which the wizard was launched. Otherwise it reports that no fuse fits
                // the motor application.
                if (motorStarterFuseDictionary.Count == 0)
                {
                    if (fuseWishes.MotorStarterWishes.Vr > 0 && fuseWishes.MotorStarterWishes.Vr != fuseWishes.MotorStarterWishes.MotorStarterWizardLaunchVr)
                    {
                        this.ComponentSizingResult.SizingMessageCollection.Add(this.GenerateMessage(InternationalIecDictionaryAccessor.Instance,
                            "Sizing.CircuitBreaker.Error.ErrorOnMotorStarterVoltageChanged",
                            this.SizedComponentId,
                            null,
                            MessageType.Error,
                            ElectricalPropertyBuilder.Build(fuseWishes.MotorStarterWishes.Vr, Power10Ratio.Value, MksaUnit.Voltage)));
                    }
                    else
                    {
                        this.ComponentSizingResult.SizingMessageCollection.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                            "Sizing.Fuse.ManualChoice.Error.NoFuseForApplicationMotor",
                            theSizedComponentId,
                            null,
                            null));
                    }
                }

                // keep only the solutions whose fuses are suitable for the motor starter
                List<FuseCombinationUnitSolution> solutionsToRemove = new List<FuseCombinationUnitSolution>();

                // Removals are collected first and applied in a second loop, because removing from
                // a List while enumerating it with foreach throws an exception.
                foreach (FuseCombinationUnitSolution theSolution in theSolutionObjectListFromCurves)
                {
                    // A solution stays when either its phase fuse or its neutral fuse is known to
                    // the motor starter data; it is removed only when neither is.
                    if (!motorStarterFuseDictionary.ContainsKey(theSolution.NeutralFuseId) && !motorStarterFuseDictionary.ContainsKey(theSolution.PhaseFuseId))
                    {
                        solutionsToRemove.Add(theSolution);
                    }
                }

                foreach (FuseCombinationUnitSolution theSolution in solutionsToRemove)
                {
                    // This removes items from the list itself. When that list came from the
                    // solution cache, the filtering also affects the cached instance.
                    theSolutionObjectListFromCurves.Remove(theSolution);
                }
            }

            if (theSolutionObjectListFromCurves != null && theSolutionObjectListFromCurves.Count > 0)
            {
                this.ComponentSizingResult.SolutionList.AddRange(theSolutionObjectListFromCurves.ToArray());

                // The first solution in the list is the preferred one, because
                // FindFuseCombinationUnitOffers already ordered the list by rating and marketing
                // criteria.
                FuseCombinationUnitSolution solution = theSolutionObjectListFromCurves.ElementAt(0);

                this.ComponentSizingResult.CurrentSolution = solution;

                // Only the messages of the chosen solution are reported; messages of the other
                // solutions stay inside those solutions.
                foreach (SizingMessage theMessage in solution.SizingMessageList)
                {
                    AddMessage(theMessage);
                }

                // The motor starter result is built from the preferred solution only, and only for
                // the motor protection application.
                if (fuseWishes.ApplicationType == IProtectApplication.FuseForMotorProtection)
                {
                    this.CreateAndCheckMotorStarterResultForFuse(fuseWishes, motorStarterFuseDictionary, solution);
                }

                if (solution != null)
                {
                    CurveController.UpdateSolutionCurve(solution, false);
                }
            }

            return isException;
        }

        /// <summary>
        /// Read the FusesBySPD for a surge arrestors application where fuse are installed in series, it is the only case where it is needed.
        ///  For all other application we directly query in the accelerator for efficiency consideration
        /// </summary>
        /// <param name="fusewishes">The fusewishes.</param>
        /// <param name="theSizedComponentId">The sizing component identifier..</param>
        /// <param name="isFixedSizing"><c>true</c> in case of a fixed device case, <c>false</c> in case of a selectable device case.</param>
        /// <returns>Updated Fuse Data</returns>
        protected List<FuseOfferMainData> ReadFuseForSurgeArrestors(FuseCombinationUnitSizingWishes fusewishes, Guid theSizedComponentId, bool isFixedSizing)
        {
            return FuseCombinationUnitRuntimeDatabase.GetFuseCombinationFromBySPDToFuseLink(fusewishes);
        }

        /// <summary>
        /// Collects all fuse combination units and filters with wish parameter.
        /// </summary>
        /// <param name="theSizedComponentId">The sizing component identifier..</param>
        /// <param name="wishes">The wishes.</param>
        /// <param name="isFixedSizing"><c>true</c> in case of a fixed device case, <c>false</c> in case of a selectable device case.</param>
        /// <returns>
        /// Filtered fuse combination unit solutions based on fuse and fuse carrier values filtered by wishes.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">If any parameter is null.</exception>
        public List<FuseCombinationUnitSolution> FindFuseCombinationUnitOffers(FuseCombinationUnitSizingWishes wishes, Guid theSizedComponentId, bool isFixedSizing)
        {
            // ToDictionary throws on two polarities with the same pole name, so each pole may
            // appear only once in the main list and once in the alternative list. A null
            // alternative list becomes an empty dictionary, so later lookups need no null check.
            var mainPolarityList = wishes.PolarityList.ToDictionary(polarity => polarity.Pole.ToString(), polarity => polarity);
            var alternatePolarityList = wishes.PolarityListAlternative == null ? new Dictionary<string, PolarityForSizing>() : wishes.PolarityListAlternative.ToDictionary(polarity => polarity.Pole.ToString(), polarity => polarity);
            
            if (wishes == null)
            {
                throw new ArgumentNullException("wishes");
            }

            List<FuseCombinationUnitSolution> theSolutionObjectList = new List<FuseCombinationUnitSolution>();

            SizingFuseInformation thePhaseSizingFuseInformation = new SizingFuseInformation();
            SizingFuseInformation theNeutralSizingFuseInformation = new SizingFuseInformation();
            SizingFuseCarrierInformation theSizingFuseCarrierInformation = new SizingFuseCarrierInformation();

            //// 1 - Verification of inputs
            VerifyInputData(wishes);

            //// 2 - Reading all Fuse and filtering
            if (this.SizingTracking != null)
            {
                this.SizingTracking.StartTracking("FTotal_Alone");
            }

            bool mustFindNeutralOffer = false;
            bool findError = this.FindFuseAloneOffers(wishes, theSizedComponentId, true, thePhaseSizingFuseInformation, isFixedSizing);

            if (!findError && thePhaseSizingFuseInformation.ResultFuseOfferMainDataList.Any())
            {
                // A neutral is sized only when its current is above 0.1 A. A neutral current at or
                // below that threshold means no neutral fuse is sought.
                if (wishes.ISizeNeutral > 0.1 && wishes.PolarityList != null)
                {
                    // A single-phase circuit needs its own neutral fuse only for the 4P4f
                    // polarity. A three-phase circuit needs one for 4P4f, 3P3f or 2P2f. In both
                    // cases the main and the alternative polarity lists are checked.
                    if (wishes.Polarity == PolarityEnumeration.Monophased)
                    {
                        if (mainPolarityList.ContainsKey("4P4f")
                        || (wishes.PolarityListAlternative != null && alternatePolarityList.ContainsKey("4P4f")))
                        {
                            mustFindNeutralOffer = true;
                        }
                    }

                    if (wishes.Polarity == PolarityEnumeration.Triphased)
                    {
                        if (mainPolarityList.ContainsKey("4P4f")
                        || mainPolarityList.ContainsKey("3P3f")
                        || mainPolarityList.ContainsKey("2P2f")
                        || (wishes.PolarityListAlternative != null
                            && (alternatePolarityList.ContainsKey("4P4f")
                                || alternatePolarityList.ContainsKey("3P3f")
                                || alternatePolarityList.ContainsKey("2P2f"))))
                        {
                            mustFindNeutralOffer = true;
                        }
                    }
                }

                if (mustFindNeutralOffer)
                {
                    // In fixed sizing, a neutral that needs a fuse but has no positive neutral
                    // rating filter cannot be chosen. A message is raised in its place, and it
                    // goes to the carrier information, where it reaches the output only through
                    // the carrier messages.
                    if (isFixedSizing && wishes.NeutralFuseRatingFilter <= 0)
                    {
                        findError = theSizingFuseCarrierInformation.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                                                "Sizing.Fuse.ManualChoice.Error.NoNeutral",
                                                theSizedComponentId,
                                                null,
                                                ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage)), 0);
                    }
                    else
                    {
                        findError = this.FindFuseAloneOffers(wishes, theSizedComponentId, false, theNeutralSizingFuseInformation, isFixedSizing);
                    }
                }
            }

            if (!findError && thePhaseSizingFuseInformation.ResultFuseOfferMainDataList.Any())
            {
                if (mustFindNeutralOffer && theNeutralSizingFuseInformation.ResultFuseOfferMainDataList.Any())
                {
                    List<FuseOfferMainData> phaseFuseDataList = thePhaseSizingFuseInformation.ResultFuseOfferMainDataList.ToList();
                    List<FuseOfferMainData> neutralFuseDataList = theNeutralSizingFuseInformation.ResultFuseOfferMainDataList.ToList();
                    // Separate copies are filtered, so that removals never change the lists being
                    // iterated or the lists used in the existence checks.
                    List<FuseOfferMainData> finalPhaseFuseDataList = thePhaseSizingFuseInformation.ResultFuseOfferMainDataList.ToList();
                    List<FuseOfferMainData> finalNeutralFuseDataList = theNeutralSizingFuseInformation.ResultFuseOfferMainDataList.ToList();

                    // Phase and neutral must share a fuse size to be paired later. Phase fuses
                    // whose size has no neutral counterpart are therefore removed, and the next
                    // loop does the same the other way.
                    foreach (FuseOfferMainData tempoFuseData in phaseFuseDataList)
                    {
                        if (!neutralFuseDataList.Exists(sz => sz.FuseSize == tempoFuseData.FuseSize))
                        {
                            finalPhaseFuseDataList.RemoveAll(sz => sz.FuseSize == tempoFuseData.FuseSize);
                        }
                    }

                    foreach (FuseOfferMainData tempoFuseData in neutralFuseDataList)
                    {
                        if (!phaseFuseDataList.Exists(sz => sz.FuseSize == tempoFuseData.FuseSize))
                        {
                            finalNeutralFuseDataList.RemoveAll(sz => sz.FuseSize == tempoFuseData.FuseSize);
                        }
                    }

                    // no common fuse size: keep the smallest phase or neutral fuse with the greater rating for both
                    if (finalNeutralFuseDataList.Count() == 0 || finalPhaseFuseDataList.Count() == 0)
                    {
                        // First() cannot throw here, because this block is reached only when both
                        // the phase and neutral lists contain at least one fuse.
                        FuseOfferMainData smallestPhaseFuseData = phaseFuseDataList.OrderBy(fuse => fuse.Rating).First();
                        FuseOfferMainData smallestNeutralFuseData = neutralFuseDataList.OrderBy(fuse => fuse.Rating).First();

                        if (smallestPhaseFuseData.Rating >= smallestNeutralFuseData.Rating)
                        {
                            finalPhaseFuseDataList.Add(smallestPhaseFuseData);
                            finalNeutralFuseDataList.Add(smallestPhaseFuseData);
                        }
                        else
                        {
                            finalPhaseFuseDataList.Add(smallestNeutralFuseData);
                            finalNeutralFuseDataList.Add(smallestNeutralFuseData);
                        }
                    }

                    // The filtered copies replace the results, so the carrier search and the
                    // pairing step that follow see only sizes common to phase and neutral.
                    thePhaseSizingFuseInformation.ResultFuseOfferMainDataList = finalPhaseFuseDataList.ToList();
                    theNeutralSizingFuseInformation.ResultFuseOfferMainDataList = finalNeutralFuseDataList.ToList();
                }
            }

            // Fuse sizing is valid only when no step raised an exception and a phase fuse remains.
            // A neutral fuse must also remain, but only when one was required.
            bool isFuseSizingValid = !findError &&
                thePhaseSizingFuseInformation.ResultFuseOfferMainDataList.Any() &&
                (!mustFindNeutralOffer || theNeutralSizingFuseInformation.ResultFuseOfferMainDataList.Any());

            if (this.SizingTracking != null)
            {
                this.SizingTracking.EndTracking("FTotal_Alone");
            }

            if (this.SizingTracking != null)
            {
                this.SizingTracking.StartTracking("FTotal_Carrier");
            }

            // Carriers are searched only for a fuse sized together with its holder. The fuse size
            // list holds each size once, taken from both phase and neutral results.
            if (!wishes.IsFuseSizedAlone && isFuseSizingValid)
            {
                List<string> fuseSizeList = thePhaseSizingFuseInformation.ResultFuseOfferMainDataList.Select(fuseData => fuseData.FuseSize).ToList();

                if (mustFindNeutralOffer)
                {
                    fuseSizeList.AddRange(theNeutralSizingFuseInformation.ResultFuseOfferMainDataList.Select(fuseData => fuseData.FuseSize));
                }

                fuseSizeList = fuseSizeList.Distinct().ToList();

                // Carrier steps start at 100, so their step numbers never collide with the fuse
                // steps, which start at 0.
                findError = this.FindFuseCarrierOffers(wishes, mainPolarityList, alternatePolarityList, theSizedComponentId, 100, fuseSizeList, theSizingFuseCarrierInformation, isFixedSizing);
            }

            // When the fuse is sized alone, no carrier is needed, so an empty carrier list does
            // not invalidate the sizing.
            bool isFuseCarrierSizingValid = !findError && isFuseSizingValid &&
                (wishes.IsFuseSizedAlone || theSizingFuseCarrierInformation.ResultFuseCarrierOfferMainDataList.Any());

            if (this.SizingTracking != null)
            {
                this.SizingTracking.EndTracking("FTotal_Carrier");
            }

            if (this.SizingTracking != null)
            {
                this.SizingTracking.StartTracking("FTotal_Solution");
            }

            bool isSameSizingCurrent = false;
            bool isPhaseCurrentGreater = true;

            if (isFuseSizingValid && isFuseCarrierSizingValid)
            {
                // Phase and neutral currents count as the same when they differ by less than 1 %
                // of the phase current. For example, 100 A and 99.5 A give 0.5 %, so they are the
                // same. Both currents must be non-zero; the phase current is checked before it is
                // used as the divisor.
                if (wishes.ISizePhase != 0 && wishes.ISizeNeutral != 0 && Math.Abs((wishes.ISizePhase - wishes.ISizeNeutral) / wishes.ISizePhase) < 0.01)
                {
                    isSameSizingCurrent = true;
                }

                // When the currents are equal, the phase is treated as the greater side, so the
                // neutral rating must not exceed the phase rating.
                if (wishes.ISizePhase < wishes.ISizeNeutral)
                {
                    isPhaseCurrentGreater = false;
                }

                // The phase and neutral lists are both capped at the larger of their two minimum
                // ratings, so a pairing never needs a fuse far above what either side requires.
                // For example, if the smallest phase rating is 63 A and the smallest neutral
                // rating is 80 A, the cap is 80 A and any phase or neutral fuse above 80 A is
                // dropped.
                double greaterBetweenMinPhaseAndMinRating = thePhaseSizingFuseInformation.ResultFuseOfferMainDataList.Min(offer => offer.Rating);

                if (theNeutralSizingFuseInformation.ResultFuseOfferMainDataList.Any())
                {
                    double minNeutralRating = theNeutralSizingFuseInformation.ResultFuseOfferMainDataList.Min(offer => offer.Rating);

                    if (greaterBetweenMinPhaseAndMinRating < minNeutralRating)
                    {
                        greaterBetweenMinPhaseAndMinRating = minNeutralRating;
                    }
                }

                // Ratings equal to the cap are kept on both sides, so a phase and a neutral fuse
                // of the same rating can still be paired.
                thePhaseSizingFuseInformation.ResultFuseOfferMainDataList = thePhaseSizingFuseInformation.ResultFuseOfferMainDataList.Where(fuseOfferData => fuseOfferData.Rating <= greaterBetweenMinPhaseAndMinRating);
                theNeutralSizingFuseInformation.ResultFuseOfferMainDataList = theNeutralSizingFuseInformation.ResultFuseOfferMainDataList.Where(fuseOfferData => fuseOfferData.Rating <= greaterBetweenMinPhaseAndMinRating);

                Dictionary<string, bool> addedFuseKeys = new Dictionary<string, bool>();

                foreach (FuseOfferMainData phaseFuseOfferData in thePhaseSizingFuseInformation.ResultFuseOfferMainDataList)
                {
                    FuseCombinationUnitSolution theFuseCombinationUnitSolution = null;

                    // When there is no neutral list, each phase fuse makes a solution on its own,
                    // with a null neutral fuse.
                    if (theNeutralSizingFuseInformation.ResultFuseOfferMainDataList.Any())
                    {
                        foreach (FuseOfferMainData neutralFuseOfferData in theNeutralSizingFuseInformation.ResultFuseOfferMainDataList)
                        {
                            // A phase and a neutral fuse are paired only when type, technology and
                            // size all match, because both must sit in the same carrier.
                            if (neutralFuseOfferData.FuseType == phaseFuseOfferData.FuseType &&
                              neutralFuseOfferData.FuseTechnology == phaseFuseOfferData.FuseTechnology &&
                              neutralFuseOfferData.FuseSize == phaseFuseOfferData.FuseSize)
                            {
                                // The key groups pairings by fuse type, technology and size,
                                // without rating. This lets the same-current rule below limit how
                                // many pairings one size may produce.
                                string fuseKey = phaseFuseOfferData.FuseType.ToString() + "_" + phaseFuseOfferData.FuseTechnology.ToString() + "_" + phaseFuseOfferData.FuseSize;

                                // The neutral fuse may not be rated above the phase fuse when the
                                // phase current is greater, and may not be rated below it
                                // otherwise.
                                if ((isPhaseCurrentGreater && neutralFuseOfferData.Rating <= phaseFuseOfferData.Rating)
                                    || (!isPhaseCurrentGreater && neutralFuseOfferData.Rating >= phaseFuseOfferData.Rating))
                                {
                                    // With equal phase and neutral currents, only the first
                                    // pairing of a given type, technology and size is accepted,
                                    // plus any pairing whose two ratings are identical. With
                                    // different currents, every pairing that respects the rating
                                    // order is accepted.
                                    if (!isSameSizingCurrent || !addedFuseKeys.ContainsKey(fuseKey) || neutralFuseOfferData.Rating == phaseFuseOfferData.Rating)
                                    {
                                        //////////////////////////////////////////////////////////////////
                                        // 6 - Fuse Carrier sizing
                                        //////////////////////////////////////////////////////////////////

                                        // find fuse carrier reference that match with the needed fuse reference dimensions
                                        List<FuseCarrierOfferMainData> theFuseCarrierOfferMainDataList =
                                            SelectFuseCarrierForFuse(wishes.Voltage, wishes.ISize, theSizingFuseCarrierInformation, phaseFuseOfferData);

                                        //////////////////////////////////////////////////////////////////
                                        // 7 - add the combination unit in the result collection
                                        //////////////////////////////////////////////////////////////////

                                        if (!wishes.IsFuseSizedAlone)
                                        {
                                            AddFuseFuseCarrierSolution(
                                                wishes,
                                                theSolutionObjectList,
                                                thePhaseSizingFuseInformation,
                                                theNeutralSizingFuseInformation,
                                                phaseFuseOfferData,
                                                theFuseCombinationUnitSolution,
                                                neutralFuseOfferData,
                                                theFuseCarrierOfferMainDataList,
                                                mainPolarityList);
                                        }
                                        else
                                        {
                                            AddFuseFuseCarrierSolution(
                                                wishes,
                                                theSolutionObjectList,
                                                thePhaseSizingFuseInformation,
                                                theNeutralSizingFuseInformation,
                                                phaseFuseOfferData,
                                                theFuseCombinationUnitSolution,
                                                neutralFuseOfferData,
                                                (FuseCarrierOfferMainData)null,
                                                mainPolarityList); // device sized alone case
                                        }

                                        // The key is recorded after the solution is added, so the
                                        // same-current rule compares against pairings already
                                        // accepted, not the one being tested.
                                        if (!addedFuseKeys.ContainsKey(fuseKey))
                                        {
                                            addedFuseKeys.Add(fuseKey, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // find fuse carrier reference that match with the needed fuse reference dimensions
                        List<FuseCarrierOfferMainData> theFuseCarrierOfferMainDataList =
                            SelectFuseCarrierForFuse(
                            wishes.Voltage,
                            wishes.ISize,
                            theSizingFuseCarrierInformation,
                            phaseFuseOfferData);

                        if (!wishes.IsFuseSizedAlone)
                        {
                            AddFuseFuseCarrierSolution(
                                wishes,
                                theSolutionObjectList,
                                thePhaseSizingFuseInformation,
                                theNeutralSizingFuseInformation,
                                phaseFuseOfferData,
                                theFuseCombinationUnitSolution,
                                null,
                                theFuseCarrierOfferMainDataList,
                                mainPolarityList);
                        }
                        else
                        {
                            AddFuseFuseCarrierSolution(
                                wishes,
                                theSolutionObjectList,
                                thePhaseSizingFuseInformation,
                                theNeutralSizingFuseInformation,
                                phaseFuseOfferData,
                                theFuseCombinationUnitSolution,
                                null,
                                (FuseCarrierOfferMainData)null,
                                mainPolarityList); // device sized alone case
                        }
                    }
                }

                if (!wishes.IsFuseSizedAlone)
                {
                    this.AddMessage(theSizingFuseCarrierInformation.SizingMessageList);
                }
            }
            else
            {
                this.AddMessage(thePhaseSizingFuseInformation.SizingMessageList);
                this.AddMessage(theNeutralSizingFuseInformation.SizingMessageList);

                if (!wishes.IsFuseSizedAlone)
                {
                    this.AddMessage(theSizingFuseCarrierInformation.SizingMessageList);
                }
            }

            // 8 - order result list
            theSolutionObjectList = theSolutionObjectList.OrderBy(solution => solution.PhaseRating).ThenBy(solution => solution.NeutralRating).ThenBy(solution => solution.FuseCarrierMarketingOrder).
                                                                                            ThenBy(solution => solution.FuseType).ThenBy(solution => solution.FuseTechnology).
                                                                                            ThenBy(solution => solution.MarketingOrder).ThenBy(solution => solution.FuseCarrierRatingMax).ToList();

            if (this.SizingTracking != null)
            {
                this.SizingTracking.EndTracking("FTotal_Solution");
            }

            return theSolutionObjectList;
        }

        private static void AddFuseFuseCarrierSolution(
            FuseCombinationUnitSizingWishes wishes,
            List<FuseCombinationUnitSolution> fuseSolutionList,
            SizingFuseInformation thePhaseSizingFuseInformation,
            SizingFuseInformation theNeutralSizingFuseInformation,
            FuseOfferMainData phaseFuseOfferData,
            FuseCombinationUnitSolution theFuseCombinationUnitSolution,
            FuseOfferMainData neutralFuseOfferData,
            List<FuseCarrierOfferMainData> theFuseCarrierOfferMainDataList,
            Dictionary<string, PolarityForSizing> mainPolarityList)
        {
            // One solution is produced for each suitable carrier. An empty carrier list therefore
            // adds no solution for this fuse.
            foreach (FuseCarrierOfferMainData theFuseCarrierOfferMainDataSolution in theFuseCarrierOfferMainDataList)
            {
                AddFuseFuseCarrierSolution(
                    wishes,
                    fuseSolutionList,
                    thePhaseSizingFuseInformation,
                    theNeutralSizingFuseInformation,
                    phaseFuseOfferData,
                    theFuseCombinationUnitSolution,
                    neutralFuseOfferData,
                    theFuseCarrierOfferMainDataSolution,
                    mainPolarityList);
            }
        }

        private static FuseCombinationUnitSolution AddFuseFuseCarrierSolution(
            FuseCombinationUnitSizingWishes wishes,
            List<FuseCombinationUnitSolution> fuseSolutionList,
            SizingFuseInformation thePhaseSizingFuseInformation,
            SizingFuseInformation theNeutralSizingFuseInformation,
            FuseOfferMainData phaseFuseOfferData,
            FuseCombinationUnitSolution theFuseCombinationUnitSolution,
            FuseOfferMainData neutralFuseOfferData,
            FuseCarrierOfferMainData theFuseCarrierOfferMainDataSolution,
            Dictionary<string, PolarityForSizing> mainPolarityList)
        {
            //////////////////////////////////////////////////////////////////
            // 7 - add the combination unit in the result collection
            //////////////////////////////////////////////////////////////////
            theFuseCombinationUnitSolution =
                FuseCombinationUnitSizingController.ConvertFuseCombinationUnitDataToFuseCombinationUnitSolution(
                    phaseFuseOfferData, neutralFuseOfferData, theFuseCarrierOfferMainDataSolution, wishes, mainPolarityList.Count != 0 ? mainPolarityList.First().Value : null);

            // Every combination gets a copy of all neutral messages and then all phase messages,
            // so each solution carries the full fuse sizing history.
            theFuseCombinationUnitSolution.SizingMessageList.AddRange(theNeutralSizingFuseInformation.SizingMessageList);
            theFuseCombinationUnitSolution.SizingMessageList.AddRange(thePhaseSizingFuseInformation.SizingMessageList);
            fuseSolutionList.Add(theFuseCombinationUnitSolution);

            return theFuseCombinationUnitSolution;
        }

        /// <summary>
        /// Selects the fuse carrier for fuse.
        /// </summary>
        /// <param name="theVoltage">The the voltage.</param>
        /// <param name="sizingCurrent">The sizing current.</param>
        /// <param name="theSizingFuseCarrierInformation">The sizing fuse carrier information.</param>
        /// <param name="fuseOfferMainData">The fuse offer main data.</param>
        /// <returns>
        /// Return filterded list of <see cref="FuseCarrierOfferMainData" />.
        /// </returns>
        private static List<FuseCarrierOfferMainData> SelectFuseCarrierForFuse(double theVoltage, double sizingCurrent, SizingFuseCarrierInformation theSizingFuseCarrierInformation, FuseOfferMainData fuseOfferMainData)
        {
            List<FuseCarrierOfferMainData> theFuseCarrierOfferMainDataList = new List<FuseCarrierOfferMainData>();
            FuseOfferMainData theFuseOfferMainDataCopy = fuseOfferMainData;

            // A carrier is kept for this fuse only when it accepts the exact type, technology and
            // size of the fuse at the wished voltage and sizing current.
            foreach (FuseCarrierOfferMainData fuseCarrierOfferMainData in theSizingFuseCarrierInformation.ResultFuseCarrierOfferMainDataList)
            {
                // keep the fuse carrier when it supports the fuse size for the voltage and the current
                List<FuseCarrierSizeVoltageRating> sizeList = fuseCarrierOfferMainData.FuseTypeTechnoSizeVoltageRatingDictionary.FilterWith(theFuseOfferMainDataCopy.FuseType, theFuseOfferMainDataCopy.FuseTechnology, new List<string> { theFuseOfferMainDataCopy.FuseSize }, theVoltage, sizingCurrent);

                if (sizeList.Any())
                {
                    theFuseCarrierOfferMainDataList.Add(fuseCarrierOfferMainData);
                }
            }

            return theFuseCarrierOfferMainDataList;
        }

        /// <summary>
        /// Find and filter fuse carriers from FuseCarrierOfferMainData.
        /// </summary>
        /// <param name="wishes">The wishes.</param>
        /// <param name="mainPolarityList">The main polarity list.</param>
        /// <param name="alternatePolarityList">The alternate polarity list.</param>
        /// <param name="theSizedComponentId">The sizing component identifier..</param>
        /// <param name="sizingStepNumber">Numeric value which represents algorithm step.</param>
        /// <param name="theFuseSizeList">Fuse sizes which will filter Fuse Carriers List.</param>
        /// <param name="theSizingFuseCarrierInformation">Fuse Carrier main data.</param>
        /// <param name="isFixedSizing"><c>true</c> in case of a fixed device case, <c>false</c> in case of a selectable device case.</param>
        /// <returns>
        /// True in case of exception, false otherwise.
        /// </returns>
        private bool FindFuseCarrierOffers(FuseCombinationUnitSizingWishes wishes, Dictionary<string, PolarityForSizing> mainPolarityList,
            Dictionary<string, PolarityForSizing> alternatePolarityList, Guid theSizedComponentId, int sizingStepNumber, List<string> theFuseSizeList,
            SizingFuseCarrierInformation theSizingFuseCarrierInformation, bool isFixedSizing)
        {
            bool theTmpResult = false;
            bool anyError = false;
            // The carrier catalogue is prefiltered by the wished voltage. An empty result stops
            // every later carrier step.
            List<FuseCarrierOfferMainData> theResultFuseCarrierOfferMainDataList = FuseCombinationUnitRuntimeDatabase.ReadFuseCarrierOfferDataFilteredByVoltage(wishes.Voltage, -1);

            if (this.SizingTracking != null)
            {
                this.SizingTracking.StartTracking("FCVoltage");
            }

            //// FC voltage value
            IEnumerable<FuseCarrierOfferMainData> fuseCarrierOfferMainDataList = theResultFuseCarrierOfferMainDataList.ToList();
            if (!fuseCarrierOfferMainDataList.Any())
            {
                anyError = theSizingFuseCarrierInformation.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                        isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseForVoltage" : "Sizing.Fuse.Error.NoFuseForVoltage",
                        theSizedComponentId,
                        null,
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage)), sizingStepNumber);

                theTmpResult = true;
                NoDataRemainAfterRangeStep(" fuse carrier voltage ", sizingStepNumber);
            }

            if (this.SizingTracking != null)
            {
                this.SizingTracking.EndTracking("FCVoltage");
            }

            // The range, designation and polarity filters share one step number. Only the
            // increments between filter groups move the step forward.
            sizingStepNumber++;

            //// FC Range filter part
            if (!theTmpResult && !String.IsNullOrEmpty(wishes.FuseCarrierRangeFilter))
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FCRange");
                }

                // Each filter stacks a deferred Where on the previous one. The Any() call after it
                // evaluates the whole chain, so an empty result is detected at the step that
                // caused it.
                fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList.Where(
                    fuseCarrierData => fuseCarrierData.FuseCarrierRange == wishes.FuseCarrierRangeFilter);

                if (!fuseCarrierOfferMainDataList.Any())
                {
                    anyError = theSizingFuseCarrierInformation.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                           isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseCarrierForFuseCarrierRange" : "Sizing.Fuse.Error.NoFuseCarrierForFuseCarrierRange",
                           theSizedComponentId,
                           null,
                           ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                           ElectricalPropertyBuilder.Build(wishes.FuseCarrierRangeFilter, Power10Ratio.Value, MksaUnit.NoUnit)), sizingStepNumber);

                    theTmpResult = true;
                    NoDataRemainAfterRangeStep(" fuse carrier range ", sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FCRange");
                }
            }

            //// FC DESIGNATION
            if (!theTmpResult && !String.IsNullOrEmpty(wishes.FuseCarrierDesignationFilter))
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FCDesignation");
                }

                fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList.Where(
                    fuseCarrierData => fuseCarrierData.FuseCarrierDesignation == wishes.FuseCarrierDesignationFilter);

                if (!fuseCarrierOfferMainDataList.Any())
                {
                    anyError = theSizingFuseCarrierInformation.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                           isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseCarrierForFuseCarrierDesignation" : "Sizing.Fuse.Error.NoFuseCarrierForFuseCarrierDesignation",
                           theSizedComponentId,
                           null,
                           ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                           ElectricalPropertyBuilder.Build(wishes.FuseCarrierRangeFilter ?? "null", Power10Ratio.Value, MksaUnit.NoUnit),
                           ElectricalPropertyBuilder.Build(wishes.FuseCarrierDesignationFilter, Power10Ratio.Value, MksaUnit.NoUnit)),
                           sizingStepNumber);

                    theTmpResult = true;
                    NoDataRemainAfterRangeStep(" fuse carrier range ", sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FCDesignation");
                }
            }

            //// FC POLARITY FILTER
            if (!theTmpResult && wishes.FuseCarrierPolarityFilter != null)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FCPolariy");
                }

                fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList.Where(
                    fuseCarrierData => fuseCarrierData.Polarity == wishes.FuseCarrierPolarityFilter);

                if (!fuseCarrierOfferMainDataList.Any())
                {
                    anyError = theSizingFuseCarrierInformation.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                           isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseCarrierForFuseCarrierPolarity" : "Sizing.Fuse.Error.NoFuseCarrierForFuseCarrierPolarity",
                           theSizedComponentId,
                           null,
                           ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                           ElectricalPropertyBuilder.Build(wishes.FuseCarrierRangeFilter ?? "null", Power10Ratio.Value, MksaUnit.NoUnit),
                           ElectricalPropertyBuilder.Build(wishes.FuseCarrierDesignationFilter ?? "null", Power10Ratio.Value, MksaUnit.NoUnit),
                           ElectricalPropertyBuilder.Build(wishes.FuseCarrierPolarityFilter, Power10Ratio.Value, MksaUnit.NoUnit)), sizingStepNumber);

                    theTmpResult = true;
                    NoDataRemainAfterRangeStep(" fuse carrier polarity ", sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FCPolariy");
                }
            }

            sizingStepNumber++;

            //// Fuse Technology Filter
            if (!theTmpResult && wishes.FuseTechnology != FuseTechnologyTypeOf.UnknownType)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FCTechno");
                }

                fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList.Where(
                   fuseCarrierData => fuseCarrierData.FuseTechnology == wishes.FuseTechnology);

                if (!fuseCarrierOfferMainDataList.Any())
                {
                    anyError = theSizingFuseCarrierInformation.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                           isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseCarrierForFuseTechnology" : "Sizing.Fuse.Error.NoFuseCarrierForFuseTechnology",
                           theSizedComponentId,
                           null,
                           ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                           ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit)), sizingStepNumber);

                    theTmpResult = true;
                    NoDataRemainAfterRangeStep(" fuse technology ", sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FCTechno");
                }
            }

            sizingStepNumber++;

            //// Fuse Application Filter
            if (!theTmpResult)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FCAppli");
                }

                fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList.Where(
                    fuseCarrierData => fuseCarrierData.ApplicationTypeDictionary.ContainsKey(wishes.ApplicationType));

                if (!fuseCarrierOfferMainDataList.Any())
                {
                    anyError = theSizingFuseCarrierInformation.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                           isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseCarrierForApplicationType" : "Sizing.Fuse.Error.NoFuseCarrierForApplicationType",
                           theSizedComponentId,
                           null,
                           ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                           ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                           ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.NoUnit)), sizingStepNumber);

                    theTmpResult = true;
                    NoDataRemainAfterRangeStep(" fuse application ", sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FCAppli");
                }
            }

            sizingStepNumber++;

            //// Filter with Fuse Rating with sizing Current and Fuse Size Filter
            double fuseCarrierIdim = wishes.ISize;

            if (!theTmpResult)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FCRating");
                }

                // An unknown fuse type means any type. The overload without a type is then used,
                // so the carrier only has to accept one of the fuse sizes at the technology,
                // voltage and current.
                if (wishes.FuseType == FuseTypeOf.UnknownType)
                {
                    fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList.Where(
                    fuseCarrierData => fuseCarrierData.FuseTypeTechnoSizeVoltageRatingDictionary.FilterWith(wishes.FuseTechnology, theFuseSizeList, wishes.Voltage, fuseCarrierIdim).Any());
                }
                else
                {
                    fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList.Where(
                    fuseCarrierData => fuseCarrierData.FuseTypeTechnoSizeVoltageRatingDictionary.FilterWith(wishes.FuseType, wishes.FuseTechnology, theFuseSizeList, wishes.Voltage, fuseCarrierIdim).Any());
                }

                if (!fuseCarrierOfferMainDataList.Any())
                {
                    anyError = isFixedSizing ? theSizingFuseCarrierInformation.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                        "Sizing.Fuse.ManualChoice.Error.NoFuseCarrierForFuseSize",
                        theSizedComponentId,
                        null,
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.FuseSizeFilter, Power10Ratio.Value, MksaUnit.NoUnit)), sizingStepNumber) : theSizingFuseCarrierInformation.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                           "Sizing.Fuse.Error.NoFuseCarrierForFuseSize",
                           theSizedComponentId,
                           null,
                           ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                           ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                           ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.NoUnit),
                           ElectricalPropertyBuilder.Build(SizingController.ConvertListStringToString(theFuseSizeList.ToList()), Power10Ratio.Value, MksaUnit.NoUnit)), sizingStepNumber);

                    theTmpResult = true;
                    NoDataRemainAfterRangeStep(" fuse size ", sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FCRating");
                }
            }

            sizingStepNumber++;

            Dictionary<String, PolarityForSizing> currentPolarity = null;

            //// FC POLARITY
            if (!theTmpResult)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FCPolarity");
                }

                currentPolarity = mainPolarityList;
                // The main polarities are tried first. If no carrier matches them, the alternative
                // list is used when present, and a warning names the first fitting polarity. The
                // error appears only when neither list matches.
                IEnumerable<FuseCarrierOfferMainData> tempoList = fuseCarrierOfferMainDataList.Where(
                       fuseCarrierData => mainPolarityList.ContainsKey(fuseCarrierData.Polarity.ToString()));

                if (!tempoList.Any())
                {
                    if (wishes.PolarityListAlternative != null)
                    {
                        // currentPolarity follows whichever list produced the carriers, so the
                        // polarity order assigned later comes from that same list.
                        currentPolarity = alternatePolarityList;
                        fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList.Where(
                        fuseCarrierData => alternatePolarityList.ContainsKey(fuseCarrierData.Polarity.ToString()));
                    }
                    else
                    {
                        fuseCarrierOfferMainDataList = tempoList;
                    }

                    if (!fuseCarrierOfferMainDataList.Any())
                    {
                        anyError = theSizingFuseCarrierInformation.Add(this.GenerateMessage(InternationalIecDictionaryAccessor.Instance,
                                isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseCarrierForPoleNumbers" : "Sizing.Fuse.Error.NoFuseCarrierForPoleNumbers",
                                theSizedComponentId,
                                null,
                                MessageType.Error,
                                ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                                ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                                ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.NoUnit),
                                ElectricalPropertyBuilder.Build(SizingController.ConvertListStringToString(theFuseSizeList.ToList()), Power10Ratio.Value, MksaUnit.NoUnit),
                                ElectricalPropertyBuilder.Build(SizingController.ConvertListPolaritiesToString(mainPolarityList.Values.ToList()), Power10Ratio.Value, MksaUnit.NoUnit)), sizingStepNumber);

                        theTmpResult = true;
                        NoDataRemainAfterRangeStep(" fuse polarity list ", sizingStepNumber);
                    }
                    else
                    {
                        Polarity thereFuseCarrierPolarity = fuseCarrierOfferMainDataList.First().Polarity;
                        anyError = theSizingFuseCarrierInformation.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                             "Sizing.Fuse.Warning.PoleNumbers",
                             theSizedComponentId,
                            null,
                             ElectricalPropertyBuilder.Build(SizingController.ConvertListPolaritiesToString(mainPolarityList.Values.ToList())),
                             ElectricalPropertyBuilder.Build(thereFuseCarrierPolarity, Power10Ratio.Value, MksaUnit.NoUnit)), sizingStepNumber);
                    }
                }
                else
                {
                    fuseCarrierOfferMainDataList = tempoList;
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FCPolarity");
                }
            }

            sizingStepNumber++;

            //// Ip/Icm/Ik verification
            if (!theTmpResult)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FCIcm");
                }

                // The peak current is derived from the maximum short-circuit current. Each carrier
                // receives the first making capacity its data gives for this voltage and peak
                // current.
                double ipCurrent = SizingController.CalculateIpCurrent(wishes.Ikmax);

                foreach (FuseCarrierOfferMainData fuseCarrierData in fuseCarrierOfferMainDataList)
                {
                    // These assignments change the carrier data objects themselves, so the values
                    // stay on the objects after the method returns.
                    fuseCarrierData.IcmForVoltage = fuseCarrierData.FuseCarrierDesignationVoltageIcmDictionary.GetFirstIcmWith(wishes.Voltage, ipCurrent);
                    fuseCarrierData.Ip = ipCurrent;
                }

                // A non-positive making capacity means the carrier data gives none for this
                // voltage and peak current, so that carrier is discarded.
                fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList.Where(
                    fuseCarrierData => fuseCarrierData.IcmForVoltage > 0);

                if (!fuseCarrierOfferMainDataList.Any())
                {
                    anyError = isFixedSizing ? theSizingFuseCarrierInformation.Add(this.GenerateMessage(InternationalIecDictionaryAccessor.Instance,
                            "Sizing.Fuse.ManualChoice.Error.NoFuseCarrierForShortCircuitCurrent",
                            theSizedComponentId,
                            null,
                            MessageType.Error,
                            ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage),
                            ElectricalPropertyBuilder.Build(wishes.FuseType, Power10Ratio.Value, MksaUnit.NoUnit),
                            ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                            ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                            ElectricalPropertyBuilder.Build(wishes.ISize, Power10Ratio.Value, MksaUnit.Current),
                            ElectricalPropertyBuilder.Build(wishes.Ikmax, Power10Ratio.Kilo, MksaUnit.Current)), sizingStepNumber) : theSizingFuseCarrierInformation.Add(this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                               "Sizing.Fuse.Error.CloseCapacity",
                               theSizedComponentId,
                               null,
                               ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                               ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                               ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.NoUnit),
                               ElectricalPropertyBuilder.Build(SizingController.ConvertListStringToString(theFuseSizeList.ToList()), Power10Ratio.Value, MksaUnit.NoUnit),
                               ElectricalPropertyBuilder.Build(SizingController.ConvertListPolaritiesToString(mainPolarityList.Values.ToList()), Power10Ratio.Value, MksaUnit.NoUnit),
                               ElectricalPropertyBuilder.Build(ipCurrent, Power10Ratio.Kilo, MksaUnit.Current)), sizingStepNumber);

                    theTmpResult = true;
                    NoDataRemainAfterRangeStep(" fuse close capacity ", sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FCIcm");
                }
            }

            sizingStepNumber++;

            //// Keep the fuse Carrier Range
            if (!theTmpResult)
            {
                // For each carrier range, only the carriers with the smallest MinRatingMax in that
                // range are kept. For example, a range holding carriers with 125 A and 250 A keeps
                // only the 125 A carrier; the other ranges are handled separately.
                Dictionary<string, double> fuseCarrierRangeMax = new Dictionary<string, double>();

                foreach (FuseCarrierOfferMainData fuseCarrierOfferMainData in fuseCarrierOfferMainDataList)
                {
                    if (fuseCarrierRangeMax.ContainsKey(fuseCarrierOfferMainData.FuseCarrierRange))
                    {
                        if (fuseCarrierRangeMax[fuseCarrierOfferMainData.FuseCarrierRange] > fuseCarrierOfferMainData.MinRatingMax)
                        {
                            fuseCarrierRangeMax[fuseCarrierOfferMainData.FuseCarrierRange] = fuseCarrierOfferMainData.MinRatingMax;
                        }
                    }
                    else
                    {
                        fuseCarrierRangeMax.Add(fuseCarrierOfferMainData.FuseCarrierRange, fuseCarrierOfferMainData.MinRatingMax);
                    }
                }

                List<FuseCarrierOfferMainData> fuseCarrierOfferMainDataListFiltered = fuseCarrierOfferMainDataList.ToList();

                foreach (FuseCarrierOfferMainData fuseCarrierOfferMainData in fuseCarrierOfferMainDataList)
                {
                    if (fuseCarrierRangeMax[fuseCarrierOfferMainData.FuseCarrierRange] < fuseCarrierOfferMainData.MinRatingMax)
                    {
                        fuseCarrierOfferMainDataListFiltered.Remove(fuseCarrierOfferMainData);
                    }
                }

                fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataListFiltered;
            }

            //// Assign fuse polarity order
            if (currentPolarity != null)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FCPolarityOrder");
                }

                // Only carriers whose polarity is in the list in use receive its order value; the
                // others keep the order they already had.
                foreach (FuseCarrierOfferMainData fuseCarrierData in fuseCarrierOfferMainDataList)
                {
                    string tempoPolarity = fuseCarrierData.Polarity.ToString();
                    if (currentPolarity.ContainsKey(tempoPolarity))
                    {
                        fuseCarrierData.PolarityOrder = currentPolarity[tempoPolarity].Order;
                    }
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FCPolarityOrder");
                }
            }

            //// 9 - sort resulting list
            fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList
                .OrderBy(fuseCarrierData => fuseCarrierData.Polarity.ToString());

            if (this.SizingTracking != null)
            {
                this.SizingTracking.StartTracking("FCMarketingOrder");
            }

            fuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList
                .OrderBy(fuseCarrierData => fuseCarrierData.WarningCount)
                .ThenBy(fuseCarrierData => fuseCarrierData.MarketingOrder)
                .ThenBy(fuseCarrierData => fuseCarrierData.PolarityOrder);

            if (this.SizingTracking != null)
            {
                this.SizingTracking.EndTracking("FCMarketingOrder");
            }

            // The result is materialised here, so the deferred filters are not run again each time
            // the list is read later.
            theSizingFuseCarrierInformation.ResultFuseCarrierOfferMainDataList = fuseCarrierOfferMainDataList.ToList();

            return anyError;
        }

        private bool FindFuseAloneOffers(FuseCombinationUnitSizingWishes wishes, Guid theSizedComponentId, bool phaseSizing, SizingFuseInformation theSizingFuseInformation, bool isFixedSizing)
        {
            //// 1 - FUSE SEARCH PART
            List<FuseOfferMainData> theResultFuseOfferMainDataList = null;
            int sizingStepNumber = 0;
            bool anyError = false;

            theResultFuseOfferMainDataList = FuseCombinationUnitRuntimeDatabase.ReadFuseOfferData(-1, -1);

            // The step count starts at 0, so this branch always runs.
            if (sizingStepNumber == 0)
            {
                anyError = FindFuseAlonePhaseOrNeutralOffers(
                    wishes, theSizedComponentId, 0, phaseSizing, theResultFuseOfferMainDataList, theSizingFuseInformation, isFixedSizing);
            }

            return anyError;
        }

        /// <summary>
        /// Find and filter fuse offers from FuseOfferMainData.
        /// </summary>
        /// <param name="wishes">The wishes.</param>
        /// <param name="theSizedComponentId">The sizing component identifier.</param>
        /// <param name="sizingStepNumber">Numeric value which represents algorithm step.</param>
        /// <param name="phaseSizing"><c>true</c> in case of a phase sizing case, <c>false</c> in case of a neutral sizing case.</param>
        /// <param name="theFuseOfferMainDataList">The fuse offer main data list from database.</param>
        /// <param name="theSizingFuseInformation">The sizing fuse information that will generated messages and filetered fuse offers.</param>
        /// <param name="isFixedSizing"><c>true</c> in case of a fixed device case, <c>false</c> in case of a selectable device case.</param>
        /// <returns>
        /// Return true if there are no more fuse to integrate as a combination unit.
        /// </returns>
        private bool FindFuseAlonePhaseOrNeutralOffers(FuseCombinationUnitSizingWishes wishes, Guid theSizedComponentId, int sizingStepNumber, bool phaseSizing, List<FuseOfferMainData> theFuseOfferMainDataList,
                                                                              SizingFuseInformation theSizingFuseInformation, bool isFixedSizing)
        {
            IEnumerable<FuseOfferMainData> tempoList = null;
            bool anyError = false;
            double fuseRatingFilter = -1;
            double sizingCurrent = 0;

            // Phase and neutral are sized by the same steps; only the sizing current and the
            // rating filter differ.
            if (phaseSizing)
            {
                sizingCurrent = wishes.ISizePhase;
                fuseRatingFilter = wishes.PhaseFuseRatingFilter;
            }
            else
            {
                sizingCurrent = wishes.ISizeNeutral;

                // -1 because, Phase may be defined and not neutral
                if (wishes.NeutralFuseRatingFilter >= 0)
                {
                    fuseRatingFilter = wishes.NeutralFuseRatingFilter;
                }
            }

            // The upper bound of the rating window is the sizing current plus an absolute margin
            // derived from that current.
            double sizingCurrentPlusMargin = sizingCurrent + FuseCombinationUnitSizingController.CalculateAbsoluteMargingValue(sizingCurrent);
            bool isException = false;
            string sizingCharacter = "(sizing " + (phaseSizing ? "phase" : "neutral") + ")";

            // *************************
            // 3 - Fuse Application Filter
            // *************************
            // if surge protection, re-read data from accelerator database because fuse are directly installed in series
            if (wishes.ApplicationType == IProtectApplication.FusesSurgeArrestorsFuses)
            {
                theFuseOfferMainDataList = ReadFuseForSurgeArrestors(wishes, theSizedComponentId, isFixedSizing);
                tempoList = theFuseOfferMainDataList.ToList();
            }
            else
            {
                tempoList = theFuseOfferMainDataList.ToList();
            }

            sizingStepNumber++;

            // The application filter applies only when overload protection is wanted. Without it,
            // the aM-type filter further on takes its place.
            if (!anyError && wishes.WantOverloadProtection)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FAppli");
                }

                tempoList = tempoList.Where(switchData => (switchData.ApplicationTypeDictionary.Keys.Contains(wishes.ApplicationType)));

                if (!tempoList.Any())
                {
                    isException = theSizingFuseInformation.Add(
                        this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                        isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseForApplication" : "Sizing.Fuse.Error.NoFuseForApplication",
                        theSizedComponentId,
                        null,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage)),
                        sizingStepNumber);

                    anyError = true;
                    NoDataRemainAfterRangeStep(" fuse no application " + sizingCharacter, sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FAppli");
                }
            }

            sizingStepNumber++;

            // *************************
            // 4 - Fuse Type Filter
            // *************************
            if (!anyError)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FType");
                }

                // An unknown wished type or technology accepts every fuse at that step.
                tempoList = tempoList.Where(switchData => (switchData.FuseType == wishes.FuseType || wishes.FuseType == FuseTypeOf.UnknownType));

                if (!tempoList.Any())
                {
                    isException = theSizingFuseInformation.Add(
                        this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                        isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseForFuseType" : "Sizing.Fuse.Error.NoFuseForFuseType",
                        theSizedComponentId,
                        null,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.FuseType, Power10Ratio.Value, MksaUnit.NoUnit)),
                        sizingStepNumber);

                    anyError = true;
                    NoDataRemainAfterRangeStep(" fuse type " + sizingCharacter, sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FType");
                }
            }

            sizingStepNumber++;

            // *************************
            // 5 - Fuse Technology Filter
            // *************************
            if (!anyError)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FTechno");
                }

                tempoList = tempoList.Where(switchData => (switchData.FuseTechnology == wishes.FuseTechnology || wishes.FuseTechnology == FuseTechnologyTypeOf.UnknownType));

                if (!tempoList.Any())
                {
                    isException = isFixedSizing ? theSizingFuseInformation.Add(
                        this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                        "Sizing.Fuse.ManualChoice.Error.NoFuseForTechnology",
                        theSizedComponentId,
                        null,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.FuseType, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit)),
                        sizingStepNumber) : theSizingFuseInformation.Add(
                        this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                        "Sizing.Fuse.Error.NoFuseForFuseTechnology",
                        theSizedComponentId,
                        null,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.FuseType, Power10Ratio.Value, MksaUnit.NoUnit)),
                        sizingStepNumber);

                    anyError = true;
                    NoDataRemainAfterRangeStep(" fuse technology " + sizingCharacter, sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FTechno");
                }
            }

            sizingStepNumber++;

            // Without overload protection, only aM fuses for coordination with a downstream
            // breaker are accepted, whatever type was wished.
            if (!anyError && !wishes.WantOverloadProtection)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FAmType");
                }

                tempoList = tempoList.Where(switchData => switchData.FuseType == FuseTypeOf.AmUsageCoordinationWithDownstreamBreaker);

                if (!tempoList.Any())
                {
                    isException = theSizingFuseInformation.Add(
                        this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                        isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseForNoOverload" : "Sizing.Fuse.Error.NoFuseForNoOverload",
                        theSizedComponentId,
                        null,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage)),
                        sizingStepNumber);

                    anyError = true;
                    NoDataRemainAfterRangeStep(" fuse overload " + sizingCharacter, sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FAmType");
                }
            }

            //// 6 - filter with Fuse Voltage
            if (!anyError)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FVoltage");
                }

                tempoList = tempoList.Where(switchData => switchData.VoltageMin <= wishes.Voltage && switchData.VoltageMax >= wishes.Voltage);

                if (!tempoList.Any())
                {
                    isException = theSizingFuseInformation.Add(
                        this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                        isFixedSizing ? "Sizing.Fuse.Error.NoFixedFuseForVoltage" : "Sizing.Fuse.Error.NoFuseForVoltage",
                        theSizedComponentId,
                        null,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.FuseType, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage)),
                        sizingStepNumber);

                    anyError = true;
                    NoDataRemainAfterRangeStep(" fuse voltage " + sizingCharacter, sizingStepNumber);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FVoltage");
                }
            }

            sizingStepNumber++;

            //// Filter with Fuse Rating with Fuse Current & FuseRating dimension
            if (!anyError)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FRatingManual");
                }

                // A non-negative rating filter means a manual choice, so only fuses with exactly
                // that rating are kept.
                if (fuseRatingFilter >= 0)
                {
                    tempoList = tempoList.Where(switchData => switchData.Rating == fuseRatingFilter);

                    if (!tempoList.Any())
                    {
                        isException = theSizingFuseInformation.Add(
                            this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                            isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseForRating" : "Sizing.Fuse.Exception.NoFuseForRating",
                            theSizedComponentId,
                            null,
                            ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage),
                            ElectricalPropertyBuilder.Build(wishes.FuseType, Power10Ratio.Value, MksaUnit.NoUnit),
                            ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                            ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                            ElectricalPropertyBuilder.Build(fuseRatingFilter, Power10Ratio.Value, MksaUnit.Current)),
                            sizingStepNumber);

                        anyError = true;
                        NoDataRemainAfterRangeStep(" fuse Id " + sizingCharacter, sizingStepNumber);
                    }
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FRatingManual");
                }
            }

            sizingStepNumber++;

            if (!anyError)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FRating");
                }

                IEnumerable<FuseOfferMainData> filteredFuseList = tempoList;
                // A fuse is kept only if its rating lies between the sizing current and the sizing
                // current plus the margin. Its declared RatingMin must not be above the upper
                // bound, and its RatingMax must not be below the sizing current. A value of -1 in
                // RatingMin or RatingMax means the catalogue gives no bound. For example, with a
                // sizing current of 100 A and a margin of 25 A, ratings from 100 A to 125 A pass,
                // and a fuse whose RatingMin is 160 A is rejected.
                tempoList = filteredFuseList.Where(fuseData => fuseData.Rating >= sizingCurrent && (fuseData.Rating <= sizingCurrentPlusMargin) && ((fuseData.RatingMin <= sizingCurrentPlusMargin) || (fuseData.RatingMin == -1)) && ((fuseData.RatingMax >= sizingCurrent) || (fuseData.RatingMax == -1)));

                // When the margin window is empty, the upper rating bound is dropped. The
                // candidates are then widened to every fuse rated at least the sizing current,
                // ordered by RatingMin, so the search moves towards the closest larger offers
                // instead of failing at once.
                if (!tempoList.Any())
                {
                    // keep the fuses of the three smallest minimum ratings
                    IOrderedEnumerable<FuseOfferMainData> candidateFuseList = filteredFuseList
                        .Where(fuseData => fuseData.Rating >= sizingCurrent && ((fuseData.RatingMax >= sizingCurrent) || (fuseData.RatingMax == -1)))
                        .OrderBy(fuseData => fuseData.RatingMin);

                    List<FuseOfferMainData> selectedFuseList = new List<FuseOfferMainData>();
                    // A value of zero in these three holders means that minimum has not been seen
                    // yet. Together they record the three smallest distinct RatingMin values met
                    // in ascending order.
                    double firstRatingMin = 0;
                    double secondRatingMin = 0;
                    double thirdRatingMin = 0;

                    foreach (FuseOfferMainData candidateFuse in candidateFuseList)
                    {
                        // The first candidate always sets the first minimum. Later candidates set
                        // the second and third minimums only when their RatingMin is strictly
                        // greater, so equal RatingMin values share one slot.
                        if (firstRatingMin == 0)
                        {
                            firstRatingMin = candidateFuse.RatingMin;
                        }
                        else if (secondRatingMin == 0 && candidateFuse.RatingMin > firstRatingMin)
                        {
                            secondRatingMin = candidateFuse.RatingMin;
                        }
                        else if (thirdRatingMin == 0 && candidateFuse.RatingMin > firstRatingMin && candidateFuse.RatingMin > secondRatingMin)
                        {
                            thirdRatingMin = candidateFuse.RatingMin;
                        }

                        // The candidates come in ascending RatingMin order, so once a value passes
                        // the third minimum, every later one does too, and the loop can stop. For
                        // example, RatingMin values 10, 10, 16, 20, 25 keep the first four fuses
                        // and stop at 25.
                        if (firstRatingMin != 0 && secondRatingMin != 0 && thirdRatingMin != 0 && candidateFuse.RatingMin > thirdRatingMin)
                        {
                            break;
                        }

                        // Every fuse whose RatingMin falls within the first three distinct values
                        // is kept, duplicates included.
                        selectedFuseList.Add(candidateFuse);
                    }

                    tempoList = selectedFuseList;
                }

                if (!tempoList.Any())
                {
                    isException = isFixedSizing ? theSizingFuseInformation.Add(
                        this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                        "Sizing.Fuse.ManualChoice.Error.NoFuseForCurrent",
                        theSizedComponentId,
                        null,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.FuseType, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.Value, MksaUnit.Current)),
                        sizingStepNumber) : theSizingFuseInformation.Add(
                        this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                        "Sizing.Fuse.Error.NoFuseForCurrent",
                        theSizedComponentId,
                        null,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.FuseType, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.Value, MksaUnit.Current)),
                        sizingStepNumber);
                    anyError = true;
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FRating");
                }
            }

            sizingStepNumber++;

            //// Filter with Fuse Ipcurrent
            if (!anyError)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FIpCurrent");
                }

                // The breaking capacity must cover the maximum short-circuit current.
                tempoList = tempoList.Where(fuseData => fuseData.BreakingCapacity >= wishes.Ikmax);

                if (!tempoList.Any())
                {
                    isException = theSizingFuseInformation.Add(
                        this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                        isFixedSizing ? "Sizing.Fuse.ManualChoice.Error.NoFuseForShortCircuitCurrent" : "Sizing.Fuse.Error.NoFuseForShortCircuitCurrent",
                        theSizedComponentId,
                        null,
                        ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(wishes.FuseType, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                        ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                        ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.Value, MksaUnit.Current),
                        ElectricalPropertyBuilder.Build(wishes.Ikmax, Power10Ratio.Kilo, MksaUnit.Current)),
                        sizingStepNumber);

                    anyError = true;
                    NoDataRemainAfterRangeStep(" fuse type " + sizingCharacter, sizingStepNumber);
                }

                if (!anyError)
                {
                    // In a TN-C-S system, the breaking capacity must also cover If2max.
                    if (wishes.Sea == SystemEarthingArrangementEnumeration.TncsSystem)
                    {
                        tempoList = tempoList.Where(fuseData => fuseData.BreakingCapacity >= wishes.If2max);
                    }

                    // This check also runs outside TN-C-S, but the list was already proven
                    // non-empty there, so it can only fail after the If2max filter.
                    if (!tempoList.Any())
                    {
                        isException = isFixedSizing ? theSizingFuseInformation.Add(
                            this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                            "Sizing.Fuse.ManualChoice.Error.NoFuseForOnePoleShortCircuitCurrent",
                            theSizedComponentId,
                            null,
                            ElectricalPropertyBuilder.Build(wishes.If2max, Power10Ratio.Kilo, MksaUnit.Current)),
                            sizingStepNumber) : theSizingFuseInformation.Add(
                            this.GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                            "Sizing.Fuse.Error.NoFuseForOnePoleShortCircuitCurrent",
                            theSizedComponentId,
                            null,
                            ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                            ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                            ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage),
                            ElectricalPropertyBuilder.Build(wishes.FuseType, Power10Ratio.Value, MksaUnit.NoUnit),
                            ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.Value, MksaUnit.Current),
                            ElectricalPropertyBuilder.Build(wishes.If2max, Power10Ratio.Kilo, MksaUnit.Current)),
                            sizingStepNumber);

                        anyError = true;
                        NoDataRemainAfterRangeStep(" fuse type " + sizingCharacter, sizingStepNumber);
                    }
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FIpCurrent");
                }
            }

            sizingStepNumber++;

            //// 8 - Ordre les offres obtenues 
            //// by multi order : (on "typology","techno")
            if (!anyError)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FOrdering");
                }

                // The offers are grouped by type and technology in ascending rating order, so that
                // consecutive fuses of the same group can be compared.
                List<FuseOfferMainData> filteredFuseDataList = tempoList.OrderBy(fuse => fuse.FuseType).ThenBy(fuse => fuse.FuseTechnology).ThenBy(fuse => fuse.Rating).ToList();

                FuseTypeOf previousType = 0;
                FuseTechnologyTypeOf previousTechno = 0;
                string previousSize = "";
                foreach (var tempoFuse in filteredFuseDataList)
                {
                    double tempoRating = tempoFuse.Rating;
                    if (previousType == tempoFuse.FuseType && previousTechno == tempoFuse.FuseTechnology && previousSize == tempoFuse.FuseSize)
                    {
                        tempoList = tempoList.Where(fuseData => fuseData.FuseType == previousType && fuseData.FuseTechnology == previousTechno && fuseData.FuseSize == previousSize && fuseData.Rating != tempoRating);
                    }
                    else
                    {
                        previousType = tempoFuse.FuseType;
                        previousTechno = tempoFuse.FuseTechnology;
                    }
                }

                // The result leaves in ascending rating order, and the later pairing and carrier
                // selection follow that order.
                tempoList = tempoList.OrderBy(fuse => fuse.Rating);

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FOrdering");
                }
            }

            sizingStepNumber++;

            //// 9 - verify that the fuses can be integrated in the busbar trunking system
            if (!anyError && !string.IsNullOrEmpty(wishes.BtsSolutionRangeName))
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("FBts");
                }

                FuseBtsIntegrationDictionary dictionaryFuseBtsIntegration = FuseCombinationUnitRuntimeDatabase.ReadFuseBtsIntegrationInformation();

                // A fuse that cannot go into the wished busbar trunking range at its rating only
                // raises a warning. The fuse stays in the result.
                foreach (FuseOfferMainData tempoFuseData in tempoList)
                {
                    string dictionaryKey = FuseBtsIntegrationDictionary.BuildFuseBtsIntegrationKey(tempoFuseData.FuseTechnology.ToString(), tempoFuseData.FuseType.ToString(), tempoFuseData.FuseSize);

                    bool isCompatible = false;

                    if (dictionaryFuseBtsIntegration.ContainsKey(dictionaryKey))
                    {
                        foreach (FuseBtsIntegration btsIntegration in dictionaryFuseBtsIntegration[dictionaryKey])
                        {
                            // A fuse counts as compatible when one entry for its technology, type
                            // and size matches all four conditions. The trunking range must match,
                            // the trunking rating must lie within the entry's bounds, and the fuse
                            // rating must not exceed the entry's maximum fuse rating.
                            if (btsIntegration.BtsRange == wishes.BtsSolutionRangeName
                                && btsIntegration.BtsRatingMin <= wishes.BtsSolutionRating
                                && btsIntegration.BtsRatingMax >= wishes.BtsSolutionRating
                                && btsIntegration.FuseRatingMax >= tempoFuseData.Rating)
                            {
                                isCompatible = true;
                                break;
                            }
                        }
                    }

                    if (!isCompatible)
                    {
                        isException = theSizingFuseInformation.Add(
                            this.GenerateSizingMessage(
                                InternationalIecDictionaryAccessor.Instance,
                                "Sizing.Fuse.Warning.FuseCannotBeIntegratedInBts",
                                theSizedComponentId,
                                null,
                                ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Value, MksaUnit.Voltage),
                                ElectricalPropertyBuilder.Build(wishes.FuseTechnology, Power10Ratio.Value, MksaUnit.NoUnit),
                                ElectricalPropertyBuilder.Build(wishes.ApplicationType, Power10Ratio.Value, MksaUnit.Voltage),
                                ElectricalPropertyBuilder.Build(wishes.FuseType, Power10Ratio.Value, MksaUnit.NoUnit),
                                ElectricalPropertyBuilder.Build(sizingCurrent, Power10Ratio.Value, MksaUnit.Current),
                                ElectricalPropertyBuilder.Build(wishes.If2max, Power10Ratio.Kilo, MksaUnit.Current),
                                ElectricalPropertyBuilder.Build(wishes.BtsSolutionRangeName, Power10Ratio.Value, MksaUnit.NoUnit)),
                            sizingStepNumber);
                    }
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("FBts");
                }
            }

            // The deferred query is stored as is, so it is evaluated each time the caller
            // enumerates it.
            theSizingFuseInformation.ResultFuseOfferMainDataList = tempoList;
            return anyError;
        }

        /// <summary>
        /// No data remain after range.
        /// </summary>
        /// <param name="stepName">Name of current algorithm step (For information purpose, technical part).</param>
        /// <param name="stepNumber">Numeric value which represents algorithm step.</param>
        /// <returns>Error message if there is no more elements after range step.</returns>
        public static String NoDataRemainAfterRangeStep(String stepName, int stepNumber)
        {
            return "No data remain after step[" + stepName + " (" + stepNumber.ToString(CultureInfo.CurrentCulture) + ")]";
        }

        /// <summary>
        /// Creates and checks motor starter result for fuse.
        /// </summary>
        /// <param name="fuseWishes">The fuse wishes.</param>
        /// <param name="motorStarterFuseDictionary">The motor starter fuse dictionary.</param>
        /// <param name="currentSolution">The current solution.</param>
        private void CreateAndCheckMotorStarterResultForFuse(ProtectionSizingWishes fuseWishes, Dictionary<int, MotorStarterData> motorStarterFuseDictionary, FuseCombinationUnitSolution currentSolution)
        {
            this.MotorStarterSizingResultGroup = CreateMotorStarterResultForFuseCombinationUnit(currentSolution, motorStarterFuseDictionary, fuseWishes.MotorStarterWishes);
        }

        #endregion

        #region Inner Classes

        /// <summary>
        /// Fuse sizing information
        /// </summary>
        private class SizingFuseInformation : SizingInformation
        {
            /// <summary>
            /// Gets or sets the result fuse offer main data list.
            /// </summary>
            /// <value>The result fuse offer main data list.</value>
            public IEnumerable<FuseOfferMainData> ResultFuseOfferMainDataList { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="SizingFuseInformation"/> class.
            /// </summary>
            public SizingFuseInformation()
            {
                // The list starts empty, so callers can call Any() and Min() guards without a null
                // check.
                this.ResultFuseOfferMainDataList = new List<FuseOfferMainData>();
            }
        }

        /// <summary>
        /// Fuse Carrier sizing information
        /// </summary>
        private class SizingFuseCarrierInformation : SizingInformation
        {
            /// <summary>
            /// Gets or sets the result fuse carrier offer main data list.
            /// </summary>
            /// <value>The result fuse carrier offer main data list.</value>
            public IEnumerable<FuseCarrierOfferMainData> ResultFuseCarrierOfferMainDataList { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="SizingFuseCarrierInformation"/> class.
            /// </summary>
            public SizingFuseCarrierInformation()
            {
                // The list starts empty, so carrier selection can enumerate it even when the
                // carrier search never ran, as when the fuse is sized alone.
                this.ResultFuseCarrierOfferMainDataList = new List<FuseCarrierOfferMainData>();
            }
        }

        /// <summary>
        /// Sizing information
        /// </summary>
        private class SizingInformation
        {
            /// <summary>
            /// Gets or sets the sizing message list.
            /// </summary>
            public List<SizingMessage> SizingMessageList { get; set; }

            /// <summary>
            /// Gets or sets the exception count.
            /// </summary>
            public int ExceptionCount { get; set; }

            /// <summary>
            /// Gets or sets the error count.
            /// </summary>
            public int ErrorCount { get; set; }

            /// <summary>
            /// Gets or sets the warning count.
            /// </summary>
            public int WarningCount { get; set; }

            /// <summary>
            /// Gets or sets the message step number.
            /// </summary>
            public int MessageStepNumber { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="SizingInformation"/> class.
            /// </summary>
            public SizingInformation()
            {
                this.SizingMessageList = new List<SizingMessage>();
            }

            /// <summary>
            /// Adds the message.
            /// </summary>
            /// <param name="theMessage">The message.</param>
            /// <param name="stepNumber">Numeric value which represents algorithm step.</param>
            /// <returns>
            /// True in case of exception, false otherwize.
            /// </returns>
            public bool Add(SizingMessage theMessage, int stepNumber)
            {
                bool isException = false;
                // Only exception messages make Add return true. Errors and warnings are counted
                // but return false, so the callers' error flags become true only for exception
                // messages.
                if (theMessage.IsException)
                {
                    this.ExceptionCount++;
                    isException = true;
                }
                else if (theMessage.IsError)
                {
                    this.ErrorCount++;
                }
                else if (theMessage.IsWarning)
                {
                    this.WarningCount++;
                }

                this.SizingMessageList.Add(theMessage);

                // MessageStepNumber keeps the highest step that produced a message, whatever order
                // messages arrive in.
                if (this.MessageStepNumber < stepNumber)
                {
                    this.MessageStepNumber = stepNumber;
                }

                return isException;
            }
        }
        #endregion
    }
}
