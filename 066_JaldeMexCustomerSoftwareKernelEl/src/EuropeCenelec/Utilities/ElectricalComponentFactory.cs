using System;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities
{
    /// <summary>
    /// Represent a uml factory for electrical component.
    /// </summary>
    [Serializable]
    public class ElectricalComponentFactory : InternationalIec.Utilities.ElectricalComponentFactory
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricalComponentFactory"/> class.
        /// </summary>
        protected ElectricalComponentFactory()
        {
        }

        #endregion

        #region public/protected methods

        /// <summary>
        /// Factory method for AsynchronousMotor.
        /// </summary>
        public override ElectricalEquipment.AsynchronousMotor CreateAsynchronousMotor()
        {
            AsynchronousMotor asynchronousMotor;
            asynchronousMotor = new AsynchronousMotor();

            // Every factory method builds the Europe Cenelec subtype and then runs the shared
            // initialization before returning it through the base type.
            InitializeElectricalComponent(asynchronousMotor);

            return asynchronousMotor;
        }

        /// <summary>
        /// Factory method for Cable.
        /// </summary>
        public override ElectricalEquipment.Cable CreateCable()
        {
            Cable cable;
            cable = new Cable();

            InitializeElectricalComponent(cable);
           
            // Each self-assignment puts the current value back through the property setter after
            // initialization, presumably so its change logic runs and dependent properties pick up
            // a consistent state.
            cable.Polarity.Value = cable.Polarity.Value;
            
            cable.R1.Value = cable.R1.Value;
            
            // LiveConductorType is reassigned last. It is the root of the installation-method
            // dependency tree, so doing it after Polarity and R1 lets the dependents be recomputed
            // from their settled values.
            cable.LiveConductorType.Value = cable.LiveConductorType.Value;

            return cable;
        }
        
        /// <summary>
       /// Factory method HVNetworkFeeder.
       /// </summary>
        public override ElectricalEquipment.HVNetworkFeeder CreateHVNetworkFeeder()
        {
            HVNetworkFeeder hvNetworkFeeder;
            hvNetworkFeeder = new HVNetworkFeeder();

            InitializeElectricalComponent(hvNetworkFeeder);

            return hvNetworkFeeder;
        }

        /// <summary>
        /// Factory method LVNetworkFeeder.
        /// </summary>
        public override ElectricalEquipment.LVNetworkFeeder CreateLVNetworkFeeder()
        {
            LVNetworkFeeder lvNetworkFeeder;
            lvNetworkFeeder = new LVNetworkFeeder();

            InitializeElectricalComponent(lvNetworkFeeder);

            return lvNetworkFeeder;
        }

        /// <summary>
        /// Factory method HVLVPowerTransformer.
        /// </summary>
        public override ElectricalEquipment.PowerTransformer CreateHVLVPowerTransformer()
        {
            PowerTransformer powerTransformer;
            powerTransformer = new PowerTransformer();

            InitializeElectricalComponent(powerTransformer);

            return powerTransformer;
        }

        /// <summary>
        /// Factory method TripUnit.
        /// </summary>
        public override ElectricalEquipment.TripUnit CreateTripUnit()
        {
            TripUnit tripUnit;
            tripUnit = new TripUnit();

            InitializeElectricalComponent(tripUnit);

            return tripUnit;
        }

        #endregion // End of public/protected methods    
    }
}
