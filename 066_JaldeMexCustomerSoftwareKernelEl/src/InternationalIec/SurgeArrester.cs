using System;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// Defines a generic surge arrester.
    /// </summary>
    /// <remarks>
    /// <para>
    /// When a surge arrester is instantiated, one of the coherence mode must be chosen. The available coherence modes are :
    /// <list type="unordered">
    /// <item><description><b>CoherenceMode.Method1:</b> This is the default mode.</description></item>
    /// </list>
    /// </para>
    /// </remarks>
    [Serializable]
    public class SurgeArrester : Kernel.ElectricalEquipment.SurgeArrester
    {
        /// <summary>
        /// Constructor of an instance of <see cref="SurgeArrester"/>.
        /// </summary>
        public SurgeArrester()
        {
        }

    	/// <summary>
    	/// Whatever mode string is passed, the only effect is to subscribe the power handlers.
    	/// </summary>
    	protected override void SetCoherenceMode(string coherenceMode)
        {
            SubscribeToPropertiesChangeForPowerCalculation();
        }
        /// <summary>
        /// Subscribe to <see cref="SurgeArrester"/> properties changes for power calculation.
        /// </summary>
        protected void SubscribeToPropertiesChangeForPowerCalculation()
        {
            // To avoid subscibing twice to the property changed event, we first unsubscribe to eventually unsubscribe us if this
            // had already been done.
            UnsubscribeToPropertiesChangeForPowerCalculation();

            // Last we subscribe to the property change event in order to react to property changes and pefrom the appropriate calculation.
            Polarity.ValueChanging += CalculatePowerOnPropertyChanged;
            // The handler is attached to ValueChanging, so it runs before the new Vr or polarity
            // is stored.
            Vr.ValueChanging += CalculatePowerOnPropertyChanged;
        }

        /// <summary>
        /// Unsubscribe of <see cref="SurgeArrester"/> properties changes for power calculation.
        /// </summary>
        protected void UnsubscribeToPropertiesChangeForPowerCalculation()
        {
            // This method is useful to be able to subscribe again while being sure there will not be any double subscription
            // if we call SubscribeToPropertiesChangeForPowerCalculation after this method.
            Polarity.ValueChanging -= CalculatePowerOnPropertyChanged;
            Vr.ValueChanging -= CalculatePowerOnPropertyChanged;
        }

        /// <summary>
        /// Called prior to power property value changing.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        internal void CalculatePowerOnPropertyChanged(object sender, CancelValueChangeEventArgs e)
        {
        }

        protected void CalculateAndUpdatePower()
        {
            // Only raises the change notification for RatedPower; the value itself is not computed
            // here.
            OnPropertyChanged("RatedPower");
        }
    }
}
