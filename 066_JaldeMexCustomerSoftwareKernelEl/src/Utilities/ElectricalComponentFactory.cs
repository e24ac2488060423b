using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities
{
    /// <summary>
    /// Abstract base for the per-regulation-area component factories. ElectricalEquipmentResources
    /// picks the concrete class.
    /// </summary>
    [Serializable()]
    public abstract class ElectricalComponentFactory
    {
        #region ABSTRACT METHODS

        /// <summary>
        /// One creation method per component kind. Each regulation-area factory supplies its own
        /// types.
        /// </summary>
        public abstract AsynchronousMotor CreateAsynchronousMotor();
        public abstract SoftStarter CreateSoftStarter();
        public abstract VariableSpeedDrive CreateVariableSpeedDrive();
        public abstract Ups CreateUps();
        public abstract Neutral.MethodOfInstallation.CableMethodOfInstallation CreateCableMethodOfInstallation(Cable cable);
        public abstract Bts CreateBtsLighting();
        public abstract Bts CreateBtsLink();
        public abstract Bts CreateBtsDistribution();
        public abstract Busbar CreateBusbar();
        public abstract Cable CreateCable();
        public abstract CircuitBreaker CreateCircuitBreaker();
        public abstract MVSwitchgear CreateMVSwitchgear();
        public abstract MVProtection CreateMVProtection();
        public abstract Switch CreateSwitch();
        public abstract ElectricalDistribution CreateElectricalDistribution();
        public abstract Fuse CreateFuse();
        public abstract PassiveLoad CreatePassiveLoad();
        public abstract HVNetworkFeeder CreateHVNetworkFeeder();
        public abstract LVNetworkFeeder CreateLVNetworkFeeder();
        public abstract MVCable CreateMVCable();
        public abstract Socket CreateSocket();
        public abstract FuseCombinationUnit CreateFuseCombinationUnit();
        public abstract TripUnit CreateTripUnit();
        public abstract SynchronousGenerator CreateSynchronousGenerator();
        public abstract PowerTransformer CreateHVLVPowerTransformer();
        public abstract LVLVPowerTransformer CreateLVLVPowerTransformer();
        public abstract Lighting CreateLighting();
        public abstract Capacitor CreateCapacitor();
        public abstract SurgeArrester CreateSurgeArrester();
        #endregion

        #region SINGLETON
        /// <summary>
        ///  Protected empty constructor in order to have a singleton.
        /// </summary>
        protected ElectricalComponentFactory()
        {
        }

        /// <summary>
        /// Gets the uniq instance of <see cref="ElectricalEquipmentResources.ElectricalComponentFactory"/>.
        /// </summary>
        public static ElectricalComponentFactory Instance
        {
            // Goes through the resources singleton, so the factory changes when the regulation
            // area changes. Callers should not cache it across an area change.
            get { return ElectricalEquipmentResources.Instance.ElectricalComponentFactory; }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Initializes the electrical component.
        /// </summary>
        /// <param name="electricalComponent">The electrical component to initialize.</param>
        protected static void InitializeElectricalComponent(ElectricalComponent electricalComponent)
        {
            //Force notification on activeDimension change
            electricalComponent.CoherenceMode.Value = electricalComponent.CoherenceMode.Value;

            //Subscribe to ElectricalProperties
            electricalComponent.SubscribeToElectricalPropertyValueChangedEvent();
        }
        #endregion
    }
}
