using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Data;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// CalculationCircuitBreaker class is an Electrical Network Calculation object
    /// facet of a CircuitBreaker, that allow engineers to :
    /// - Find Solutions
    /// </summary>
    public partial class CalculationCircuitBreaker : CalculationProtection
    {
        /// <summary>
        /// Picks a modular contactor for the breaker solution; on success it sets the sizing
        /// result, otherwise it adds an error message and clears okFlag, which is never set back to
        /// true here.
        /// </summary>
        private void SetModularContactor(ref bool okFlag, CircuitBreakerSolution theSolution, ref List<ModularContactorSolution> contactorCompatibleWithCB)
        {
            // Only contactors whose interrupted and detected poles spell the breaker's pole string
            // (for example 3 and 4 give "3P4d") are kept; the match is exact and case-sensitive.
            List<ModularContactorSolution> contactorListCompatibleCBpole = contactorCompatibleWithCB.Cast<ModularContactorSolution>().Where(modSol => theSolution.Poles == modSol.ModularContactorInterruptedPoles + "P" + modSol.ModularContactorDetectedPoles + "d").ToList();
            // When no contactor matches the poles, the full compatible list is kept instead, so a
            // pole mismatch alone never produces the error below.
            contactorCompatibleWithCB = contactorListCompatibleCBpole.Count() > 0 ? contactorListCompatibleCBpole : contactorCompatibleWithCB;
            // The null check comes after the list has already been dereferenced, so a null list
            // never reaches this point.
            if(contactorCompatibleWithCB != null && contactorCompatibleWithCB.Count()>0)
            {
                // The first candidate is cloned so the sizing result does not share the instance
                // held in the caller's list.
                ModularContactorSolution theContactor = contactorCompatibleWithCB[0].Clone();
                ModularContactorSizingResult = new ModularContactorSizingResult
                                               {
                                                   CurrentSolution = theContactor
                                               };
            }
            else
            {
                SizingMessage theMessage = new SizingMessage(DesignElectricalNetworkComponent.Id,
                                                             theSolution.Id,
                                                             "CRTL.CheckCircuitBreakerSolution.Error.InvalidCBForModularContactor",
                                                             MessagesLocalizer,
                                                             DesignElectricalNetworkComponent.Name);
                ComponentSizingResult.SizingMessageCollection.Add(theMessage);
                okFlag = false;
            }
        }
        /// <summary>
        /// Returns the pole layouts allowed for the supply system named in the contactor wishes, or
        /// null when the name matches no key.
        /// </summary>
        private List<Poles> getCompatiblePoles(CircuitBreakerSizingWishes sizingWishes)
        {
            Dictionary<string, List<Poles>> polesDic = new Dictionary<string, List<Poles>>();
            // A single phase accepts 1P1d, 2P1d and 2P2d.
            polesDic.Add("OnePhase", new List<Poles> { new Poles { InterruptedPole = 1, DetectedPole = 1 }, new Poles { InterruptedPole = 2, DetectedPole = 1 }, new Poles { InterruptedPole = 2, DetectedPole = 2 } });
            polesDic.Add("TwoPhases", new List<Poles> { new Poles { InterruptedPole = 2, DetectedPole = 2 } });
            polesDic.Add("ThreePhases", new List<Poles> { new Poles { InterruptedPole = 3, DetectedPole = 3 } });
            // Three phases with neutral accepts 3P3d, 4P3d and 4P4d.
            polesDic.Add("ThreePhasesNeutral", new List<Poles> { new Poles { InterruptedPole = 3, DetectedPole = 3 }, new Poles { InterruptedPole = 4, DetectedPole = 3 }, new Poles { InterruptedPole = 4, DetectedPole = 4 } });
            // Keys are compared exactly, so any other spelling or case yields null.
            return (polesDic.Where(x => x.Key == sizingWishes.ModularContactorSizingWishes.Poles.Value)
                            .Select(y => y.Value)
                            .FirstOrDefault());
        }
        /// <summary>
        /// Convert CircuitBreakerSolution to TU_2 Table row
        /// </summary>
        /// <param name="theCircuitBreakerSolution"></param>
        /// <returns></returns>
        private static DataRow ConvertSolutionToCircuitBreakerSizingDataRow(CircuitBreakerSolution theCircuitBreakerSolution)
        {
            var theDataTable = new DataTable
            {
                Locale = CultureInfo.InvariantCulture,
                Columns = 
                {
                    {"BREAKER_BreakerId", typeof (Int32)},
                    {"BREAKER_InterruptedPoles", typeof (Int32)},
                    {"TU_DetectedPoles", typeof (Int32)},
                    {"BREAKER_Icc", typeof (Int32)},
                    {"BREAKINGCAPACITY_Icc", typeof (Int32)},
                    {"BREAKER_OnePoleIcc", typeof (Int32)},
                    {"WARNING_ON_ONEPOLECAPACITY_IT_2P2D", typeof (Int16)},
                    {"WARNING_COUNT", typeof (Int32)},
                }
            };
            var theDataRow = theDataTable.NewRow();

            #region Circuit Breaker
            theDataRow["BREAKER_BreakerId"] = theCircuitBreakerSolution.BddBreakerId;
            // Polarity parses the pole string, so a pole string it cannot read fails here.
            theDataRow["BREAKER_InterruptedPoles"] = new Polarity(theCircuitBreakerSolution.Poles).InterruptedPoles;
            theDataRow["TU_DetectedPoles"] = new Polarity(theCircuitBreakerSolution.Poles).DetectedPoles;
            theDataRow["WARNING_ON_ONEPOLECAPACITY_IT_2P2D"] = 0;


            // ANSI breakers take their breaking capacity from Icu and IEC breakers from Icn; any
            // other standard leaves both capacity columns null.
            switch (theCircuitBreakerSolution.StandardTypeOf)
            {
                case SwitchgearStandardTypeOf.ANSI:
                    // A NaN capacity is stored as 0, because converting NaN to Int32 throws.
                    if (Double.IsNaN(theCircuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value))
                    {
                        theDataRow["BREAKER_Icc"] = 0;
                        theDataRow["BREAKINGCAPACITY_Icc"] = 0;
                    }
                    else
                    {
                        // Convert.ToInt32 rounds to the nearest integer, with halves going to
                        // even, so 12.5 becomes 12; a value outside the Int32 range throws.
                        theDataRow["BREAKER_Icc"] = Convert.ToInt32(theCircuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value);
                        theDataRow["BREAKINGCAPACITY_Icc"] = Convert.ToInt32(theCircuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value); // Breaking capacity
                    }
                    break;
                case SwitchgearStandardTypeOf.IEC:
                    if (Double.IsNaN(theCircuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.Icn.Value))
                    {
                        theDataRow["BREAKINGCAPACITY_Icc"] = 0;
                        theDataRow["BREAKER_Icc"] = 0; 
                    }
                    else
                    { 
                        theDataRow["BREAKINGCAPACITY_Icc"] = Convert.ToInt32(theCircuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.Icn.Value); // Breaking capacity
                        theDataRow["BREAKER_Icc"] = Convert.ToInt32(theCircuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.Icn.Value);
                    }
                    break;
            }
            // -1 is stored because the one-pole capacity is not calculated here.
            theDataRow["BREAKER_OnePoleIcc"] = -1;
            theDataRow["WARNING_COUNT"] = 0;
            #endregion Circuit Breaker


            return theDataRow;

        }

        /// <summary>
        /// Returns the long-time threshold from the first 50/51 tripping curve when that setting
        /// applies, otherwise the device's Ir.
        /// </summary>
        public static double ReadIrOrIlrAccordingToCBSettability(SwitchgearSolution theSolution)
        {
            // Only circuit breaker solutions are accepted; any other solution type throws
            // ArgumentException.
            if (!(theSolution is CircuitBreakerSolution))
            {
                throw new ArgumentException("theSolution argument is not of type CircuitBreakerSolution", "theSolution");
            }

            // The count and null checks keep an empty or unset curve list from throwing and send
            // it to the Ir fallback.
            if ((theSolution.ANSI5051TrippingCurves.Count > 0) && (theSolution.ANSI5051TrippingCurves[0] != null) && (theSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.IsApplicable))
            {
                return theSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.Value;
            }

            return theSolution.IBreakDevice.CircuitBreakerComponent.Ir.Value; // this case would only happen for non solid-state CB
        }
        /// <summary>
        /// Creates a new Calculation component
        /// </summary>
        protected override CalculationComponent CreateNewCalculationComponent(Collection<Guid> theExploitationModeCollection)
        {
            return new CalculationCircuitBreaker((NetCircuitBreaker)DesignElectricalNetworkComponent,
                                                     theExploitationModeCollection,
                                                     this.ExploitationModeNames);
        }
        /// <summary>
        /// Flags, so both rules can be reported together as 3.
        /// </summary>
        [Flags]
        public enum NormativeRuleRegardingImSettingEnumeration
        {
            None = 0,
            NormativeRuleRegardingImSettingSatisfied = 1,
            NormativeRuleRegardingImSettingForSEASatisfied = 2,
        }
    }
}
