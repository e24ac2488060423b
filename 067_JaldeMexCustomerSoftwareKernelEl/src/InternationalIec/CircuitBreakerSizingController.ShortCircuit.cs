namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;

	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

	/// <summary>
	/// Generic <see langword="class"/> used to filter breakers with the Short Circuit parameters.
	/// </summary>
	public partial class CircuitBreakerSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.CircuitBreakerSizingController
	{
		#region FilterOnShortCircuit
		/// <summary>
		/// Filter new list of circuit breaker with short-circuit data
		/// </summary>
		/// <param name="circuitBreakerRangeName">name of the circuit breaker range which is to be filtered on short circuit.</param><param name="listCircuitBreaker">List of electrical equipments-circuit breaker which are to be filtered</param><param name="filiation">ia filiation</param><param name="ikMax">ik Max</param><param name="voltage">Upstream Voltage</param><param name="if2Max">Temporary short circuit</param><param name="ik1Max">Minimal current for Ph-N fault</param><param name="usage">it holds type of the switchgear</param><param name="sea">System earthing arrangement</param><param name="polarity">Holds the polarity</param><param name="upstreamProtectionSolutionList">List of protection solution of upstream equipment</param><param name="isFiliationForcedToFalse">whether filiation is to be forced to false</param><param name="isFiliationPossible">if system has filiation</param>
		/// <returns>
		/// The list of filtered electrical equipments-circuit breakers.
		/// </returns>
		private IEnumerable<DataRow> FilterOnShortCircuit(string circuitBreakerRangeName, IEnumerable<DataRow> listCircuitBreaker, bool filiation, double ikMax, double voltage, double if2Max, double ik1Max, SwitchgearStandardTypeOf usage, SystemEarthingArrangementEnumeration sea, PolarityEnumeration polarity, List<ProtectionSolutionForFiliation> upstreamProtectionSolutionList, bool isFiliationForcedToFalse, ref bool isFiliationPossible, SwitchgearStandardTypeOf theUsage, bool isWithRcd, bool isHeader, double vr)
		{
			// Breaking-capacity rows for this voltage and usage; a breaker can have several rows,
			// one per Icc value, and both branches below filter this list.
			IEnumerable<DataRow> listBreakingCapacity = CircuitBreakerRuntimeDatabase.LoadBreakingCapacityData(voltage, usage);
			// Without filiation a breaker is kept only if its own breaking capacity alone covers
			// ikMax.
			if (!filiation)
			{
				Dictionary<int, DataRow> breakingCapacityDictionary = new Dictionary<int, DataRow>();

				foreach (var breakingCapacity in listBreakingCapacity)
				{
					if (Convert.ToDouble((int)breakingCapacity["BREAKINGCAPACITY_Icc"]) >= ikMax)
					{
						int breakerId = (int)breakingCapacity["BREAKINGCAPACITY_BreakerId"];
						// The first row met for a breaker id wins, so the Icc copied onto the
						// breaker depends on the order returned by LoadBreakingCapacityData.
						// Example: rows Icc 25 and 36 for one id with ikMax 20 keep whichever
						// comes first.
						if (!breakingCapacityDictionary.Keys.Contains(breakerId))
						{
							breakingCapacityDictionary.Add((int)breakingCapacity["BREAKINGCAPACITY_BreakerId"], breakingCapacity);
						}
					}
				}

				List<DataRow> listCircuitBreaker2 = new List<DataRow>();

				foreach (var circuitBreaker in listCircuitBreaker)
				{
					int id = (int)circuitBreaker["BREAKER_BreakerId"];
					DataRow breakingCapacity = null;
					// Breakers with no qualifying capacity row are dropped here, so an empty
					// capacity list empties the result.
					breakingCapacityDictionary.TryGetValue(id, out breakingCapacity);
					if (breakingCapacity != null)
					{
						// The breaker row itself is changed, so the chosen Icc and Ics stay on the
						// caller's DataRow objects.
						circuitBreaker["BREAKER_Icc"] = breakingCapacity["BREAKINGCAPACITY_Icc"];
						circuitBreaker["BREAKER_Ics"] = breakingCapacity["BREAKINGCAPACITY_Ics"];
						listCircuitBreaker2.Add(circuitBreaker);
					}
				}

				listCircuitBreaker = listCircuitBreaker2;

				// This branch is only entered when filiation was asked for but had to be
				// abandoned; it checks whether the first upstream device could have given
				// cascading, to decide which breakers get a warning.
				if (isFiliationForcedToFalse)
				{
					var listOfUpstreamCircuitBreaker = new List<DataRow>();
					listOfUpstreamCircuitBreaker = listCircuitBreaker.ToList();
					listOfUpstreamCircuitBreaker = listOfUpstreamCircuitBreaker.Join(
						listBreakingCapacity,
						circuitBreaker => (int)circuitBreaker["BREAKER_BreakerId"],
						breakingCapacity => (int)breakingCapacity["BREAKINGCAPACITY_BreakerId"],
						(circuitBreaker, breakingCapacity) => new BreakerIccDataRow(circuitBreaker, breakingCapacity["BREAKINGCAPACITY_Icc"], breakingCapacity["BREAKINGCAPACITY_Ics"]).DataRow).ToList();
					// Only the first upstream solution is used; FirstOrDefault on an empty list
					// gives null, so the list must hold at least one entry here.
					FuseCombinationUnitSolution upstreamFuseCombinationUnitSolution = upstreamProtectionSolutionList.FirstOrDefault().SolutionSwitchgear as FuseCombinationUnitSolution;

					IEnumerable<DataRow> listOfDownstreamCircuitBreaker = null;
					if (upstreamFuseCombinationUnitSolution == null)
					{
						// For a single phase with shunted neutral the filiation tables are
						// searched at vr instead of the upstream voltage.
						if (polarity.ToString() == PolarityEnumeration.SinglePhasePhaseAndShuntedNeutral.ToString())
						{
							listOfDownstreamCircuitBreaker = CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndUpstreamBreaker(vr, upstreamProtectionSolutionList.FirstOrDefault().SolutionSwitchgear.IBreakDesignation.Value, ikMax).AsEnumerable();
						}
						else
						{
							listOfDownstreamCircuitBreaker = CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndUpstreamBreaker(voltage, upstreamProtectionSolutionList.FirstOrDefault().SolutionSwitchgear.IBreakDesignation.Value, ikMax).AsEnumerable();
						}
					}
					else
					{
						if (polarity.ToString() == PolarityEnumeration.SinglePhasePhaseAndShuntedNeutral.ToString())
						{
							listOfDownstreamCircuitBreaker = CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndUpstreamFuse(vr, upstreamFuseCombinationUnitSolution.FuseType.ToString(), ikMax).AsEnumerable();
						}
						else
						{
							listOfDownstreamCircuitBreaker = CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndUpstreamFuse(voltage, upstreamFuseCombinationUnitSolution.FuseType.ToString(), ikMax).AsEnumerable();
						}
					}

					// A filiation link only counts if the upstream device's trip unit rating fits
					// the link.
					listOfDownstreamCircuitBreaker = listOfDownstreamCircuitBreaker.Where(myFiliation => IsFiliationRespectUpstreamTripUnitRating(myFiliation, upstreamProtectionSolutionList.FirstOrDefault().SolutionSwitchgear.IProtectRating.Value));

					listOfUpstreamCircuitBreaker = listOfUpstreamCircuitBreaker.Join(
						listOfDownstreamCircuitBreaker,
						circuitBreaker => circuitBreaker["BREAKER_Designation"],
						myfiliation => myfiliation["FILIATION_DownCBBreaker"],
						(circuitBreaker, myfiliation) => new
						{
							circuitBreaker = circuitBreaker,
							myfiliation = myfiliation
						})
					.Where(c => IsFiliationRespectDownstreamTripUnitRating(upstreamProtectionSolutionList, c.myfiliation, c.circuitBreaker))
					.Select(c => new BreakerIccDataRow(c.circuitBreaker, c.myfiliation["FILIATION_EnhancedBrkCap"]).DataRow).ToList();

					foreach (var circuitBreaker in listCircuitBreaker)
					{
						// A breaker that got no cascading match is flagged, except under the
						// NetherlandsNen setting or when it already carries the LV/LV transformer
						// warning, so the two warnings are not stacked.
						if (!listOfUpstreamCircuitBreaker.Contains(circuitBreaker) && ElectricalResourcesResources.Instance.RegulationAreaSetting != "NetherlandsNen" && !ConvertDbBool((short)circuitBreaker["WARNING_ON_FILIATION_LVLVTRANSFORMER"]))
						{
							circuitBreaker["WARNING_ON_FILIATION"] = true;
							// WARNING_COUNT is assumed to be an int column already set, since it
							// is unboxed before incrementing.
							circuitBreaker["WARNING_COUNT"] = (int)circuitBreaker["WARNING_COUNT"] + 1;
						}
					}
				}

				// One-pole breaking capacity is checked only for distributed neutral with a single
				// phase and shunted neutral, and only when breakers are left.
				if (listCircuitBreaker.Any() && sea == SystemEarthingArrangementEnumeration.NeutralDistributed && polarity == PolarityEnumeration.SinglePhasePhaseAndShuntedNeutral)
				{
					listCircuitBreaker = FilterOnePoleBreakingCapacity(circuitBreakerRangeName, listCircuitBreaker, polarity, voltage, usage, if2Max);
				}

				// TN-C systems with a single phase and shunted neutral are checked against ik1Max
				// instead of ikMax.
				if (listCircuitBreaker.Any() && sea == SystemEarthingArrangementEnumeration.TnsystemCscheme && polarity == PolarityEnumeration.SinglePhasePhaseAndShuntedNeutral)
				{
					listCircuitBreaker = FilterIfMaxBreakingCapacity(circuitBreakerRangeName, listCircuitBreaker, voltage, ik1Max, theUsage);
				}
			}

			// With filiation each upstream device is tried in list order until one gives at least
			// one cascading match.
			if (filiation)
			{
				bool isOK = false;
				int count = upstreamProtectionSolutionList.Count;
				int index = 0;
				DataRow[] arrayCircuitBreaker = null;
				List<DataRow> arrayCircuitBreakerWithEnhancedIcc = new List<DataRow>();
				while (!isOK && index < count)
				{
					List<ProtectionSolutionForFiliation> currentCircuitBreaker = new List<ProtectionSolutionForFiliation>();
					currentCircuitBreaker.Add(upstreamProtectionSolutionList.ElementAt(index));
					// A device fed from a mutualized source block stops cascading: a warning key
					// is recorded and the method reruns without filiation, forced to false, with
					// this single device as upstream.
					if (currentCircuitBreaker.FindAll(x => x.IsFromMutualizedSourceBlock).Count != 0)
					{
						listWarningMessageKeys.Add(CircuitBreakerSizingMessageKey.WarningOnFiliationWithMutualizedSource);
						return this.FilterOnShortCircuit(circuitBreakerRangeName, listCircuitBreaker, false, ikMax, voltage, if2Max, ik1Max, usage, sea, polarity, currentCircuitBreaker, true, ref isFiliationPossible, theUsage, isWithRcd, isHeader, vr);
					}

					// Protection above an LV/LV transformer also stops cascading and reruns
					// without filiation.
					var AddressForLVLV = currentCircuitBreaker.FindAll(cb => cb.IsProtectionAboveLvTransformer);
					if (AddressForLVLV.Count > 0)
					{
						if (ElectricalResourcesResources.Instance.RegulationAreaSetting != "NetherlandsNen")
						{
							// The warning is set once but the count goes up once per matching
							// entry; since currentCircuitBreaker holds one item, that is one
							// increment per breaker.
							for (int i = 0; i < AddressForLVLV.Count; i++)
							{
								foreach (var circuitBreaker in listCircuitBreaker)
								{
									circuitBreaker["WARNING_ON_FILIATION_LVLVTRANSFORMER"] = true;
									circuitBreaker["WARNING_COUNT"] = (int)circuitBreaker["WARNING_COUNT"] + 1;
								}
							}
						}

						return this.FilterOnShortCircuit(circuitBreakerRangeName, listCircuitBreaker, false, ikMax, voltage, if2Max, ik1Max, usage, sea, polarity, currentCircuitBreaker, true, ref isFiliationPossible, theUsage, isWithRcd, isHeader, vr);
					}

					arrayCircuitBreaker = listCircuitBreaker.ToArray();
					// Except with distributed neutral, only capacity rows at or below ikMax are
					// kept, as cascading is what has to cover the gap. This narrows
					// listBreakingCapacity for every later iteration and for the fallback below.
					if (sea != SystemEarthingArrangementEnumeration.NeutralDistributed)
					{
						listBreakingCapacity = listBreakingCapacity.Where(breakingCapacity => Convert.ToDouble((int)breakingCapacity["BREAKINGCAPACITY_Icc"]) <= ikMax);
					}

					// A new row is built per matching capacity row, so a breaker with several rows
					// at or below ikMax can appear more than once.
					arrayCircuitBreakerWithEnhancedIcc = arrayCircuitBreaker.Join(
						listBreakingCapacity,
						circuitBreaker => (int)circuitBreaker["BREAKER_BreakerId"],
						breakingCapacity => (int)breakingCapacity["BREAKINGCAPACITY_BreakerId"],
						(circuitBreaker, breakingCapacity) => new BreakerIccDataRow(circuitBreaker, breakingCapacity["BREAKINGCAPACITY_Icc"], breakingCapacity["BREAKINGCAPACITY_Ics"]).DataRow).ToList();

					FuseCombinationUnitSolution upstreamFuseCombinationUnitSolution = currentCircuitBreaker.FirstOrDefault().SolutionSwitchgear as FuseCombinationUnitSolution;

					{
						IEnumerable<DataRow> listOfDownstreamCircuitBreaker = null;
						if (upstreamFuseCombinationUnitSolution == null)
						{
							if (polarity.ToString() == PolarityEnumeration.SinglePhasePhaseAndShuntedNeutral.ToString())
							{
								listOfDownstreamCircuitBreaker = CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndUpstreamBreaker(vr, currentCircuitBreaker.FirstOrDefault().SolutionSwitchgear.IBreakDesignation.Value, ikMax).AsEnumerable();
							}
							else
							{
								listOfDownstreamCircuitBreaker = CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndUpstreamBreaker(voltage, currentCircuitBreaker.FirstOrDefault().SolutionSwitchgear.IBreakDesignation.Value, ikMax).AsEnumerable();
							}
						}
						else
						{
							if (polarity.ToString() == PolarityEnumeration.SinglePhasePhaseAndShuntedNeutral.ToString())
							{
								listOfDownstreamCircuitBreaker = CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndUpstreamFuse(vr, upstreamFuseCombinationUnitSolution.FuseType.ToString(), ikMax).AsEnumerable();
							}
							else
							{
								listOfDownstreamCircuitBreaker = CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndUpstreamFuse(voltage, upstreamFuseCombinationUnitSolution.FuseType.ToString(), ikMax).AsEnumerable();
							}
						}

						// Under FranceNfc the links are also filtered on the RCD and header flags
						// of the filiation row.
						if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc")
						{
							if (isWithRcd || isHeader)
							{
								// Links flagged with RCD are kept unless a DT40 downstream sits
								// below an NSX400F or DT40 upstream; other links pass only if
								// their RCD flag matches isWithRcd.
								listOfDownstreamCircuitBreaker = listOfDownstreamCircuitBreaker.Where(myFiliation => (bool)myFiliation["FILIATION_CBWithRCD"] && (bool)myFiliation["FILIATION_CBWithRCD"] && (!myFiliation["FILIATION_DownCBBreaker"].ToString().Contains("DT40") || myFiliation["FILIATION_DownCBBreaker"].ToString().Contains("DT40") && !myFiliation["FILIATION_UpCBBreaker"].ToString().Contains("NSX400F") && !myFiliation["FILIATION_UpCBBreaker"].ToString().Contains("DT40")) || (bool)myFiliation["FILIATION_CBWithRCD"] == isWithRcd);
							}
							else
							{
								listOfDownstreamCircuitBreaker = listOfDownstreamCircuitBreaker.Where(myFiliation => (bool)myFiliation["FILIATION_CBWithRCD"] == isWithRcd);
							}

							if (isWithRcd || isHeader)
							{
								// Same rule applied again, this time matching the header flag
								// against isHeader.
								listOfDownstreamCircuitBreaker = listOfDownstreamCircuitBreaker.Where(myFiliation => (bool)myFiliation["FILIATION_CBWithRCD"] && (bool)myFiliation["FILIATION_CBWithRCD"] && (!myFiliation["FILIATION_DownCBBreaker"].ToString().Contains("DT40") || myFiliation["FILIATION_DownCBBreaker"].ToString().Contains("DT40") && !myFiliation["FILIATION_UpCBBreaker"].ToString().Contains("NSX400F") && !myFiliation["FILIATION_UpCBBreaker"].ToString().Contains("DT40")) || (bool)myFiliation["FILIATION_IsHeader"] == isHeader);
							}
							else
							{
								listOfDownstreamCircuitBreaker = listOfDownstreamCircuitBreaker.Where(myFiliation => (bool)myFiliation["FILIATION_IsHeader"] == isHeader);
							}
						}

						listOfDownstreamCircuitBreaker = listOfDownstreamCircuitBreaker.Where(myFiliation => IsFiliationRespectUpstreamTripUnitRating(myFiliation, currentCircuitBreaker.FirstOrDefault().SolutionSwitchgear.IProtectRating.Value));

						// The capacity is replaced by the enhanced breaking capacity of the
						// matched filiation link.
						arrayCircuitBreakerWithEnhancedIcc = arrayCircuitBreakerWithEnhancedIcc.Join(
							listOfDownstreamCircuitBreaker,
							circuitBreaker => circuitBreaker["BREAKER_Designation"],
							myfiliation => myfiliation["FILIATION_DownCBBreaker"],
							(circuitBreaker, myfiliation) => new
							{
								circuitBreaker = circuitBreaker,
								myfiliation = myfiliation
							})
						.Where(c => IsFiliationRespectDownstreamTripUnitRating(currentCircuitBreaker, c.myfiliation, c.circuitBreaker))
						.Select(c => new BreakerIccDataRow(c.circuitBreaker, c.myfiliation["FILIATION_EnhancedBrkCap"]).DataRow).ToList();

						// The first upstream device giving any match ends the loop; later devices
						// are not tried.
						if (arrayCircuitBreakerWithEnhancedIcc.Count != 0)
						{
							isOK = true;
						}
					}

					index++;
				}

				// When no single upstream device gives cascading, FranceNfc tries a two-level link
				// with the first two upstream devices before falling back to sizing without
				// filiation.
				if (arrayCircuitBreakerWithEnhancedIcc.Count == 0)
				{
					if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc")
					{
						IEnumerable<DataRow> listOfDownstreamCircuitBreaker = null;
						arrayCircuitBreaker = listCircuitBreaker.ToArray();
						listBreakingCapacity = listBreakingCapacity.Where(breakingCapacity => Convert.ToDouble((int)breakingCapacity["BREAKINGCAPACITY_Icc"]) <= ikMax);
						arrayCircuitBreakerWithEnhancedIcc = arrayCircuitBreaker.Join(
							listBreakingCapacity,
							circuitBreaker => (int)circuitBreaker["BREAKER_BreakerId"],
							breakingCapacity => (int)breakingCapacity["BREAKINGCAPACITY_BreakerId"],
							(circuitBreaker, breakingCapacity) => new BreakerIccDataRow(circuitBreaker, breakingCapacity["BREAKINGCAPACITY_Icc"], breakingCapacity["BREAKINGCAPACITY_Ics"]).DataRow).ToList();

						if (upstreamProtectionSolutionList.Count > 1)
						{
							if (polarity.ToString() == PolarityEnumeration.SinglePhasePhaseAndShuntedNeutral.ToString())
							{
								// Index 1 is passed as the first upstream designation and index 0
								// as the second, and only index 0's trip unit rating is checked.
								listOfDownstreamCircuitBreaker = CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndTwoUpstreamBreaker(vr, upstreamProtectionSolutionList[1].SolutionSwitchgear.IBreakDesignation.Value, upstreamProtectionSolutionList[0].SolutionSwitchgear.IBreakDesignation.Value, ikMax).AsEnumerable();
							}
							else
							{
								listOfDownstreamCircuitBreaker = CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndTwoUpstreamBreaker(voltage, upstreamProtectionSolutionList[1].SolutionSwitchgear.IBreakDesignation.Value, upstreamProtectionSolutionList[0].SolutionSwitchgear.IBreakDesignation.Value, ikMax).AsEnumerable();
							}

							listOfDownstreamCircuitBreaker = listOfDownstreamCircuitBreaker.Where(myFiliation => IsFiliationRespectTwoUpstreamTripUnitRating(myFiliation, upstreamProtectionSolutionList[0].SolutionSwitchgear.IProtectRating.Value));

							arrayCircuitBreakerWithEnhancedIcc = arrayCircuitBreakerWithEnhancedIcc.Join(
								listOfDownstreamCircuitBreaker,
								circuitBreaker => circuitBreaker["BREAKER_Designation"],
								myfiliation => myfiliation["FILIATION_DownCBBreaker"],
								(circuitBreaker, myfiliation) => new
								{
									circuitBreaker = circuitBreaker,
									myfiliation = myfiliation
								})
							.Where(c => IsFiliationTwoLevelsRespectDownstreamTripUnitRating(c.myfiliation, c.circuitBreaker))
							.Select(c => new BreakerIccDataRow(c.circuitBreaker, c.myfiliation["FILIATION_EnhancedBrkCap"]).DataRow).ToList();
						}
						else
						{
							// With only one upstream device no two-level link is possible, so the
							// result is emptied and the fallback without filiation follows.
							arrayCircuitBreakerWithEnhancedIcc.Clear();
						}

						if (arrayCircuitBreakerWithEnhancedIcc.Count != 0)
						{
							isFiliationPossible = true;
							listCircuitBreaker = arrayCircuitBreakerWithEnhancedIcc;
						}
						else
						{
							// Fallback: rerun without filiation, forced to false, so breakers that
							// lack cascading get warnings.
							return this.FilterOnShortCircuit(circuitBreakerRangeName, listCircuitBreaker, false, ikMax, voltage, if2Max, ik1Max, usage, sea, polarity, upstreamProtectionSolutionList, true, ref isFiliationPossible, theUsage, isWithRcd, isHeader, vr);
						}
					}
					else
					{
						return this.FilterOnShortCircuit(circuitBreakerRangeName, listCircuitBreaker, false, ikMax, voltage, if2Max, ik1Max, usage, sea, polarity, upstreamProtectionSolutionList, true, ref isFiliationPossible, theUsage, isWithRcd, isHeader, vr);
					}
				}
				else
				{
					// Cascading found: the result is the rebuilt rows carrying the enhanced
					// capacity, not the input rows.
					isFiliationPossible = true;
					listCircuitBreaker = arrayCircuitBreakerWithEnhancedIcc;
				}
			}

			return listCircuitBreaker;
		}
		#endregion
	}
}
