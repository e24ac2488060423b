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
	/// Network BTS for distribution
	/// </summary>
	[Serializable()]
	public class NetBtsDistribution : Distribution, IDistribution, INetBts, ISizingResultManagedByController, IHasResult, ICauseVoltageDrop
	{
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="electricalComponentItem">electrical item BTS</param>
        /// <param name="block">Functional Block</param>
        public NetBtsDistribution(Bts electricalComponentItem, FunctionalBlock block) : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetBtsDistribution)
		{
		}
				
		/// <summary>
        /// Get or set the BTS 
		/// </summary>
		public Bts ElectricalComponent
		{
			get {
				// Yields null rather than throwing when the stored component is not a Bts.
				return base.ElectricalComponent as Bts;
			}
			set {
				base.ElectricalComponent = value;
			}
		}
		
		/// <summary>
		/// Get the BTS solution
		/// </summary>
		/// <value>BTS solution</value>
		/// <returns>BTS solution</returns>
		public BtsSolution BtsCurrentSolution
		{
			// Throws when CurrentSolution is of another type; null passes through as null.
			get { return (BtsSolution)CurrentSolution; }
		}
		
		/// <summary>
		/// Get the beginning network component
		/// </summary>
		public ElectricalNetworkComponent ElectricalNetworkComponent
		{
			get{return this;}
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
			// One exploitation component is created per exploitation mode id.
			return new ExploitationNetBtsDistribution(this, exploitationModeId);
		}
		#region ISizingResultManagedByController Members
		public bool ISizingResultManagedByController
		{
			get { return true; }
		}
		#endregion
		
		/// <summary>
		/// Create the display result associated to this type of electrical network component
		/// </summary>
		/// <returns>Display result</returns>
		/// <exception cref="">no</exception>
		protected override DisplayResult CreateDisplayResult(){
			DisplayResult DisplayResult = DisplayResultFactory.Instance.CreateDistributionBtsDisplayResult();
			DisplayResult.IsManualOrAlternateChoiceManaged = true;
			DisplayResult.IsManualChoiceEnabled = true;
			return DisplayResult;
		}
		
		/// <summary>
		/// Calculate the voltage drop for this component
		/// </summary>
		/// <param name="exploitationModeId">exploitation mode id</param>
		/// <returns>voltage drop value</returns>
		public VoltageDropValues CalculateVoltageDrop(Guid exploitationModeId, JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop.ImpedanceSet impedanceSet, params object[] voltageDropParameter)
        {
            // A double-fed BTS skips the calculation and returns an empty VoltageDropValues
            // instead of a computed drop.
            if (this.Bts.FeedersDistribution.Value == FeedersDistributionType.DoubleFeeding.ToString())
            { 
                return new VoltageDropValues();
            }
            // Reached only for feeding types other than double feeding; the impedance set must be
            // a BtsImpedance or the cast throws.
            BtsImpedance impedance = ((JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop.BtsImpedance)(impedanceSet));
            NetBtsDistributionVoltageDropCalculator elBtsDistributionDropCalculator = new NetBtsDistributionVoltageDropCalculator();
            elBtsDistributionDropCalculator.Initialize(this, exploitationModeId, impedance, voltageDropParameter);
            return elBtsDistributionDropCalculator.CalculateAllVoltageDrop();
		}
		
		/// <summary>
		/// Non-uniform loading : Calculate the voltage drop for this component
		/// </summary>
		/// <param name="exploitationModeId">exploitation mode id</param>
		/// <returns>voltage drop value</returns>
		public VoltageDropValues CalculateVoltageDropNonUniformBts(Guid exploitationModeId, JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop.ImpedanceSet impedanceSet, params object[] voltageDropParameter)
		{
			// Non-uniform loading uses its own calculator but the same BtsImpedance requirement.
			BtsImpedance impedance = (BtsImpedance)impedanceSet;
			NetBtsNonUniformDistributionVoltageDropCalculator elBtsDistributionDropCalculator = new NetBtsNonUniformDistributionVoltageDropCalculator();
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
			// Ks is computed first, because CalculatePowerDemand uses it.
			exploitationElectricalComponent.CalculateAutomaticKs();

			//Caclulate the powers
			exploitationElectricalComponent.CalculatePowerDemand();
			//Propagate the new power demand to terminals.
			return PropagateComponentPowerToTerminals(theExploitationModeId, exploitationElectricalComponent);
		}
		
		/// <summary>
		/// Get the Number of feeders
		/// </summary>
		/// <returns>Number of feeders</returns>
		public int ReadFeederNumber()
		{
			// Only Output terminals with a tap-off linked count as feeders; input terminals and the free
			// output a removed link leaves are excluded.
			return AllTerminals.Values.Count(t => t.Type == TerminalType.Output && t.ConnectedConnection != null);
		}

		/// <summary>
		/// Method used to calculate the Kc
		/// </summary>
		/// <returns>Kc value</returns>
		public double CalculateKc()
		{
			// Kc = (n + 1) / (2n); for example 3 feeders give 4/6 ≈ 0.667 and 1 feeder gives 1.0.
			// With no output terminals the divisor is zero, and double division then yields
			// positive infinity.
			int nbOutputBusbar = ReadFeederNumber();
			return (double)(nbOutputBusbar + 1) / (double)(2 * nbOutputBusbar);
		}

		/// <summary>
		/// Update the solution wishes using the data from the current solution
		/// </summary>
		public override void UpdateSolutionWishes()
		{
			BtsSolution mater = this.CurrentSolution as BtsSolution;
			if ((mater != null) ) {
				// Replaces any earlier wishes; nothing changes when there is no BtsSolution.
				this.SolutionWishes = new BtsSolutionWishes();
				(this.SolutionWishes as BtsSolutionWishes ).Constitution = mater.ConstitutionString;
				(this.SolutionWishes as BtsSolutionWishes ).Designation = mater.Designation;
				(this.SolutionWishes as BtsSolutionWishes ).Range = mater.RangeDesignation;
			}
		}

		/// <summary>
		/// A distribution BTS never counts as a primary busbar.
		/// </summary>
		public override bool IsPrimaryBusbar()
		{
			return false;
		}
	}
}
