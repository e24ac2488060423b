namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities
{
    using ElectricalResources;
    using Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
    using Kernel.ElectricalEquipment.Utilities;

    /// <summary>
    /// Provides the factory for creation of international-iec electrical components
    /// </summary>
    [System.Serializable]
    public class ElectricalComponentFactory : Kernel.ElectricalEquipment.Utilities.ElectricalComponentFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricalComponentFactory"/> class.
        /// </summary>
        protected ElectricalComponentFactory()
        {  
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.AsynchronousMotor CreateAsynchronousMotor()
        {
            // Each Create method builds the IEC-specific subclass and runs the shared
            // initialization before returning it, so callers never get an uninitialized component.
            var asynchronousMotor = new InternationalIec.AsynchronousMotor();
            InitializeElectricalComponent(asynchronousMotor);

            return asynchronousMotor;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.SoftStarter CreateSoftStarter()
        {
            var softStarter = new InternationalIec.SoftStarter();
            InitializeElectricalComponent(softStarter);

            return softStarter;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.VariableSpeedDrive CreateVariableSpeedDrive()
        {
            var variableSpeedDrive = new InternationalIec.VariableSpeedDrive();
            InitializeElectricalComponent(variableSpeedDrive);

            return variableSpeedDrive;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.Ups CreateUps()
        {
            var ups = new InternationalIec.Ups();
            InitializeElectricalComponent(ups);

            return ups;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.Bts CreateBtsLighting()
        {
            // BtsLighting is obtained from its own static creator rather than a constructor, but
            // it is still initialized here.
            var btsLighting = BtsLighting.CreateBtsLighting();
            InitializeElectricalComponent(btsLighting);

            return btsLighting;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.Bts CreateBtsLink()
        {
            var btsLink = new BtsLink();
            InitializeElectricalComponent(btsLink);

            return btsLink;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.Bts CreateBtsDistribution()
        {
            var btsDistribution = new BtsDistribution();
            InitializeElectricalComponent(btsDistribution);

            return btsDistribution;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.Busbar CreateBusbar()
        {
            var busbar = new Busbar();
            InitializeElectricalComponent(busbar);

            return busbar;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.Cable CreateCable()
        {
            var cable = new Cable();
            InitializeElectricalComponent(cable);

            // Needed for updating value
            cable.Polarity.Value = cable.Polarity.Value;
            cable.R1.Value = cable.R1.Value;
            cable.LiveConductorType.Value = cable.LiveConductorType.Value;

            return cable;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.MVCable CreateMVCable()
        {
            var mvCable = new MVCable();
            InitializeElectricalComponent(mvCable);

            return mvCable;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.CircuitBreaker CreateCircuitBreaker()
        {
            var circuitBreaker = new CircuitBreaker();
            InitializeElectricalComponent(circuitBreaker);

            return circuitBreaker;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.MVSwitchgear CreateMVSwitchgear()
        {
            var mvSwitchgear = new MVSwitchgear();
            InitializeElectricalComponent(mvSwitchgear);

            return mvSwitchgear;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.MVProtection CreateMVProtection()
        {
            var mvProtection = new MVProtection();
            InitializeElectricalComponent(mvProtection);

            return mvProtection;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.ElectricalDistribution CreateElectricalDistribution()
        {
            // This is not passed to InitializeElectricalComponent, unlike the other components.
            return ElectricalDistribution.CreateElectricalDistribution();
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.Fuse CreateFuse()
        {
            var fuse = new Fuse();
            InitializeElectricalComponent(fuse);

            return fuse;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.FuseCombinationUnit CreateFuseCombinationUnit()
        {
            var fuseCombinationUnit = new FuseCombinationUnit();
            InitializeElectricalComponent(fuseCombinationUnit);

            return fuseCombinationUnit;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.HVNetworkFeeder CreateHVNetworkFeeder()
        {
            var hVNetworkFeeder = new HVNetworkFeeder();
            InitializeElectricalComponent(hVNetworkFeeder);

            return hVNetworkFeeder;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.LVNetworkFeeder CreateLVNetworkFeeder()
        {
            var lVNetworkFeeder = new LVNetworkFeeder();
            InitializeElectricalComponent(lVNetworkFeeder);

            return lVNetworkFeeder;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.PassiveLoad CreatePassiveLoad()
        {
            var passiveLoad = new PassiveLoad();
            InitializeElectricalComponent(passiveLoad);

            return passiveLoad;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.SynchronousGenerator CreateSynchronousGenerator()
        {
            var synchronousGenerator = new SynchronousGenerator();
            InitializeElectricalComponent(synchronousGenerator);

            return synchronousGenerator;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.PowerTransformer CreateHVLVPowerTransformer()
        {
            var powerTransformer = new PowerTransformer();
            InitializeElectricalComponent(powerTransformer);

            return powerTransformer;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.LVLVPowerTransformer CreateLVLVPowerTransformer()
        {
            var powerTransformer = new LVLVPowerTransformer();
            InitializeElectricalComponent(powerTransformer);

            return powerTransformer;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.Socket CreateSocket()
        {
            var socket = new Socket();
            InitializeElectricalComponent(socket);

            return socket;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.Switch CreateSwitch()
        {
            var swt = new Switch();
            InitializeElectricalComponent(swt);

            return swt;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.TripUnit CreateTripUnit()
        {
            var tripUnit = new TripUnit();
            InitializeElectricalComponent(tripUnit);

            return tripUnit;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.Lighting CreateLighting()
        {
            var lighting = new Lighting();
            InitializeElectricalComponent(lighting);

            return lighting;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.Capacitor CreateCapacitor()
        {
            var capacitor = new Capacitor();
            InitializeElectricalComponent(capacitor);

            return capacitor;
        }

        /// <summary>
        /// Creates the electrical component
        /// </summary>
        public override Kernel.ElectricalEquipment.SurgeArrester CreateSurgeArrester()
        {
            var surgeArrester = new SurgeArrester();
           
            InitializeElectricalComponent(surgeArrester);
            return surgeArrester;

        }

        /// <summary>
        /// Creates the Cable Method Of Installation
        /// </summary>
        /// <returns>Returns Cable Method Of Installation</returns>
        public override CableMethodOfInstallation CreateCableMethodOfInstallation(Kernel.ElectricalEquipment.Cable cable)
        {
            // The cast requires an IEC Cable; any other Cable subtype throws InvalidCastException.
            var moi = new InternationalIec.MethodOfInstallation.CableMethodOfInstallation((Cable)cable);
            // Initialize is called before returning, so callers receive a ready method of
            // installation.
            moi.Initialize();

            return moi;
        }
    }
}
