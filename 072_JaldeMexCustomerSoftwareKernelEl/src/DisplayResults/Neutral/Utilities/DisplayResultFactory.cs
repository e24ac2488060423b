using System;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities
{
	/// <summary>
	/// Represents a factory that creates concrete product instances.
	/// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There are only one line of code.")]
    [Serializable]
    public abstract class DisplayResultFactory
	{
		#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayResultFactory" /> class.
        /// </summary>
		protected DisplayResultFactory() { }
		#endregion

		#region Methods
		/// <summary>
		/// Gets the factory held by the display result resources.
		/// </summary>
		/// <returns>The factory.</returns>
		public static DisplayResultFactory Instance 
		{ 
			// Callers should go through this property rather than a concrete factory, so the
			// regional choice stays in one place.
			get 
			{ 
				// Returns whichever factory the display result resources hold, so the regional
				// subclass in use is chosen there, not here. Each call reads it again, so no
				// factory is cached in this class.
				return DisplayResultResources.Instance.DisplayResultFactory; 
			} 
		}		

        /// <summary>
        /// Creates the CircuitBreakerDisplayResult.
        /// </summary>
        /// <returns>A new concrete CircuitBreakerDisplayResult.</returns>
        public abstract CircuitBreakerDisplayResult CreateCircuitBreakerDisplayResult();

        /// <summary>
        /// Creates the FuseCombinationUnitDisplayResult.
        /// </summary>
        /// <returns>A new concrete FuseCombinationUnitDisplayResult.</returns>
        public abstract FuseCombinationUnitDisplayResult CreateFuseCombinationUnitDisplayResult();
        
        /// <summary>
        /// Creates the VariableSpeedDriveDisplayResult.
        /// </summary>
        /// <returns>A new concrete VariableSpeedDriveDisplayResult.</returns>
        public abstract VariableSpeedDriveDisplayResult CreateVariableSpeedDriveDisplayResult();
        
        /// <summary>
		/// Creates the SwitchDisplayResult.
		/// </summary>
		/// <returns>A new concrete SwitchDisplayResult.</returns>
		public abstract SwitchDisplayResult CreateSwitchDisplayResult();

        /// <summary>
        /// Creates the CableDisplayResult.
        /// </summary>
        /// <returns>A new concrete CableDisplayResult.</returns>
        public abstract CableDisplayResult CreateCableDisplayResult();

        /// <summary>
        /// Creates the MVCableDisplayResult.
        /// </summary>
        /// <returns>A new concrete MVCableDisplayResult.</returns>
        public abstract MVCableDisplayResult CreateMVCableDisplayResult();

        /// <summary>
        /// Creates the SynchronousGeneratorDisplayResult.
        /// </summary>
        /// <returns>A new concrete SynchronousGeneratorDisplayResult.</returns>
        public abstract SynchronousGeneratorDisplayResult CreateSynchronousGeneratorDisplayResult();

        /// <summary>
        /// Creates the TransformerDisplayResult.
        /// </summary>
        /// <returns>A new concrete TransformerDisplayResult.</returns>
        public abstract TransformerDisplayResult CreateTransformerDisplayResult();

        /// <summary>
        /// Creates the UpsDisplayResult.
        /// </summary>
        /// <returns>A new concrete UpsDisplayResult.</returns>
        public abstract UpsDisplayResult CreateUpsDisplayResult();

        /// <summary>
        /// Creates the LVNetworkFeederDisplayResult.
        /// </summary>
        /// <returns>A new concrete LVNetworkFeederDisplayResult.</returns>
        public abstract LVNetworkFeederDisplayResult CreateLVNetworkFeederDisplayResult();

        /// <summary>
        /// Creates the BusbarDisplayResult.
        /// </summary>
        /// <returns>A new concrete BusbarDisplayResult.</returns>
        public abstract BusbarDisplayResult CreateBusbarDisplayResult();

        /// <summary>
        /// Creates the LVSwitchBoardDisplayResult.
        /// </summary>
        /// <returns>A new concrete LVSwitchBoardDisplayResult.</returns>
        public abstract LVSwitchBoardDisplayResult CreateLVSwitchBoardDisplayResult();

        /// <summary>
        /// Creates the RcdDisplayResult.
        /// </summary>
        /// <returns>A new concrete RcdDisplayResult.</returns>
        public abstract RcdDisplayResult CreateRcdDisplayResult();

        /// <summary>
        /// Creates the ModularContactorDisplayResult.
        /// </summary>
        /// <returns>A new concrete ModularContactorDisplayResult.</returns>
        public abstract ModularContactorDisplayResult CreateModularContactorDisplayResult();

        /// <summary>
        /// Creates the ContactorDisplayResult.
        /// </summary>
        /// <returns>A new concrete ContactorDisplayResult.</returns>
        public abstract ContactorDisplayResult CreateContactorDisplayResult();

        /// <summary>
        /// Creates the SoftStarterDisplayResult.
        /// </summary>
        /// <returns>A new concrete SoftStarterDisplayResult.</returns>
        public abstract SoftStarterDisplayResult CreateSoftStarterDisplayResult();

        /// <summary>
        /// Creates the ThermalRelayDisplayResult.
        /// </summary>
        /// <returns>A new concrete ThermalRelayDisplayResult.</returns>
        public abstract ThermalRelayDisplayResult CreateThermalRelayDisplayResult();

        /// <summary>
        /// Creates the LVLVDisplayResult.
        /// </summary>
        /// <returns>A new concrete LVLVDisplayResult.</returns>
        public abstract LVLVTransformerDisplayResult CreateLVLVTransformerDisplayResult();

        /// <summary>
        /// Creates the BtsDisplayResult.
        /// </summary>
        /// <returns>A new concrete BtsDisplayResult.</returns>
        public abstract DisplayResult CreateBtsDisplayResult();

        /// <summary>
        /// Creates the distribution BtsDisplayResult.
        /// </summary>
        /// <returns>A new concrete distribution BtsDisplayResult.</returns>
        public abstract DisplayResult CreateDistributionBtsDisplayResult();

        /// <summary>
        /// Creates the lighting BtsDisplayResult.
        /// </summary>
        /// <returns>A new concrete lighting BtsDisplayResult.</returns>
        public abstract DisplayResult CreateLightingBtsDisplayResult();

        /// <summary>
        /// Creates the HVNetworkFeederDisplayResult.
        /// </summary>
        /// <returns>A new concrete HVNetworkFeederDisplayResult.</returns>
        public abstract DisplayResult CreateHVNetworkFeederDisplayResult();

        /// <summary>
        /// Creates the LoadDisplayResult.
        /// </summary>
        /// <returns>A new concrete LoadDisplayResult.</returns>
        public abstract DisplayResult CreateLoadDisplayResult();

        /// <summary>
        /// Creates the CapacitorDisplayResult.
        /// </summary>
        /// <returns>A new concrete CapacitorDisplayResult.</returns>
        public abstract CapacitorDisplayResult CreateCapacitorDisplayResult();

        /// <summary>
        /// Creates the MVProtectionDisplayResult.
        /// </summary>
        /// <returns>A new concrete MVProtectionDisplayResult.</returns>
        public abstract MVProtectionDisplayResult CreateMVProtectionDisplayResult();

        /// <summary>
        /// Creates the SurgeArresterDisplayResult.
        /// </summary>
        /// <returns>A new concrete SurgeArresterDisplayResult.</returns>
        public abstract SurgeArresterDisplayResult CreateSurgeArresterDisplayResult();
		#endregion Methods
    }
}
