using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
	/// <summary>
	/// Provide properties and methods defining a busbar.
    /// Specific to International Iec.
	/// </summary>
    [Serializable]
    public class Busbar : ElectricalEquipment.Busbar
    {
		#region Constructor
		/// <summary>
		/// Constructor of the class
		/// </summary>
		protected internal Busbar()
	    {
	    }
		/// <inheritdoc />
		protected override void SetCoherenceMode(string coherenceMode)
		{
			// SetCoherenceMode may run more than once, so subscribing goes through the
			// unsubscribe-first helper.
			EquipotentialBoundingTypeOf.InputMode = InputMode.Seizable;
			SystemEarthingArrangement.InputMode = InputMode.Calculable;
			Rating.InputMode = InputMode.Calculable;
			SubscribeToPropertiesChangeForPowerCalculation();
		}

		/// <summary>
		/// Subscribes to properties change for power calculation.
		/// </summary>
        protected void SubscribeToPropertiesChangeForPowerCalculation()
        {
            // Unhook handler first to ensure we don't get the handler called multiple times.
            UnsubscribeToPropertiesChangeForPowerCalculation();

            Polarity.ValueChanging += PolarityOnPropertyChanged;
        }
        /// <summary>
        /// Unsubscribes to properties change for power calculation.
        /// </summary>
        protected void UnsubscribeToPropertiesChangeForPowerCalculation()
        {
            Polarity.ValueChanging -= PolarityOnPropertyChanged;
        }
        #endregion


		/// <summary>
		/// This handler runs on ValueChanging, so listeners are told of "Polarity" before the new
		/// value is committed and may still read the old one.
		/// </summary>
		internal void PolarityOnPropertyChanged(object sender, CancelValueChangeEventArgs e)
		{
			OnPropertyChanged("Polarity");
		}
    }
}
