namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    using System;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Security.Permissions;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    [Serializable]
    public class Capacitor : ElectricalEquipment.Capacitor
    {
        #region Constructors

        public Capacitor()
            : base()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// This override ignores coherenceMode. Both the reactive power and the pre-compensation
        /// cos phi are always calculable, whatever mode is passed.
        /// </summary>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            this.DownstreamReactivePowerToCompensate.InputMode = InputMode.Calculable;
            this.CosPhiBeforeCompensation.InputMode = InputMode.Calculable;
        }

        #endregion
    }
}
