using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// Busbar trunking used as a link between equipment, handled as a wiring system; supply
    /// location and feeder distribution do not apply to it.
    /// </summary>
    [Serializable]
    public class BtsLink : ElectricalEquipment.Bts, IWiringSystem
    {
        #region Constructors
        protected internal BtsLink()
        {
            BuildCommonProperties();

            this.PowerSupplyLocation.IsApplicable = false;
            this.FeedersDistribution.IsApplicable = false;

            // Must run after BuildCommonProperties, since the synchronized properties it registers
            // are built there. Dictionary Add throws on a duplicate key, so calling it twice
            // fails.
            BuildSynchronizeProperties();
        }
        #endregion
        #region Methods
        public void BuildSynchronizeProperties()
        {
            this.SynchronizedElectricalProperties.Add(RequestedIp.Key, RequestedIp);
            this.SynchronizedElectricalProperties.Add(RequestedIk.Key, RequestedIk);
            this.SynchronizedElectricalProperties.Add(AmbientTemperatureAir.Key, AmbientTemperatureAir);
            this.SynchronizedElectricalProperties.Add(CoordinationWithCircuitBreaker.Key, CoordinationWithCircuitBreaker);
        }

        /// <summary>
        /// A link's neutral is always full size, whatever conductor or sizes are passed: reported
        /// as a cable reports its full neutral.
        /// </summary>
        public NeutralPhaseRatioEnum GetNeutralPhaseRatio(CableActiveConductor sizingConductor, double sizePhase, double sizeNeutral)
        {
            return NeutralPhaseRatioEnum.Full;
        }
        #endregion
        #region Internal properties
        /// <summary>
        /// A new list each call, so callers may modify it freely.
        /// </summary>
        public override List<BtsApplicationTypeOf> BtsPossibleApplicationTypes
        {
            get
            {
                return new List<BtsApplicationTypeOf>()
                {
                    BtsApplicationTypeOf.InterConnexionWithSwitchboard,
                    BtsApplicationTypeOf.InterConnexionWithTerminalCircuit
                };
            }
        }
        #endregion
    }
}
