using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using NASDATA = JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
	/// <summary>
	/// Network BTS for lighting distribution
	/// </summary>
	[Serializable()]
	public class NetBtsLighting : Distribution, IDistribution, INetBts, ISizingResultManagedByController, IHasResult, ICauseVoltageDrop
	{
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="electricalComponentItem">electrical item where the BTS is defined</param>
        /// <param name="block">Functional block to which this component is associated</param>
		public NetBtsLighting(Bts electricalComponentItem, FunctionalBlock block) : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetBtsLighting)
		{
		}

        /// <summary>
        /// Get or set the BTS object
        /// </summary>
		public Bts ElectricalComponent
		{
			get {
				// Reads the base component as Bts; this yields null rather than throwing when the
				// stored component is of another type.
				return base.ElectricalComponent as Bts;
			}
			set {
				base.ElectricalComponent = value;
			}
		}
		
		/// <summary>
		/// Get the BTS solution
		/// </summary>
		/// <value>Bts solution</value>
		/// <returns>BTS solution</returns>
		/// <exception cref="">no</exception>
		public BtsSolution BtsCurrentSolution
		{
			// A direct cast, so it throws InvalidCastException when CurrentSolution is not a
			// BtsSolution, but returns null when CurrentSolution is null.
			get { return (BtsSolution)CurrentSolution; }
		}
		
		/// <summary>
        /// Get the beginning network component
        /// </summary>
		public ElectricalNetworkComponent ElectricalNetworkComponent
		{
			// Returns this component itself, so callers reaching it through INetBts get the same
			// object.
			get { return this; }
		}
		
		/// <summary>
        /// Get the BTS
        /// </summary>
        /// <value>BTS</value>
		public Bts Bts
		{
			get { return this.ElectricalComponent; }
		}
	
		/// <summary>
		/// Create the component network
		/// </summary>
		/// <returns>network component</returns>
		/// <exception cref="">no</exception>
		protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId){
			// Each exploitation mode gets its own exploitation component, keyed by the mode id
			// passed in.
			return new ExploitationNetBtsLighting(this, exploitationModeId);
		}
		
		/// <summary>
		/// Create the display result associated to this type of electrical network component
		/// </summary>
		/// <returns>Display result</returns>
		/// <exception cref="">no</exception>
		protected override DisplayResult CreateDisplayResult()
		{
			DisplayResult  DisplayResult ;
			DisplayResult = DisplayResultFactory.Instance.CreateLightingBtsDisplayResult();
			// Manual and alternate choice are both enabled for lighting BTS results, unlike
			// busbars, which disable them.
			DisplayResult.IsManualOrAlternateChoiceManaged = true;
			DisplayResult.IsManualChoiceEnabled = true;
			return DisplayResult;
		}
		
		/// <summary>
		/// Update the solution wishes using the data from the current solution
		/// </summary>
		public override void UpdateSolutionWishes()
		{
			// Nothing changes when there is no current BtsSolution, so earlier wishes are kept.
			BtsSolution mater = this.CurrentSolution as BtsSolution;
			if ((mater != null) ) {
				// A fresh wishes object replaces any earlier one, so fields not copied below are
				// reset.
				this.SolutionWishes = new BtsSolutionWishes();
				(this.SolutionWishes as BtsSolutionWishes ).Constitution = mater.ConstitutionString;
				(this.SolutionWishes as BtsSolutionWishes ).Designation = mater.Designation;
				(this.SolutionWishes as BtsSolutionWishes ).Range = mater.RangeDesignation;
			}
		}
		
		/// <summary>
		/// Calculate the voltage drop for this component
		/// </summary>
		/// <param name="exploitationModeId">exploitation mode id</param>
		/// <returns>voltage drop value</returns>
		public VoltageDropValues CalculateVoltageDrop(Guid exploitationModeId, JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop.ImpedanceSet impedanceSet, params object[] voltageDropParameter)
		{
			// The impedance set must be a BtsImpedance; any other type makes this cast throw.
			BtsImpedance impedance = ((JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop.BtsImpedance)(impedanceSet));
			// Lighting BTS reuses the distribution BTS calculator, so both kinds share one voltage
			// drop method.
			NetBtsDistributionVoltageDropCalculator elBtsDistributionDropCalculator = new NetBtsDistributionVoltageDropCalculator();
			elBtsDistributionDropCalculator.Initialize(this, exploitationModeId, impedance, voltageDropParameter);
			return elBtsDistributionDropCalculator.CalculateAllVoltageDrop();
		}
		
		/// <summary>
		/// Function to propagate power demand in the network according to the voltage pattern from the source connected
		/// </summary>
		/// <param name="theExploitationModeId">current exploitation mode</param>
		/// <param name="theTerminal">Terminal from which the propagation has to be done</param>
		/// <returns>List of terminal for which the propagation has led to the definition of a new elements</returns>
		protected override List<Terminal> DoPropagatePowerDemand(Guid theExploitationModeId, Terminal theTerminal)
		{
			//'For each Exploitation Mode, calculate the Ks to update the PDB by kS before recomputing
			ExploitationComponentWihtKs exploitationElectricalComponent = this.ExploitationElectricalComponentDictionary[theExploitationModeId] as ExploitationComponentWihtKs;
			// Ks must be computed before power demand, because the demand is scaled by it;
			// reversing these calls would use a stale Ks.
			exploitationElectricalComponent.CalculateAutomaticKs();
			//Caclulate the powers
			exploitationElectricalComponent.CalculatePowerDemand();
			//Propagate the new power demand to terminals.
			return PropagateComponentPowerToTerminals(theExploitationModeId, exploitationElectricalComponent);
		}

		#region ISizingResultManagedByController Members
		public bool ISizingResultManagedByController
		{
			get { return true; }
		}

		/// <summary>
		/// A lighting BTS never counts as a primary busbar.
		/// </summary>
		public override bool IsPrimaryBusbar()
		{
			return false;
		}
		#endregion

	}
}
