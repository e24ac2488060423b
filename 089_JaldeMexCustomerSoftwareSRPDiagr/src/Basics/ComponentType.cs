namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    /// <summary>
    /// This public enumerator is used to identify a type of a visual object.
    /// </summary>
    /// <remarks>
    /// This enumerator should be used coordinating by the DiagramBoard and its Diagram contained.
    /// </remarks>
    public enum ComponentType
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Complexe component
        /// </summary>
        ComplexeComponent,

        /// <summary>
        /// LV switchboard
        /// </summary>
        LVSwitchboardComponent,

        /// <summary>
        /// HVNetworkFeeder block type
        /// </summary>
        HVNetworkFeeder,

        /// <summary>
        /// LVNetworkFeeder block type
        /// </summary>
        LVNetworkFeeder,

        /// <summary>
        /// SynchronousGenerator block type
        /// </summary>
        SynchronousGenerator,

        /// <summary>
        /// MVSwitchgearBlockType block type
        /// </summary>
        MVSwitchgear,

        /// <summary>
        /// PassiveLoad block type
        /// </summary>
        PassiveLoad,

        /// <summary>
        /// PowerTransformer block type
        /// </summary>
        PowerTransformer,

        /// <summary>
        /// CircuitBreaker block type
        /// </summary>
        CircuitBreaker,

        /// <summary>
        /// Cable block type
        /// </summary>
        Cable,

        /// <summary>
        /// BtsLink block type
        /// </summary>
        BtsLink,

        /// <summary>
        /// Switch block type
        /// </summary>
        Switch,

        /// <summary>
        /// Busbar block type
        /// </summary>
        Busbar,

        /// <summary>
        /// BtsDistribution block type
        /// </summary>
        BtsDistribution,

        /// <summary>
        /// RisingBtsDistribution block type
        /// </summary>
        RisingBtsDistribution,

        /// <summary>
        /// Lighting block type
        /// </summary>
        Lighting,

        /// <summary>
        /// LVLVPowerTransformer block type
        /// </summary>
        LVLVPowerTransformer,

        /// <summary>
        /// Socket block type
        /// </summary>
        Socket,

        /// <summary>
        /// FakeEnding block type on the diagram
        /// </summary>
        FakeEnding,

        /// <summary>
        /// FuseCombinationUnit block type
        /// </summary>
        FuseCombinationUnit,

         /// <summary>
        /// Bts Lighting block type
        /// </summary>
        BtsLighting,
         
        /// <summary>
        /// Coupler block
        /// </summary>
        Coupler,

        /// <summary>
        /// FakeEnding block
        /// </summary>
        CouplerFakeEnding,

        /// <summary>
        /// Coupler component
        /// </summary>
        CouplerLeftCircuitBreaker,

        /// <summary>
        /// Coupler component
        /// </summary>
        CouplerRightCircuitBreaker,

        /// <summary>
        /// Coupler component
        /// </summary>
        CouplerLeftSwitch,

        /// <summary>
        /// Coupler component
        /// </summary>
        CouplerCable,

        /// <summary>
        /// Coupler component
        /// </summary>
        CouplerBts,

        /// <summary>
        /// From here the values are implicit again and continue after CouplerBts (28):
        /// AsynchronousMotor 29, VariableSpeedDrive 30, Capacitor 31, MotorLoadCircuitBreaker 32.
        /// </summary>
        AsynchronousMotor, 
        VariableSpeedDrive,
        Capacitor,
        MotorLoadCircuitBreaker,
        /// <summary>
        /// These are pinned out of order: LightingLoadCircuitBreaker 42, MotorLoadFuse 33, MVCable
        /// 34, MVProtection 35, Ups 40, SurgeArrester 41. Every value is used only once, and 36 to
        /// 39 are free.
        /// </summary>
        LightingLoadCircuitBreaker = 42,

        /// <summary>
        /// This must stay 33, one past MotorLoadCircuitBreaker. If a member is added before it
        /// without an explicit value, the implicit values that follow can reach 33 and give two
        /// names the same number.
        /// </summary>
        MotorLoadFuse = 33,

        MVCable = 34,
        
        Ups = 40,

        MVProtection = 35,

        /// <summary>
        /// SurgeArrester block type
        /// </summary>
        SurgeArrester = 41,
        AmpereMeterConnection = 43,
        Ats,
        AutomaticSwitch,
        AvrIndicatorConnection,
        ContactDDR,
        DDR,
        Delta,
        Fuse,
        GroundingSystem,
        ImaginaryLink,
        MotorBlock,
        MotorOperator,
        MotorPushButton,
        Pecon,
        Protection,
        Source,
        Star,
        Switchgear,
        Transformer,
        UpStreamDevice,
        VirtualCable,
        VoltmeterConnection,
        WattMeterConnection,
        Complexe,
        Primitive,
        ASI,
        BeginforkedBusBar,
        BtsBusbar,
        CircuitBreakerOutput,
        CurrentTransformer,
        EndforkedBusBar,
        FakeCurrentSource,
        FakeEndingClosed,
        FakeSource,
        FakeVoltageSource,
        FreeBusBar,
        FreeLink,
        FuseOutput,
        ITM,
        IncomerFromTransformer,
        LVPowerTransformer,
        LeftCouplerCB,
        LeftCouplerPassiveLoad,
        LightingLoad,
        Load,
        MVTransformer,
        MainIncomer,
        MotorLink,
        MotorLoad,
        NoSwitch,
        PrimaryMotorLink,
        RCD,
        RectifierDiode,
        RightCouplerCB,
        RisingBtsBusbar,
        RisingMains,
        SocketLoad,
        SwitchBusBar,
        TransformerPrimary,
        TransformerSecondary,
        VSD,
        busbargroup,
        busway,
        capacitorbank,
        compositesource,
        contactor,
        fuseswitch,
        generatorinsource,
        junctionbox,
        motor,
        motorstarter,
        rawcable,
        singlesource,
        sourcepv,
        transformerLVLV,
        transformerMVLV,
        upstreamconnection
    }
}
