using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
	public partial class CircuitBreakerSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.CircuitBreakerSizingController
	{
		/// <summary>
		/// Marks, never removes, breakers that clash with the switchboard (upstream) or busbar
		/// trunking (downstream); each clash sets its own flag and adds one to WARNING_COUNT. Any
		/// other situation leaves the rows untouched.
		/// </summary>
		private void CheckProtectionImplementation(IEnumerable<DataRow> circuitBreakerList, ProtectionSituation protectionSituation, int lVSwitchBoardRangeId, int btsRangId)
		{
			int breakerId = -1;
			if (protectionSituation == ProtectionSituation.Upstream)
			{
				// The rows are written in place, so the caller's DataTable carries the warnings;
				// the enumerable must yield live DataRows, not copies.
				foreach (DataRow breaker in circuitBreakerList)
				{
					breakerId = (int)breaker["BREAKER_BreakerId"];
					if (!IsBreakerAllowedWithSwitchboard(breakerId, lVSwitchBoardRangeId))
					{
						breaker["WARNING_ON_SWITCHBOARD"] = true;
						// WARNING_COUNT is incremented rather than set, so a row that also
						// collects warnings from other checks keeps their total.
						breaker["WARNING_COUNT"] = (int)breaker["WARNING_COUNT"] + 1;
					}
				}
			}
			else if (protectionSituation == ProtectionSituation.Downstream)
			{
				foreach (DataRow breaker in circuitBreakerList)
				{
					// Trunking compatibility is decided per range and case size, not per breaker
					// id as on the switchboard side.
					if (!CircuitBreakerRuntimeDatabase.IsBreakerAllowedWithBTS((int)breaker["BREAKER_RangeId"], btsRangId, (string)breaker["CBCaseSize"]))
					{
						breaker["WARNING_ON_CEP"] = true;
						breaker["WARNING_COUNT"] = (int)breaker["WARNING_COUNT"] + 1;
					}
				}
			}
		}
		/// <summary>
		/// A switchboard range id of 0 means no range was chosen; the breaker is then reported as
		/// not allowed and a critical message is raised, once per breaker checked.
		/// </summary>
		private bool IsBreakerAllowedWithSwitchboard(int breakerId, int lVSwitchBoardRangeId)
		{
			if (lVSwitchBoardRangeId != 0)
			{
				return CircuitBreakerRuntimeDatabase.IsBreakerAllowedWithSwitchboard(breakerId, lVSwitchBoardRangeId);
			}
			SizingMessage msg = new SizingMessage(base.SizedComponentId, Guid.Empty, "Sizing.CircuitBreaker.Exception.SwitchBoardRange", InternationalIecDictionaryAccessor.Instance);
			JaldeMex.CustomerSoftware.Kernel.Notifying.MessagesNotifier.Instance.Notify(JaldeMex.CustomerSoftware.Kernel.Notifying.MessageBehavior.Critical, msg);
			return false;
		}
		/// <summary>
		/// Returns false at the first filter that empties the list, after adding that filter's
		/// message key; true means at least the pole filter left candidates and the list holds the
		/// final narrowed set.
		/// </summary>
		private bool ExecuteOptimizedSizingByBreakerRange(int cbRangeId, string circuitBreakerRangeName, CircuitBreakerSizingWishes wishes, ref IEnumerable<DataRow> lstCircuitBreakerByRange, ref bool isWarningOnPoleList, bool isCurrentTooWeakForAllRange)
		{
			bool hasConfigurableShortTimeCurrent = false;
			// In a TNC earthing arrangement the short-circuit check uses the wishes voltage;
			// otherwise it uses the switchgear's Vr. The normal paths always pass Vr.
			double voltageTest = ((wishes.SwitchgearItem.SystemEarthingArrangementAsEnum != SystemEarthingArrangementEnumeration.TNC) ? wishes.SwitchgearItem.Vr.Value : ((double)wishes.Voltage));
			if (base.SizingTracking != null)
			{
				base.SizingTracking.StartTracking("CBOR_CC");
			}
			// Short-circuit filtering runs first and also sets hasConfigurableShortTimeCurrent,
			// which the last step needs; moving it after FilterOnLowerShortCircuit would leave
			// that flag false.
			lstCircuitBreakerByRange = FilterOnShortCircuit(circuitBreakerRangeName, lstCircuitBreakerByRange, wishes.IsFiliation, wishes.Ikmax, wishes.Voltage, wishes.If2max, wishes.Ik1max, wishes.Usage, wishes.Sea, wishes.Polarity, wishes.UpstreamProtectionSolutionList, false, ref hasConfigurableShortTimeCurrent, wishes.Usage, wishes.IsDDRAssociation, wishes.IsHeader, voltageTest);
			// An early return here skips EndTracking, so "CBOR_CC" stays open on failure; the same
			// holds for every tracked step below.
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnShortCircuit);
				return false;
			}
			if (base.SizingTracking != null)
			{
				base.SizingTracking.EndTracking("CBOR_CC");
			}
			if (base.SizingTracking != null)
			{
				base.SizingTracking.StartTracking("CBOR_DDR");
			}
			if (wishes.IsDDRAssociation)
			{
				lstCircuitBreakerByRange = FilterOnRCDImplementation(lstCircuitBreakerByRange, wishes.DDRImplementation, wishes.DDRClassType, cbRangeId);
				if (!lstCircuitBreakerByRange.Any())
				{
					listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnDDRAssociation);
					return false;
				}
			}
			if (base.SizingTracking != null)
			{
				base.SizingTracking.EndTracking("CBOR_DDR");
			}
			if (base.SizingTracking != null)
			{
				base.SizingTracking.StartTracking("CBOR_Application");
			}
			lstCircuitBreakerByRange = FilterOnApplicationType(lstCircuitBreakerByRange, "TU_ApplicationFlags", wishes);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnApplicationType);
				return false;
			}
			if (base.SizingTracking != null)
			{
				base.SizingTracking.EndTracking("CBOR_Application");
			}
			if (base.SizingTracking != null)
			{
				base.SizingTracking.StartTracking("CBOR_SizingCurrent");
			}
			// LV transformer protection is sized by coordination with the transformer instead of
			// by the phase and neutral sizing currents; exactly one of the two filters runs.
			if (wishes.ApplicationType == IProtectApplication.forLVTransformer)
			{
				lstCircuitBreakerByRange = FilterOnLVTransformerCoordination(lstCircuitBreakerByRange, wishes);
				if (!lstCircuitBreakerByRange.Any())
				{
					listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnLVTransformerCoordination);
					return false;
				}
			}
			else
			{
				lstCircuitBreakerByRange = FilterOnCurrentSizing(lstCircuitBreakerByRange, wishes.ISizePhase, wishes.ISizeNeutral, isCurrentTooWeakForAllRange, wishes.ApplicationType);
				if (!lstCircuitBreakerByRange.Any())
				{
					listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnSizingCurrent);
					return false;
				}
			}
			if (base.SizingTracking != null)
			{
				base.SizingTracking.EndTracking("CBOR_SizingCurrent");
			}
			if (base.SizingTracking != null)
			{
				base.SizingTracking.StartTracking("CBOR_PoleNumber");
			}
			// The out flag is assigned even when the result is empty, so the caller's
			// isWarningOnPoleList always reflects this run.
			lstCircuitBreakerByRange = FilterOnPoleNumber(lstCircuitBreakerByRange, wishes.PolarityList, wishes.PolarityListAlternative, wishes.NeutralPhaseRatio, out isWarningOnPoleList);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnPoleNumbers);
				return false;
			}
			if (base.SizingTracking != null)
			{
				base.SizingTracking.EndTracking("CBOR_PoleNumber");
			}
			// UPS coordination applies only to UPS incomer protection and runs after the pole
			// filter on the already reduced set.
			if (wishes.IsUpsIncomerProtection)
			{
				if (base.SizingTracking != null)
				{
					base.SizingTracking.StartTracking("CBOR_IsUpsProtection");
				}
				lstCircuitBreakerByRange = FilterOnUpsDownstreamCoordination(lstCircuitBreakerByRange, wishes);
				if (!lstCircuitBreakerByRange.Any())
				{
					listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnUpsCoordination);
					return false;
				}
				if (base.SizingTracking != null)
				{
					base.SizingTracking.EndTracking("CBOR_IsUpsProtection");
				}
			}
			if (base.SizingTracking != null)
			{
				base.SizingTracking.StartTracking("CBOR_Smallest");
			}
			// The last two steps never fail on empty; they only pick among survivors, and the
			// method returns true whatever they leave.
			lstCircuitBreakerByRange = FilterOnSize(lstCircuitBreakerByRange);
			if (base.SizingTracking != null)
			{
				base.SizingTracking.EndTracking("CBOR_Smallest");
			}
			if (base.SizingTracking != null)
			{
				base.SizingTracking.StartTracking("CBOR_SmallestCC");
			}
			lstCircuitBreakerByRange = FilterOnLowerShortCircuit(lstCircuitBreakerByRange, hasConfigurableShortTimeCurrent);
			if (base.SizingTracking != null)
			{
				base.SizingTracking.EndTracking("CBOR_SmallestCC");
			}
			return true;
		}
		/// <summary>
		/// Unlike the optimized path, this one loads its own candidates from the range row and
		/// trip-unit couples, discarding the incoming list, and adds motor, usage, voltage,
		/// withdrawability and measurement filters.
		/// </summary>
		private bool ExecuteNormalSizingByBreakerRange(int cbRangeId, string circuitBreakerRangeName, RangeCircuitBreakerTripUnitCoupleDictionary theRangeCircuitBreakerTripUnitCoupleDictionary, CircuitBreakerSizingWishes wishes, ref IEnumerable<DataRow> lstCircuitBreakerByRange, ref bool isWarningOnPoleList, DataRow drRangeBreaker, bool isCurrentTooWeakForAllRange)
		{
			bool hasConfigurableShortTimeCurrent = false;
			// The margin passed with the phase current comes from CalculateAbsoluteMargingValue
			// for the application type, so loading already excludes ratings outside that window.
			lstCircuitBreakerByRange = CircuitBreakerRuntimeDatabase.GetCircuitBreakersFromBreakerRangeAndTripUnitFamily(drRangeBreaker, theRangeCircuitBreakerTripUnitCoupleDictionary, wishes.IsMotorMechanismRequired, wishes.ISizePhase, CalculateAbsoluteMargingValue(wishes.ISizePhase, wishes.ApplicationType), wishes.ApplicationType, isCurrentTooWeakForAllRange);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnRangeRatingAndApplicationType);
				return false;
			}
			lstCircuitBreakerByRange = FilterOnMotorMechanism(lstCircuitBreakerByRange, wishes.IsMotorMechanismRequired);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnMotorMechanism);
				return false;
			}
			lstCircuitBreakerByRange = FilterOnUsage(lstCircuitBreakerByRange, wishes.Usage);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnUsageProtection);
				return false;
			}
			lstCircuitBreakerByRange = FilterOnVoltage(lstCircuitBreakerByRange, wishes.Voltage);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnVoltage);
				return false;
			}
			// Short-circuit filtering comes after voltage so it only rates breakers that suit the
			// network voltage; it always uses Vr here, even for TNC.
			lstCircuitBreakerByRange = FilterOnShortCircuit(circuitBreakerRangeName, lstCircuitBreakerByRange, wishes.IsFiliation, wishes.Ikmax, wishes.Voltage, wishes.If2max, wishes.Ik1max, wishes.Usage, wishes.Sea, wishes.Polarity, wishes.UpstreamProtectionSolutionList, false, ref hasConfigurableShortTimeCurrent, wishes.Usage, wishes.IsDDRAssociation, wishes.IsHeader, wishes.SwitchgearItem.Vr.Value);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnShortCircuit);
				return false;
			}
			lstCircuitBreakerByRange = FilterOnWithDrawability(lstCircuitBreakerByRange, wishes.IsWithdrawable);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnWithdrawability);
				return false;
			}
			if (wishes.IsDDRAssociation)
			{
				lstCircuitBreakerByRange = FilterOnRCDImplementation(lstCircuitBreakerByRange, wishes.DDRImplementation, wishes.DDRClassType, cbRangeId);
				if (!lstCircuitBreakerByRange.Any())
				{
					listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnDDRAssociation);
					return false;
				}
			}
			lstCircuitBreakerByRange = FilterOnApplicationType(lstCircuitBreakerByRange, "TU_ApplicationFlags", wishes);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnApplicationType);
				return false;
			}
			lstCircuitBreakerByRange = FilterOnMesures(lstCircuitBreakerByRange, wishes.Mesures);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnMesures);
				return false;
			}
			// Current sizing runs after the application-type filter, so the transformer or current
			// rule only sees breakers already fit for the application.
			if (wishes.ApplicationType == IProtectApplication.forLVTransformer)
			{
				lstCircuitBreakerByRange = FilterOnLVTransformerCoordination(lstCircuitBreakerByRange, wishes);
				if (!lstCircuitBreakerByRange.Any())
				{
					listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnLVTransformerCoordination);
					return false;
				}
			}
			else
			{
				lstCircuitBreakerByRange = FilterOnCurrentSizing(lstCircuitBreakerByRange, wishes.ISizePhase, wishes.ISizeNeutral, isCurrentTooWeakForAllRange, wishes.ApplicationType);
				if (!lstCircuitBreakerByRange.Any())
				{
					listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnSizingCurrent);
					return false;
				}
			}
			lstCircuitBreakerByRange = FilterOnPoleNumber(lstCircuitBreakerByRange, wishes.PolarityList, wishes.PolarityListAlternative, wishes.NeutralPhaseRatio, out isWarningOnPoleList);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnPoleNumbers);
				return false;
			}
			lstCircuitBreakerByRange = FilterOnSize(lstCircuitBreakerByRange);
			lstCircuitBreakerByRange = FilterOnLowerShortCircuit(lstCircuitBreakerByRange, hasConfigurableShortTimeCurrent);
			return true;
		}
		/// <summary>
		/// Works on the list supplied by the caller; an empty list at entry is reported as a
		/// range-rating and application mismatch. There is no current-sizing or transformer step,
		/// so rating choice is left to the pole, size and short-circuit steps.
		/// </summary>
		private bool ExecuteNormalSizingBySurgeArresterRange(int cbRangeId, string rangeName, CircuitBreakerSizingWishes wishes, ref IEnumerable<DataRow> lstCircuitBreakerByRange, ref bool isWarningOnPoleList)
		{
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnRangeRatingAndApplicationType);
				return false;
			}
			bool hasConfigurableShortTimeCurrent = false;
			lstCircuitBreakerByRange = FilterOnMotorMechanism(lstCircuitBreakerByRange, wishes.IsMotorMechanismRequired);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnMotorMechanism);
				return false;
			}
			lstCircuitBreakerByRange = FilterOnShortCircuit(rangeName, lstCircuitBreakerByRange, wishes.IsFiliation, wishes.Ikmax, wishes.Voltage, wishes.If2max, wishes.Ik1max, wishes.Usage, wishes.Sea, wishes.Polarity, wishes.UpstreamProtectionSolutionList, false, ref hasConfigurableShortTimeCurrent, wishes.Usage, wishes.IsDDRAssociation, wishes.IsHeader, wishes.SwitchgearItem.Vr.Value);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnShortCircuit);
				return false;
			}
			lstCircuitBreakerByRange = FilterOnWithDrawability(lstCircuitBreakerByRange, wishes.IsWithdrawable);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnWithdrawability);
				return false;
			}
			// The RCD filter runs only when a residual-current device is associated; otherwise RCD
			// compatibility is not checked at all.
			if (wishes.IsDDRAssociation)
			{
				lstCircuitBreakerByRange = FilterOnRCDImplementation(lstCircuitBreakerByRange, wishes.DDRImplementation, wishes.DDRClassType, cbRangeId);
				if (!lstCircuitBreakerByRange.Any())
				{
					listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnDDRAssociation);
					return false;
				}
			}
			lstCircuitBreakerByRange = FilterOnApplicationType(lstCircuitBreakerByRange, "TU_ApplicationFlags", wishes);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnApplicationType);
				return false;
			}
			lstCircuitBreakerByRange = FilterOnMesures(lstCircuitBreakerByRange, wishes.Mesures);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnMesures);
				return false;
			}
			lstCircuitBreakerByRange = FilterOnPoleNumber(lstCircuitBreakerByRange, wishes.PolarityList, wishes.PolarityListAlternative, wishes.NeutralPhaseRatio, out isWarningOnPoleList);
			if (!lstCircuitBreakerByRange.Any())
			{
				listErrorMessageKeys.Add(CircuitBreakerSizingMessageKey.ErrorOnPoleNumbers);
				return false;
			}
			lstCircuitBreakerByRange = FilterOnSize(lstCircuitBreakerByRange);
			lstCircuitBreakerByRange = FilterOnLowerShortCircuit(lstCircuitBreakerByRange, hasConfigurableShortTimeCurrent);
			return true;
		}
	}
}
