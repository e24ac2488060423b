using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.Utilities
{
    /// <summary>
    /// <see cref="ElectricalComponentFactory"/> which define specific properties to Portugal IEC.
    /// </summary>
    [Serializable()]
    public class ElectricalComponentFactory : EuropeCenelec.Utilities.ElectricalComponentFactory
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Protected empty constructor in order to have a singleton.
        /// </summary>
        protected ElectricalComponentFactory()
        {
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Creates a new <see cref="CableMethodOfInstallation"/>.
        /// </summary>
        /// <param name="cable">The cable.</param>
        /// <returns></returns>
        public override Neutral.MethodOfInstallation.CableMethodOfInstallation CreateCableMethodOfInstallation(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable cable)
        {
            // The cast throws if the cable is not an InternationalIec cable.
            MethodOfInstallation.CableMethodOfInstallation methodOfInstallation = new MethodOfInstallation.CableMethodOfInstallation((InternationalIec.Cable)cable);
            // Initialize is called before the object is returned, so callers receive an object
            // that is ready to use.
            methodOfInstallation.Initialize();

            return methodOfInstallation;
        }
        /// <summary>
        /// Creates a new <see cref="Cable"/>.
        /// </summary>
        /// <returns></returns>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable CreateCable()
        {
            Cable cable = new Cable();
            // Sets up coherence and subscriptions before the values below are assigned, so those
            // assignments reach the new handlers.
            InitializeElectricalComponent(cable);

            // Assigning each value to itself forces change notification, so properties that depend
            // on polarity, R1 and conductor type are computed once for the new cable.
            cable.Polarity.Value = cable.Polarity.Value;
            cable.R1.Value = cable.R1.Value;
            cable.LiveConductorType.Value = cable.LiveConductorType.Value;

            return cable;
        }
        #endregion
    }
}
