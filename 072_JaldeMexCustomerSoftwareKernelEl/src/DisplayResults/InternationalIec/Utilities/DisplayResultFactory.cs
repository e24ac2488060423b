using System;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities
{
    /// <summary>
    /// Internal factory.
    /// </summary>
	[Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There are only one line of code.")]
    public class DisplayResultFactory : Neutral.Utilities.DisplayResultFactory
    {
		#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayResultFactory" /> class.
        /// </summary>
		protected DisplayResultFactory() { }
		#endregion
		#region Methods
		/// <summary>
		/// return a new CircuitBreakerDisplayResult
		/// </summary>
		/// <returns></returns>
		public override CircuitBreakerDisplayResult CreateCircuitBreakerDisplayResult()
		{
			// Each Create method returns a fresh object on every call, so callers never share a
			// display result between two pieces of equipment.
			return new CircuitBreakerDisplayResult();
		}

        /// <summary>
		/// return a new FuseCombinationUnitDisplayResult
		/// </summary>
		/// <returns></returns>
        public override FuseCombinationUnitDisplayResult CreateFuseCombinationUnitDisplayResult()
        {
            return new FuseCombinationUnitDisplayResult();
        }

        /// <summary>
		/// return a new VariableSpeedDriveDisplayResult
		/// </summary>
		/// <returns></returns>
        public override VariableSpeedDriveDisplayResult CreateVariableSpeedDriveDisplayResult()
        {
            return new VariableSpeedDriveDisplayResult();
        }

		/// <summary>
		///  return a new SwitchDisplayResult
		/// </summary>
		/// <returns></returns>
		public override SwitchDisplayResult CreateSwitchDisplayResult()
		{
			return new SwitchDisplayResult();
		}

        /// <summary>
        ///  return a new CableDisplayResult
        /// </summary>
        /// <returns></returns>
        public override CableDisplayResult CreateCableDisplayResult()
        {
			return new CableDisplayResult();
        }

        /// <summary>
		///  return a new MVCableDisplayResult
		/// </summary>
		/// <returns></returns>
        public override Neutral.MVCableDisplayResult CreateMVCableDisplayResult()
        {
            // The regional view types are used where this region defines one, and the Neutral
            // types otherwise. A Neutral type returned here is shared with every region that also
            // falls back to it.
            return new Neutral.MVCableDisplayResult();
        }

        /// <summary>
        ///  return a new SynchronousGeneratorDisplayResult
        /// </summary>
        /// <returns></returns>
        public override SynchronousGeneratorDisplayResult CreateSynchronousGeneratorDisplayResult()
        {
			return new SynchronousGeneratorDisplayResult();
        }

        /// <summary>
		///  return a new TransformerDisplayResult
		/// </summary>
		/// <returns></returns>
        public override TransformerDisplayResult CreateTransformerDisplayResult()
        {
			return new TransformerDisplayResult();
        }

        /// <summary>
        ///  return a new UpsDisplayResult
        /// </summary>
        /// <returns></returns>
        public override UpsDisplayResult CreateUpsDisplayResult()
        {
			return new UpsDisplayResult();
        }

        /// <summary>
        ///  return a new BusbarDisplayResult
        /// </summary>
        /// <returns></returns>
        public override BusbarDisplayResult CreateBusbarDisplayResult()
        {
			return new BusbarDisplayResult();
        }

        /// <summary>
        ///  return a new LVSwitchBoardDisplayResult
        /// </summary>
        /// <returns></returns>
        public override LVSwitchBoardDisplayResult CreateLVSwitchBoardDisplayResult()
        {
			return new LVSwitchBoardDisplayResult();
        }

        /// <summary>
        /// return a new Neutral::RcdDisplayResult
        /// </summary>
        /// <returns></returns>
        public override Neutral.RcdDisplayResult CreateRcdDisplayResult()
        {
            return new Neutral.RcdDisplayResult();
        }

        /// <summary>
        /// return a new Neutral::ModularContactorDisplayResult
        /// </summary>
        /// <returns></returns>
        public override Neutral.ModularContactorDisplayResult CreateModularContactorDisplayResult()
        {
            return new Neutral.ModularContactorDisplayResult();
        }

        /// <summary>
        /// return a new Neutral::ContactorDisplayResult
        /// </summary>
        /// <returns></returns>
        public override Neutral.ContactorDisplayResult CreateContactorDisplayResult()
        {
            return new Neutral.ContactorDisplayResult();
        }

        /// <summary>
        /// return a new Neutral::SoftStarterDisplayResult
        /// </summary>
        /// <returns></returns>
        public override Neutral.SoftStarterDisplayResult CreateSoftStarterDisplayResult()
        {
            return new Neutral.SoftStarterDisplayResult();
        }

        /// <summary>
        /// return a new Neutral::ThermalRelayDisplayResult
        /// </summary>
        /// <returns></returns>
        public override Neutral.ThermalRelayDisplayResult CreateThermalRelayDisplayResult()
        {
            return new Neutral.ThermalRelayDisplayResult();
        }

        /// <summary>
        /// return a new LVLVTransformerDisplayResult
        /// </summary>
        /// <returns></returns>
        public override LVLVTransformerDisplayResult CreateLVLVTransformerDisplayResult()
        {
            return new LVLVTransformerDisplayResult();
        }

        /// <summary>
        /// return a new BtsDisplayResult
        /// </summary>
        /// <returns></returns>
        public override DisplayResult CreateBtsDisplayResult()
        {
            // The three busway methods and the feeder and load methods are declared to return the
            // base DisplayResult. Callers must cast if they need the concrete Neutral type.
            return new Neutral.BtsDisplayResult();
        }

        /// <summary>
        ///  return a new LightingBtsDisplayResult
        /// </summary>
        /// <returns></returns>
        public override DisplayResult CreateLightingBtsDisplayResult()
        {
            return new Neutral.LightingBtsDisplayResult();
        }

        /// <summary>
        ///  return a new DistributionBtsDisplayResult
        /// </summary>
        /// <returns></returns>
        public override DisplayResult CreateDistributionBtsDisplayResult()
        {
            return new Neutral.DistributionBtsDisplayResult();
        }

        /// <summary>
        /// return a new HVNetworkFeederDisplayResult
        /// </summary>
        /// <returns></returns>
        public override DisplayResult CreateHVNetworkFeederDisplayResult()
        {
            return new Neutral.HVNetworkFeederDisplayResult();
        }

        /// <summary>
        /// return a new LoadDisplayResult
        /// </summary>
        /// <returns></returns>
        public override DisplayResult CreateLoadDisplayResult()
        {
            return new Neutral.LoadDisplayResult();
        }

		/// <summary>
        /// return a new LVNetworkFeederDisplayResult
        /// </summary>
        /// <returns></returns>
        public override Neutral.LVNetworkFeederDisplayResult CreateLVNetworkFeederDisplayResult()
        {
            return new Neutral.LVNetworkFeederDisplayResult();
        }

        /// <summary>
        /// return a new CapacitorDisplayResult
        /// </summary>
        /// <returns></returns>
        public override Neutral.CapacitorDisplayResult CreateCapacitorDisplayResult()
        {
            return new Neutral.CapacitorDisplayResult();
        }

        /// <summary>
        /// return a new MVProtectionDisplayResult
        /// </summary>
        /// <returns></returns>
        public override MVProtectionDisplayResult CreateMVProtectionDisplayResult()
        {
            // This MVProtectionDisplayResult resolves through the usings to the regional namespace
            // first, and only then to Neutral.
            return new MVProtectionDisplayResult();
        }

        /// <summary>
        /// return a new SurgeArresterDisplayResult
        /// </summary>
        /// <returns></returns>
        public override Neutral.SurgeArresterDisplayResult CreateSurgeArresterDisplayResult()
        {
            return new Neutral.SurgeArresterDisplayResult();
        }
        #endregion
    }
}
