using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.PhaseConnection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.Controller {
	/// <summary>
	/// Base property change use case managing phase balancing on polarity change
	/// </summary>
	public abstract class UseCaseChangePropertyManagePhaseBalancing<TPhaseBalancerType> : UseCaseChangeProperty where TPhaseBalancerType: PolarityChangePhaseBalancer, new() {

		private bool needPhaseBalancing=false;
		private PolarityChangePhaseBalancer phaseBalancer;
		private PolarityEnumeration newPolarity;

		/// <summary>
		/// Initializes a new instance of the <see cref="UseCaseChangePropertyManagePhaseBalancing{TPhaseBalancerType}" /> class.
		/// </summary>
		/// <param name="theParentController">Parent controller of this instance</param>
		protected UseCaseChangePropertyManagePhaseBalancing(KernelController theParentController)
			: base(theParentController) {
		}
		/// <summary>
		/// Determine if the change of polarity needs pole balancing.
		/// </summary>
		/// <param name="theNewValueToSet">The new value to set.</param>
		/// <param name="theNewDisplayValueToSet">The new display value to set.</param>
		/// <param name="theElectricalPropertyToModify">The electrical property to modify.</param>
		/// <returns>
		///     <c>true</c> if [is phase balancing needed] [the specified new value]; otherwise, <c>false</c>.
		/// </returns>
		private bool IsPhaseBalancingRelevant(object theNewValueToSet, string theNewDisplayValueToSet, ElectricalProperty theElectricalPropertyToModify) {
			// The polarity comes from the raw value when no display value is given; otherwise from
			// the display text mapped back to its key.
			string candidateNewValue = string.Empty;
			// Get the new polarity
			if (theNewDisplayValueToSet == null) {
				candidateNewValue = theNewValueToSet as string;
			} else {
				candidateNewValue = GetValueFromDisplayValue(theNewDisplayValueToSet, theElectricalPropertyToModify);
			}
			// Throws when the candidate is not a polarity name, including the empty string
			// returned when no display text matches.
			newPolarity = (PolarityEnumeration)System.Enum.Parse(typeof(PolarityEnumeration), candidateNewValue);

			// Get the polarity balance
			return PolarityChangePhaseBalancer.IsPhaseBalancingRelevantOnPolarityChange(newPolarity);
		}
		/// <summary>
		/// get the value id from the display value.
		/// </summary>
		/// <param name="theNewDisplayValueToSet">The new display value to set.</param>
		/// <param name="theElectricalPropertyToModify">The electrical property to modify.</param>
		/// <returns></returns>
		private static string GetValueFromDisplayValue(string theNewDisplayValueToSet, ElectricalProperty theElectricalPropertyToModify) {
			// Stays empty when no choice's display text matches, leading to a parse failure in the
			// caller.
			string result = string.Empty;
			var electricalPropertyChoiceList = theElectricalPropertyToModify.GetValueList() as Dictionary<string, string>;
			foreach (var key in electricalPropertyChoiceList.Keys) {
				// Ordinal, case-sensitive comparison; the first matching key wins.
				if (electricalPropertyChoiceList[key].Equals(theNewDisplayValueToSet)) {
					result = key;
					break;
				}
			}
			return result;
		}

		public void PreparePhaseBalancingBeforeChangingProperty(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet) {
			// Reset on every call because the instance is reused; otherwise a balancer from a
			// previous launch would be applied again.
			needPhaseBalancing = false;
			// Only polarity changes can trigger this balancing; any other key leaves it disabled.
			if (theElectricalPropertyToModify.Key!="EC.CMP.ATT.Polarity" ){
				return ;
			}
			needPhaseBalancing = IsPhaseBalancingRelevant(theNewValueToSet, theNewDisplayValueToSet, theElectricalPropertyToModify);
			if (!needPhaseBalancing) {
				return;
			}

			// Load branch reconnection
			phaseBalancer = new TPhaseBalancerType();
			// Initialized with the network before the property is changed, together with the new
			// polarity.
			phaseBalancer.Initialize(ParentController.CurrentProject.CurrentElectricalNetwork, ownerComponent, newPolarity);

		}
		/// <summary>
		/// Apply phase balancing for polarity change use cases.
		/// </summary>
		public void ApplyPhaseBalancingIfNeeded() {

			// Use the update phase balancer
			if (needPhaseBalancing) {
				// The balancer exists only when needPhaseBalancing is true, so it must be prepared
				// first within the same launch.
				phaseBalancer.BalancePhase();
			}

		}
	}
}
