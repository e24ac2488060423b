#pragma warning disable 1591
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    using System.Data;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    public partial class CircuitBreakerSizingController : ElectricalEquipmentSizing.CircuitBreakerSizingController
    {
        /// <summary>
        /// Maps the modular contactor polarity to the interrupted and detected pole pairs allowed
        /// for the breaker. An unknown polarity gives null.
        /// </summary>
        private static List<Poles> getCompatiblePoles(CircuitBreakerSizingWishes cbWishes)
        {
            var contactorPolesToRuntimePolesLookup = new Dictionary<string, List<Poles>>
                                                     {
                                                         {
                                                             "OnePhase",
                                                             new List<Poles>
                                                             {
                                                                 new Poles { InterruptedPole = 1, DetectedPole = 1 },
                                                                 new Poles { InterruptedPole = 2, DetectedPole = 1 },
                                                                 new Poles { InterruptedPole = 2, DetectedPole = 2 }
                                                             }
                                                         },
                                                         {
                                                             "TwoPhases",
                                                             new List<Poles>
                                                             {
                                                                 new Poles { InterruptedPole = 2, DetectedPole = 2 }
                                                             }
                                                         },
                                                         {
                                                             "ThreePhases",
                                                             new List<Poles>
                                                             {
                                                                 new Poles { InterruptedPole = 3, DetectedPole = 3 }
                                                             }
                                                         },
                                                         {
                                                             "ThreePhasesNeutral",
                                                             new List<Poles>
                                                             {
                                                                 new Poles { InterruptedPole = 3, DetectedPole = 3 },
                                                                 new Poles { InterruptedPole = 4, DetectedPole = 3 },
                                                                 new Poles { InterruptedPole = 4, DetectedPole = 4 }
                                                             }
                                                         }
                                                     };

            // Keys are compared as exact strings. This assumes Poles.Value holds one of the four
            // names listed.
            return contactorPolesToRuntimePolesLookup.Where(x => x.Key == cbWishes.ModularContactorSizingWishes.Poles.Value).Select(y => y.Value).FirstOrDefault();
        }        

        /// <summary>
        /// Builds an error-type sizing message tied to the given component, with an empty second
        /// id, using the IEC dictionary for the text.
        /// </summary>
        private void AddMessage(Guid electricalNetworkComponentId, string messageId, params INotifyingParameter[] parameters)
        {
            var message = new SizingMessage(
                electricalNetworkComponentId, 
                Guid.Empty, 
                messageId, 
                InternationalIecDictionaryAccessor.Instance, 
                MessageType.Error, 
                parameters);
            this.AddMessage(message);
        }

        /// <summary>
        /// Debug the name of the filtered solution.
        /// </summary>
        /// <param name="debugName">Name of the debug.</param>
        /// <param name="solutions">The solutions.</param>
        private static void DebugFilteredSolution(string debugName, SolutionCollection solutions)
        {
            Log4NetLogger.Info(typeof(CircuitBreakerSizingController), "=====================");
            Log4NetLogger.Info(typeof(CircuitBreakerSizingController), debugName);
            var i = 1;
            foreach (var sol in solutions)
            {
                // The header line is logged only before the first solution, and nothing is logged
                // for an empty collection apart from the banner and the name.
                if (i == 1)
                {
                    Log4NetLogger.Info(typeof(CircuitBreakerSizingController), sol.TitleDebugString());
                }

                Log4NetLogger.Info(typeof(CircuitBreakerSizingController), sol.ToDebugString());
                i++;
            }
        }

        /// <summary>
        /// Returns the candidate breaker rows, sorted and filtered for single-pole capacity, or
        /// null when none remain or when no active range exists. Error keys collected along the way
        /// become sizing errors only when the result is empty.
        /// </summary>
        private List<DataRow> SelectCorrectCircuitBreakers(
            CircuitBreakerSizingWishes wishes,
            RangeCircuitBreakerTripUnitCoupleDictionary motorStarterCbRangeDictionary,
            RangeCircuitBreakerSurgeArresterCoupleDictionary spdCbRangeDictionary)
        {
            IEnumerable<DataRow> listBreakersRangeOk = null;
            var selectedCircuitBreaker = new List<DataRow>();
            var sizingMessageList = new List<SizingMessage>();

            var pipeProtection = false;
            var isBreakerRangeCBOptimized = false;
            if (SizingTracking != null)
            {
                SizingTracking.StartTracking("CheckWish");
            }

            VerifyInputData(wishes);

            // Adds the voltage-changed error only for motors with no trip unit couples, a positive
            // Vr, and a Vr that differs from the one the motor starter wizard was launched with.
            if (wishes.ApplicationType == IProtectApplication.Motors
                && wishes.MotorStarterWishes != null && motorStarterCbRangeDictionary.Count == 0)
            {
                if (wishes.MotorStarterWishes.Vr > 0
                    && wishes.MotorStarterWishes.Vr != wishes.MotorStarterWishes.MotorStarterWizardLaunchVr)
                {
                    listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnMotorStarterVoltageChanged);
                }
            }

            if (SizingTracking != null)
            {
                SizingTracking.EndTracking("CheckWish");
            }

            DataRowComparerOnWarningCountAndMarketingOrder comparer;
            // For pipe protection the range query is skipped, so listBreakersRangeOk stays null.
            // Breakers then come only from the surge arrester dictionary further down.
            if (wishes.ApplicationType != IProtectApplication.PipeProtection)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("CBRange");
                }

                // Select Active Breakers Ranges
                listBreakersRangeOk = CircuitBreakerRuntimeDatabase.SelectBreakersRangeOptimised(
                    wishes.ISizePhase,
                    CalculateAbsoluteMargingValue(
                        wishes.ISizePhase,
                        wishes.ApplicationType),
                    wishes.ApplicationType,
                    wishes.IsMLVSIncomerProtection, 
                    wishes.IsMLVSFeederProtection, 
                    wishes.IsDSIncomerProtection, 
                    wishes.IsDSFeederProtection, 
                    wishes.IsBTSFeederProtection);

                if (listBreakersRangeOk.Any() && wishes.ApplicationType == IProtectApplication.Motors)
                {
                    listBreakersRangeOk = FilterBreakerRangeForMotor(motorStarterCbRangeDictionary, listBreakersRangeOk);
                }

                //// Select Active Breakers Ranges
                if (listBreakersRangeOk == null || !listBreakersRangeOk.Any())
                {
                    listBreakersRangeOk = CircuitBreakerRuntimeDatabase.SelectActiveBreakerRanges();

                    // No active range at all is treated as fatal. The notifier is asked to throw,
                    // and null is returned in case it does not.
                    if (!listBreakersRangeOk.Any())
                    {
                        var sizingMessage = new SizingMessage(
                            this.SizedComponentId,
                            Guid.Empty,
                            "Sizing.CircuitBreaker.Exception.Old",
                            InternationalIecDictionaryAccessor.Instance,
                            ElectricalPropertyBuilder.Build(
                                wishes.ISizePhase,
                                Power10Ratio.Unit,
                                MksaUnit.Ampere));
                        MessagesNotifier.Instance.Notify(MessageBehavior.ThrowException, sizingMessage);
                        return null;
                    }

                    listBreakersRangeOk = FilterBreakerRangeOnCurrentAndApplication(listBreakersRangeOk, wishes.ISizePhase, wishes.ApplicationType, ref isBreakerRangeCBOptimized);
                    if (listBreakersRangeOk.Any() && wishes.ApplicationType == IProtectApplication.Motors)
                    {
                        listBreakersRangeOk = FilterBreakerRangeForMotor(motorStarterCbRangeDictionary, listBreakersRangeOk);
                    }
                }

                if (!listBreakersRangeOk.Any())
                {
                    this.listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnRangeRatingAndApplicationType);
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("CBRange");
                }
            }

            var lstOptimizedIsizePhaseList = new List<int>();

            if (listBreakersRangeOk != null && listBreakersRangeOk.Any())
            {
                if (SizingTracking != null)
                {
                    SizingTracking.StartTracking("CBOM_OptimizedMaxIphaseTotal");
                }

                var maxIsizePhase = CalculateMaxIsizePhase(wishes);

                if (!wishes.IsOptimizedSizingDisabled)
                {
                    // lastDictionaryCbFirstFrame starts as null, so the first optimized pass has
                    // no earlier frames to reuse.
                    Dictionary<string, string> firstDictionaryCbFirstFrame, lastDictionaryCbFirstFrame = null;

                    selectedCircuitBreaker = this.GetSelectedCircuitBreakerOptimized(
                        wishes,
                        listBreakersRangeOk,
                        motorStarterCbRangeDictionary,
                        isBreakerRangeCBOptimized,
                        maxIsizePhase,
                        ref pipeProtection,
                        ref lstOptimizedIsizePhaseList,
                        lastDictionaryCbFirstFrame,
                        out firstDictionaryCbFirstFrame);

                    if (SizingTracking != null)
                    {
                        SizingTracking.EndTracking("CBOM_OptimizedMaxIphaseTotal");
                    }

                    if (SizingTracking != null)
                    {
                        SizingTracking.StartTracking("CBO_OptimizedTotal");
                    }

                    // If nothing fits under the maxIsizePhase cap, the optimized search runs again
                    // with an effectively unbounded cap. The first pass's first-frame dictionary
                    // is fed back in, and the range id list is cleared so only the second pass's
                    // ranges count.
                    if (selectedCircuitBreaker.Count() == 0)
                    {
                        lastDictionaryCbFirstFrame = firstDictionaryCbFirstFrame;
                        lstOptimizedIsizePhaseList.Clear();

                        selectedCircuitBreaker = this.GetSelectedCircuitBreakerOptimized(
                            wishes,
                            listBreakersRangeOk,
                            motorStarterCbRangeDictionary,
                            isBreakerRangeCBOptimized,
                            9999999.9,
                            ref pipeProtection,
                            ref lstOptimizedIsizePhaseList,
                            lastDictionaryCbFirstFrame,
                            out firstDictionaryCbFirstFrame);
                    }

                    if (SizingTracking != null)
                    {
                        SizingTracking.EndTracking("CBO_OptimizedTotal");
                    }
                }
                else
                {
                    //- lstOPtimizedIsizePhaseList: it contains the (int) RangeID of the Breaker Ranges.
                    //  it's used later in the code to chaek if the BreakrRange exist in this list
                    foreach (var rowBreakerRrange in listBreakersRangeOk)
                    {
                        lstOptimizedIsizePhaseList.Add((int)rowBreakerRrange["BREAKERRANGE_RangeId"]);
                    }
                }

                if (SizingTracking != null)
                {
                    SizingTracking.StartTracking("CBNonOptimized");
                }

                // Non-optimized sizing runs only if no breaker was selected yet. It only considers
                // ranges whose id is in lstOptimizedIsizePhaseList, which the optimized pass
                // filled or which the disabled branch filled with every range id.
                if (selectedCircuitBreaker.Count() == 0)
                {
                    foreach (var rowBreakerRange in listBreakersRangeOk)
                    {
                        var breakerId = (int)rowBreakerRange["BREAKERRANGE_RangeId"];

                        if (lstOptimizedIsizePhaseList.Contains(breakerId))
                        {
                            IEnumerable<DataRow> circuitBreakerIfDSkAssciation = new List<DataRow>();
                            if (this.ExecuteNormalSizingByBreakerRange(
                                breakerId,
                                rowBreakerRange["BREAKERRANGE_Range"].ToString(),
                                motorStarterCbRangeDictionary,
                                wishes,
                                ref circuitBreakerIfDSkAssciation,
                                ref pipeProtection,
                                rowBreakerRange,
                                isBreakerRangeCBOptimized))
                            {
                                this.ExecuteStep17Step18Step19(wishes, circuitBreakerIfDSkAssciation, selectedCircuitBreaker);
                            }
                        }
                    }
                }


                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("CBNonOptimized");
                }


                ManageFilliation(wishes, selectedCircuitBreaker);
            }

            // Surge arrester ranges are sized per dictionary key, using that key's first row for
            // the range name. Cascading is then applied again over the whole accumulated list.
            if (wishes.ApplicationType == IProtectApplication.PipeProtection
                && spdCbRangeDictionary != null && spdCbRangeDictionary.Count > 0)
            {
                if (this.SizingTracking != null)
                {
                    this.SizingTracking.StartTracking("CB Surge Arrester");
                }

                foreach (var wishKey in spdCbRangeDictionary.Keys)
                {
                    var breakertId = wishKey;
                    var breakerRange = spdCbRangeDictionary[wishKey].First()["BREAKERRANGE_Range"].ToString();

                    IEnumerable<DataRow> rowSpdBreakerRange = spdCbRangeDictionary[wishKey];
                    if (this.ExecuteNormalSizingBySurgeArresterRange(
                        breakertId,
                        breakerRange,
                        wishes,
                        ref rowSpdBreakerRange,
                        ref pipeProtection))
                    {
                        this.ExecuteStep17Step18Step19(wishes, rowSpdBreakerRange, selectedCircuitBreaker);
                    }
                }

                if (this.SizingTracking != null)
                {
                    this.SizingTracking.EndTracking("CB Surge Arrester");
                }

                ManageFilliation(wishes, selectedCircuitBreaker);
            }

            if (SizingTracking != null)
            {
                SizingTracking.StartTracking("Sort");
            }

            // Sorting happens before the single-pole filters. Those filters use Where, which keeps
            // order, so the returned list stays sorted by warning count and marketing order.
            comparer = new DataRowComparerOnWarningCountAndMarketingOrder(wishes);

            selectedCircuitBreaker.Sort(comparer);

            foreach (var ligneSelectedCircutiBreaker in selectedCircuitBreaker)
            {
                double value1P = 0;
                if (wishes.Sea == SystemEarthingArrangementEnumeration.TT)
                {
                    // For TT systems the single-pole breaking capacity is looked up directly at
                    // the wished voltage. If nothing is found, value1P stays 0 and the row keeps
                    // its existing BREAKER_OnePoleIcc.
                    var icn1PFromDb =
                        CircuitBreakerRuntimeDatabase.GetSinglePoleBreakingCapacityValue(
                            Convert.ToString(ligneSelectedCircutiBreaker["BREAKER_BreakerId"]),
                            wishes.Voltage);

                    if (icn1PFromDb != null && !icn1PFromDb.Equals(string.Empty))
                    {
                        value1P = double.Parse(icn1PFromDb);
                    }
                }
                else
                {
                    // For other earthing systems the lookup uses a voltage derived from the wished
                    // one. An empty result resets value1P to 0, so the row's BREAKER_OnePoleIcc is
                    // left unchanged.
                    this.CalculateSinglePoleComputedVoltage(wishes.Voltage, out value1P);

                    var icn1PFromDb = CircuitBreakerRuntimeDatabase.GetSinglePoleBreakingCapacityValue(
                        Convert.ToString(ligneSelectedCircutiBreaker["BREAKER_BreakerId"]),
                        value1P);

                    if (icn1PFromDb != null && !icn1PFromDb.Equals(string.Empty))
                    {
                        value1P = double.Parse(icn1PFromDb);
                    }
                    else
                    {
                        value1P = 0;
                    }
                }               

                // Only a positive capacity overwrites the column, so a row's database value
                // survives a failed lookup.
                if (value1P > 0)
                {
                    ligneSelectedCircutiBreaker["BREAKER_OnePoleIcc"] = value1P;
                }
            }

            // Keeps only rows whose BREAKER_OnePoleIcc is non-zero, including any written by the
            // loop above. This list is used only to decide whether the polarity and earthing
            // filter and the "no circuit breaker" error apply; the full sorted list still goes
            // forward.
            var selectedCB_Result = selectedCircuitBreaker.Where(lscb => double.Parse(lscb["BREAKER_OnePoleIcc"].ToString()) != 0).ToList();
            var selectedCB_result_count = selectedCB_Result.Count();

            if (selectedCB_result_count > 0)
            {
                if (wishes.Polarity.ToString() == "ThreePhases" || wishes.Polarity.ToString() == "ThreePhasesNeutral")
                {
                    if (wishes.Sea == SystemEarthingArrangementEnumeration.TT)
                    {
                        if (wishes.ISize <= 100)
                        {
                            if (wishes.Ikmax <= 10)
                            {
                                // For three-phase TT supplies with ISize up to 100 and Ikmax up to
                                // 10, a breaker stays only if its single-pole capacity is above 15
                                // % of Ikmax. For example, Ikmax 8 needs more than 1.2. Negative
                                // values pass so they can be zeroed below.
                                selectedCircuitBreaker =
                                    selectedCircuitBreaker.Where(
                                        lscb =>
                                            double.Parse(lscb["BREAKER_OnePoleIcc"].ToString()) < 0
                                            || double.Parse(lscb["BREAKER_OnePoleIcc"].ToString()) > (wishes.Ikmax * 0.15))
                                        .ToList();
                            }
                            else if (wishes.Ikmax > 10)
                            {
                                // For Ikmax above 10 the threshold rises to 25 %. For example,
                                // Ikmax 20 needs more than 5. For TT with ISize above 100, no
                                // single-pole filter is applied at all.
                                selectedCircuitBreaker =
                                    selectedCircuitBreaker.Where(
                                        lscb =>
                                            double.Parse(lscb["BREAKER_OnePoleIcc"].ToString()) < 0
                                            || double.Parse(lscb["BREAKER_OnePoleIcc"].ToString()) > (wishes.Ikmax * 0.25))
                                        .ToList();
                            }
                        }
                    }
                    else
                    {
                        // For three-phase systems other than TT, the single-pole capacity must be
                        // greater than iefmax. Negative capacities are kept here and zeroed
                        // afterwards.
                        selectedCircuitBreaker = selectedCircuitBreaker.Where(lscb =>
                                            double.Parse(lscb["BREAKER_OnePoleIcc"].ToString()) < 0
                                            || double.Parse(lscb["BREAKER_OnePoleIcc"].ToString()) > wishes.iefmax)
                                    .ToList();
                    }
                }

                var CountSelectedCircuitBreaker = selectedCircuitBreaker.Count();

                if (CountSelectedCircuitBreaker == 0)
                {
                    listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnNoCircuitBreaker);
                }
            }          

            // Runs after filtering, so negative capacities were let through every threshold above.
            // Here they are reported as 0.
            foreach (var ligneSelectedCircutiBreaker in selectedCircuitBreaker)
            {
                if (double.Parse(ligneSelectedCircutiBreaker["BREAKER_OnePoleIcc"].ToString()) < 0)
                {
                    ligneSelectedCircutiBreaker["BREAKER_OnePoleIcc"] = 0d;
                }
            }

            // On an empty result, duplicate error keys are dropped before errors are generated.
            // Callers get null, never an empty list.
            if (selectedCircuitBreaker.Count == 0)
            {
                listErrorMessageKeys = listErrorMessageKeys.Distinct().ToList();
                GenerateSizingErrors(listErrorMessageKeys, wishes);

                sizingMessageList = sizingMessageList.Distinct(new SizingMessageComparer()).ToList();
                foreach (var errorMessage in sizingMessageList)
                {
                    this.ComponentSizingResult.SizingMessageCollection.Add(errorMessage);
                }

                return null;
            }

            return selectedCircuitBreaker;
        }

        /// <summary>
        /// Applies cascading (filiation). If at least one breaker has no cascading warning, every
        /// breaker that has one is removed. If all of them carry the warning, the list is left as
        /// it is.
        /// </summary>
        private void ManageFilliation(CircuitBreakerSizingWishes wishes, List<DataRow> lstSelectedCircuitBreaker)
        {
            if (this.SizingTracking != null)
            {
                this.SizingTracking.StartTracking("Filiation");
            }

            if (wishes.IsFiliation)
            {
                if (lstSelectedCircuitBreaker.FindAll(c => !ConvertDbBool((Int16)c["WARNING_ON_FILIATION"])).Count > 0)
                {
                    lstSelectedCircuitBreaker.RemoveAll(c => ConvertDbBool((Int16)c["WARNING_ON_FILIATION"]));
                }

                if (wishes.IsDDRAssociation)
                {
                    // This count is computed but does not affect the list.
                    var lstAssociation = lstSelectedCircuitBreaker.FindAll(c => !ConvertDbBool((Int16)c["WARNING_ON_FILIATION"]));
                    int CountLst = lstAssociation.Count;
                }
            }

            if (this.SizingTracking != null)
            {
                this.SizingTracking.EndTracking("Filiation");
            }
        }

        /// <summary>
        /// Upper current bound for the optimized search, scaled down as ISizePhase grows. For
        /// example, 50 gives 200, 400 gives 1000, and 1000 gives 1600.
        /// </summary>
        private static double CalculateMaxIsizePhase(CircuitBreakerSizingWishes wishes)
        {
            double maxIsizePhase;

            if (wishes.ISizePhase <= 60)
            {
                maxIsizePhase = wishes.ISizePhase * 4;
            }
            else if (wishes.ISizePhase <= 600)
            {
                maxIsizePhase = wishes.ISizePhase * 2.5;
            }
            else
            {
                maxIsizePhase = wishes.ISizePhase * 1.6;
            }

            return maxIsizePhase;
        }

    }
}
#pragma warning restore 1591
