using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
	/// <summary>
	/// Represents connection between 2 components
	/// </summary>
	public class CalculationConnexion:IIdentifiable
	{
		#region Properties
		/// <summary>
		/// Unique Id of the object
		/// </summary>
		private Guid componentId;
		/// <summary>
		/// Unique Id of the object
		/// </summary>
		public Guid Id
		{
			get { return componentId; }
			set { componentId = value; }
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor of calculation connexion
		/// </summary>
		/// <param name="myDesignNetworkConnexion">The connexion of design network</param>
		/// <param name="mySystemEarthingArrangement">Type of earthing</param>
		/// <param name="myPolarity">Fluid polarity</param>
		/// <param name="myPhasePhaseVoltage">phase phase voltage</param>
		/// <param name="myUpstreamConnectedcomponent">Upstream connected component may be Cable or Bus</param>
		/// <param name="myDownstreamConnectedcomponent">Downstream connected component may be Breaker or Fuse or Bus</param>
		/// <param name="myCardinality">Cardinality of branch</param>
		/// <param name="myExploitationModeCollection">Exploitation mode collection</param>
		/// <param name="myIsShortCircuitNode">Is short circuit point to be calculated</param>
		/// <param name="myIfShortCircuitCurrentMustBeCalculated">Whether the If short circuit current must be calculated</param>
		public CalculationConnexion(Connection myDesignNetworkConnexion, SystemEarthingArrangementEnumeration mySystemEarthingArrangement, PolarityEnumeration myPolarity,
			double myPhasePhaseVoltage, CalculationComponent myUpstreamConnectedcomponent, CalculationComponent myDownstreamConnectedcomponent,
			int myCardinality, Collection<Guid> myExploitationModeCollection, bool myIsShortCircuitNode, bool myIfShortCircuitCurrentMustBeCalculated) : this(myDesignNetworkConnexion,
				mySystemEarthingArrangement,  myPolarity, myPhasePhaseVoltage, myUpstreamConnectedcomponent, myDownstreamConnectedcomponent,
			myCardinality, myExploitationModeCollection, myIsShortCircuitNode, myIfShortCircuitCurrentMustBeCalculated, true) {
		}

        #region ExploitationCalculationConnexionDictionary
        /// <summary>
        /// Dictionary for exploitation
        /// </summary>
        private ExploitationModeComponentDictionary<ExploitationCalculationConnexion>
            exploitationCalculationConnexionDictionaryProperty = new ExploitationModeComponentDictionary<ExploitationCalculationConnexion>();
        #endregion ExploitationCalculationConnexionDictionary

		/// <summary>
		/// Defaults to true, so a connexion takes part in short-circuit propagation unless this is
		/// cleared.
		/// </summary>
		private bool _usedForShortCircuitPropagation = true;

		/// <summary>
		/// Is short circuit point to be calculated
		/// </summary>
		private bool isShortCircuitNodeProperty;

		/// <summary>
		/// Constructor for short circuit for dual component on substition or transformer
		/// </summary>
		/// <param name="hasDownStream">true when a downstream component is required</param>
		public CalculationConnexion(Connection myDesignNetworkConnexion, SystemEarthingArrangementEnumeration mySystemEarthingArrangement,
			PolarityEnumeration myPolarity, double myPhasePhaseVoltage, CalculationComponent myUpstreamConnectedcomponent,
			CalculationComponent myDownstreamConnectedcomponent, int myCardinality, Collection<Guid> myExploitationModeCollection,
			bool myIsShortCircuitNode, bool myIfShortCircuitCurrentMustBeCalculated, bool hasDownStream) {
			// The upstream component is required in both constructors; the downstream one may be
			// null only when hasDownStream is false.
			if (myUpstreamConnectedcomponent == null)
				throw new ArgumentNullException("myUpstreamConnectedcomponent");
			if (hasDownStream && myDownstreamConnectedcomponent == null)
				throw new ArgumentNullException("myDownstreamConnectedcomponent");
			// A negative cardinality is rejected, though the value is otherwise neither stored nor
			// used here.
			if (myCardinality < 0)
				throw new ArgumentOutOfRangeException("myCardinality");

			// Each instance gets a fresh identifier, so two connexions built from the same design
			// connection still have different Ids.
			this.componentId = Guid.NewGuid();

			this.designeNetworkConnexionProperty = myDesignNetworkConnexion;
			this.systemEarthingArrangementProperty = mySystemEarthingArrangement;
			this.polarityProperty = myPolarity;
			this.phasePhaseVoltageProperty = myPhasePhaseVoltage;
			this.upstreamConnectedComponentProperty = myUpstreamConnectedcomponent;
			this.downstreamConnectedComponentProperty = myDownstreamConnectedcomponent;
			this.isShortCircuitNodeProperty = myIsShortCircuitNode;
			// Must be set before the loop is reached only through the short-circuit flag; the
			// exploitation entries receive isShortCircuitNodeProperty as it stands at
			// construction.
			this.IfShortCircuitCurrentMustBeCalculated = myIfShortCircuitCurrentMustBeCalculated;
			// A null mode collection is allowed and leaves the dictionary empty, so
			// MaxShortCircuits returns an empty set and IsDownstreamFeeder returns false.
			if (myExploitationModeCollection != null) {
				foreach (Guid exploitationMode in myExploitationModeCollection) {
					// One exploitation connexion per mode; a duplicate mode Guid in the collection
					// reaches the dictionary's Add twice.
					this.exploitationCalculationConnexionDictionaryProperty.Add(exploitationMode, new ExploitationCalculationConnexion(this, exploitationMode, this.isShortCircuitNodeProperty));
				}
			}
		}
		#endregion

		#region properties
		#region ExploitationCalculationConnexionDictionary
		/// <summary>
		/// Dictionary of exploitation calculation connexions
		/// </summary>
		public ExploitationModeComponentDictionary<ExploitationCalculationConnexion>
		ExploitationCalculationConnexionDictionary {
			get { return exploitationCalculationConnexionDictionaryProperty; }
			set { exploitationCalculationConnexionDictionaryProperty = value; }
		}
		#endregion ExploitationCalculationConnexionDictionary

		#region UpstreamConnectedComponent

		private CalculationComponent upstreamConnectedComponentProperty;
		/// <summary>
		/// Upstream connected component
		/// </summary>
		public CalculationComponent UpstreamConnectedComponent {
			get { return upstreamConnectedComponentProperty; }
		}
		#endregion UpstreamConnectedComponent

		#region DownstreamConnectedComponent

		private CalculationComponent downstreamConnectedComponentProperty;
		/// <summary>
		/// Downstream connected component
		/// </summary>
		public CalculationComponent DownstreamConnectedComponent {
			get { return downstreamConnectedComponentProperty; }
		}
		#endregion DownstreamConnectedComponent

		#region ElectricalNetworkConnexion

		private Connection designeNetworkConnexionProperty;
		public  Connection ElectricalNetworkConnexion {
			get { return designeNetworkConnexionProperty; }
			set { designeNetworkConnexionProperty = value; }
		}
		#endregion ElectricalNetworkConnexion

		#region SystemEarthingArrangement

		private SystemEarthingArrangementEnumeration systemEarthingArrangementProperty;
		/// <summary>
		/// earthing type
		/// </summary>
		public SystemEarthingArrangementEnumeration SystemEarthingArrangement {
			get { return systemEarthingArrangementProperty; }
			set { systemEarthingArrangementProperty = value; }
		}
		#endregion SystemEarthingArrangement

		#region Polarity

		private PolarityEnumeration polarityProperty;
		public PolarityEnumeration Polarity
		{
			get { return polarityProperty; }
			set { polarityProperty = value; }
		}
		#endregion Polarity

		#region PhasePhase

		private double phasePhaseVoltageProperty;
		public  double PhasePhaseVoltage {
			get { return phasePhaseVoltageProperty; }
			set { phasePhaseVoltageProperty = value; }
		}
		#endregion PhasePhase

		#region MaxShortCircuits
		/// <summary>
		/// Return max value over all exploitations of short circuits
		/// </summary>
		public ShortCircuitSet MaxShortCircuits {
			get {
				// Starts from a new set and keeps, for each value, the largest over all
				// exploitation modes; with no modes the result is the new set unchanged.
				ShortCircuitSet shortCircuitSetMax = new ShortCircuitSet();
				//Foreach ExploitationMode
				foreach (ExploitationCalculationConnexion exploitationCalculationConnexion in this.ExploitationCalculationConnexionDictionary.Values) {
					shortCircuitSetMax.UpdateWithMaxValue(exploitationCalculationConnexion.ShortCircuitSetValue);
				}
				return shortCircuitSetMax;
			}
		}
		#endregion MaxShortCircuits

		#region IfShortCircuitCurrentMustBeCalculated

		private bool _ifShortCircuitCurrentMustBeCalculated;
		public bool IfShortCircuitCurrentMustBeCalculated {
			get { return _ifShortCircuitCurrentMustBeCalculated; }
			set { _ifShortCircuitCurrentMustBeCalculated = value; }
		}
		#endregion IfShortCircuitCurrentMustBeCalculated

		#region UsedForShortCircuitPropagation

		public bool UsedForShortCircuitPropagation {
			get { return _usedForShortCircuitPropagation; }
			set { _usedForShortCircuitPropagation = value; }
		}
		#endregion UsedForShortCircuitPropagation
		#region IsDownstreamFeeder

		/// <summary>
		/// Readonly property.
		/// Return true if one exploitation calculation connection is a downstream feeder
		/// </summary>
		public bool IsDownstreamFeeder {
			get {
				// True as soon as any mode reports a downstream feeder; the order of modes does
				// not matter.
				foreach (ExploitationCalculationConnexion exploitationCalculationConnexion in this.ExploitationCalculationConnexionDictionary.Values) {
					if (exploitationCalculationConnexion.IsDownstreamFeeder) {
						return true;
					}
				}
				return false;
			}
		}
		#endregion IsDownstreamFeeder
		#endregion
	}
}
