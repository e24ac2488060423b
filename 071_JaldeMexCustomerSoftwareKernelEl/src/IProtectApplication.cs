using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Application selection for protection device.
    /// They shall not be mixed.
    /// </summary>
    [Flags]
    public enum IProtectApplication : int
    {
        /// <summary>
        /// Standard circuit application i.e not a generator,nor a motor nor TransportBts nor TransformerLvLv.
        /// Not sensitive to fault above +-40% Un.
        /// Not specifically for motor or for busbar
        /// </summary>
        Standard = 0x01,
        // Set by 069 for a generator source's breaker; 073 reads it as the catalogue's generator bit. Declared here so that
        // ToString() keeps "Generator", which 066's TripUnit lists.
        GeneratorApplication = Generator,
				
        /// <summary>
        /// Synchronous machine taken as generator. Sensitive to fault above +-25% Un for a 22kW machine or +-30% for a 55kW machine. Up to 250kW. 
        /// </summary>
        Generator = 0x02,
				
        /// <summary>
        /// Asynchronous machine. Sensitive to fault above +-20% Un for a 22kW machine or +-25% for a 55kW machine. Up to 250kW.
        /// </summary>
        Motor = 0x04,

        /// <summary>
        /// Busbar taking tap off current. Circuit isolator. 
        /// </summary>
        TransportBts = 0x08,

        /// <summary>
        /// Transformer for LV level application
        /// </summary>
        TransformerLvLv = 0x20,

        /// <summary>
        /// Transformer for HVLV level application
        /// </summary>
        TransformerHvLv = 0x40,

        /// <summary>
        /// Busbar or Tap OFF unit distributing current connected to another device  that need a LV isolator a the end of the feeder circuit. 
        /// The protective device area until before the busducts
        /// Let me warn here about a potencial conflict between TranbsBts and DisrtibutionBts.
        /// 
        /// TransportBts applies on the busbar, tap off units and control and protection device.
        /// DistributionBts applies on the busbar and tap off units. It must applies on a 3 or 4 poles device.
        /// </summary>
        DistributionBts = 0x80,

        /// <summary>
        /// Load with not linear impedance.
        /// The load induce a strong start up current. Voltage can drop under -40%
        /// </summary>
        StrongStartupCurrentLoad = 0x0100,

        /// <summary>
        ///  Application feeder dedicated for connecting a consumer after the meter contact
        /// </summary>
        ConnectingConsumer = 0x0400,

        /// <summary>
        /// Magnetic alone protection, this value applies only on a circuit breaker to simulate LV HRB on TGMAL trip units.
        /// DO NOT USE FOR A FUSE APPLICATION
        /// </summary>
        MagneticAlone = 0x0800,

        /// <summary>
        /// Surge arrester (7.5kA class)
        /// </summary>
        SurgeArrester = 0x1000,
        /// <summary>
        /// Lighting load
        /// </summary>
        Lighting = SurgeArrester | Standard,
        Line = 0x2000,
        Capacitor = 0x4000,
        Distributiontransformer = 0x8000,
        Busbar = 0x10000,
        Cable = 0x20000,
        Main = 0x40000,
        Autotransformerprimarywinding = 0x80000,
        Possiblebrokenlineordevicedetection = 0x100000,
        Frequencyprotection = 0x200000,
        Distribution=0x10,
        Load = 0x400000,
        ReservedForFuturUse = 0x800000,
        // Fuse offer application flags read by 073 (FuseCombinationUnitRuntimeDatabase) on the free bits. The int has one
        // bit too few: ProtectCombinationUnitsApplication takes the sign bit, which its "> 0" test never reads, and
        // ExpulsionSeparate, compared only as a whole value, a combination that no other member holds.
        CutOffTransformersSpecialApplication = 0x0200,
        CutOffTransformersGeneralApplication = 0x1000000,
        CutOffSpecialApplication = 0x2000000,
        CutOffGeneralApplication = 0x4000000,
        ProtectMotorApplication = 0x8000000,
        ProtectTransformersSpecialApplication = 0x10000000,
        ProtectTransformersGeneralApplication = 0x20000000,
        ProtectGeneralApplication = 0x40000000,
        ProtectCombinationUnitsApplication = unchecked((int)0x80000000),
        ExpulsionSeparate = 0x7F000200,
        // Applications the sizing controllers (067) compare as whole values: every bit is taken, so each is a
        // combination that no other member holds.
        FusesSurgeArrestorsFuses = 0x7F000002, // a surge arrester's fuse (069's SurgeArresterProtection)
        MotorNetworkTypeAccordingToAC23 = 0x7F000003,
        MotorStarter = Motor, // a motor block's breaker: see MotorApplication
        Motors = Motor,
        PipeProtection = 0x7F000006,
        forLVTransformer = 0x7F000007,
        CBTransfoLV = 0x7F000009,
        ExternalSupply = 0x7F00000A,
        LimiteDisjoncteurSansProtectionThermique100pct = 0x7F00000D,
        LvFeeder = 0x7F00000E,
        MOTOR = 0x7F00000F,
        MainSwitchAndFeeder = 0x7F000010,
        ModularContactorProtection = 0x7F000011,
        MotorApplication = Motor, // set by 069 for a motor block's breaker; 067 and 069 read it as Motor, Motors and MotorStarter, the catalogue as the motor bit
        MotorFeeder = 0x7F000013,
        MotorProtection = 0x7F000014,
        StandardApplication = Standard, // the standard circuit bit that the catalogue ranges' ApplicationFlags hold
        TransformerSecondary = TransformerLvLv, // set by 069 for an LV/LV transformer block's breaker: the catalogue's LV/LV bit
        // The applications 069 wishes a fuse for and 067 compares are the catalogue's fuse applications (073 reads their
        // bits). A value with several names gives any one of them to ToString(); 066's TripUnit lists Motor's, which this
        // order keeps "Motor" (BusbarFeederTests fails otherwise).
        FuseForMotorProtection = ProtectMotorApplication,
        BranchFeederProtection = ProtectGeneralApplication,
        GeneratorProtection = ProtectGeneralApplication,
        ProtectionOfLVTransformer = ProtectTransformersGeneralApplication,
        ProtectionOfMotor = ProtectMotorApplication,
        SourceProtection = ProtectGeneralApplication,
        SurgeArresterProtection = FusesSurgeArrestorsFuses
    }
}
