namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    ///     This enumerator defineds the types of business annotation linked to a component.
    /// </summary>
    public enum BusinessAnnotationTypes
    {
        /// <summary>
        ///     Type of Annotation displaying lt name.
        /// </summary>
        Name,

        /// <summary>
        ///     Type of Annotation displaying Vr.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Vr")]
        DesignVr,

        /// <summary>
        ///     Type of Annotation displaying Sk3min/Sk3max.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "min")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "max")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Sk")]
        DesignSk3minSk3max,

        /// <summary>
        ///     Type of Annotation displaying protection time.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly",
            MessageId = "DesignProtectionMVTime")]
        DesignProtectionMVTime,

        /// <summary>
        ///     Type of Annotation displaying Sr.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Sr")]
        DesignSr,

        /// <summary>
        ///     Type of Annotation displaying Vr_input/Vr_output.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly",
            MessageId = "DesignVrInputVrOutputNoLoad")]
        DesignVrInputVrOutputNoLoad,

        /// <summary>
        ///     Type of Annotation displaying  earthing arrangement.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly",
            MessageId = "DesignSystemEarthingArrangement")]
        DesignSystemEarthingArrangement,

        /// <summary>
        ///     Type of Annotation displaying Ks correction factor.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Ks")]
        DesignKs,

        /// <summary>
        ///     Type of Annotation displaying induction machine power factor.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Pf")]
        DesignPf,

        /// <summary>
        ///     Type of Annotation displaying cable length.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DesignLength")]
        DesignLength,

        /// <summary>
        ///     Type of Annotation displaying load type, number and power for circuit.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DesignLoadNumber")]
        DesignLoadNumber,

        /// <summary>
        ///     Type of Annotation displaying solution range name.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SolutionRangeName")]
        SolutionRangeName,

        /// <summary>
        ///     Type of Annotation displaying solution rating.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SolutionRating")]
        SolutionRating,

        /// <summary>
        ///     Type of Annotation displaying fuse type and rating.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SolutionFuseRangeName")]
        SolutionFuseRangeName,

        /// <summary>
        ///     Type of Annotation displaying source Ik3Max.
        /// </summary>
        SourceComputedIk3Max,

        /// <summary>
        ///     Type of Annotation displaying source Ik3Min.
        /// </summary>
        SourceComputedIk3Min,

        /// <summary>
        ///     Type of Annotation displaying load max short circuit current 1P.
        /// </summary>
        LoadComputedIk1Max,

        /// <summary>
        ///     Type of Annotation displaying load max short circuit current 2P.
        /// </summary>
        LoadComputedIk2Max,

        /// <summary>
        ///     Type of Annotation displaying load max short circuit current 3P.
        /// </summary>
        LoadComputedIk3Max,

        /// <summary>
        ///     Type of Annotation displaying load min short circuit current 1P.
        /// </summary>
        LoadComputedIk1Min,

        /// <summary>
        ///     Type of Annotation displaying load min short circuit current 2P.
        /// </summary>
        LoadComputedIk2Min,

        /// <summary>
        ///     Type of Annotation displaying load leakage current to earth Id.
        /// </summary>
        LoadComputedIf,

        /// <summary>
        ///     Type of Annotation displaying Digest Cable Solution.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableSolutionSummary")]
        CableSolutionSummary,

        /// <summary>
        ///     Type of Annotation displaying Ik3max at the source
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SourceCalculIk3Max")]
        SourceCalculIk3Max,

        /// <summary>
        ///     Type of Annotation displaying Ib on busbar
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "BusbarCalculIb")]
        BusbarCalculIb,

        /// <summary>
        ///     Type of Annotation displaying Ik3max on busbar
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "BusbarCalculIk3max")]
        BusbarCalculIk3max,

        /// <summary>
        ///     Type of Annotation displaying Ik1min on busbar - min short-circuit current 1P
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "BusbarCalculIk1min")]
        BusbarCalculIk1min,

        /// <summary>
        ///     Type of Annotation displaying leakage current to earth on busbar
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "BusbarCalculIf")]
        BusbarCalculIf,

        /// <summary>
        ///     Type of Annotation displaying min short-circuit current 2P
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "BusbarCalculIf")]
        BusbarCalculIf2min,

        /// <summary>
        ///     Type of Annotation displaying cable solution phase conductor (conductor size and insulation type)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableSolutionPhaseConductor")]
        CableSolutionPhaseConductor,

        /// <summary>
        ///     Type of Annotation displaying cable solution neutral conductor (conductor size and insulation type)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableSolutionNeutralConductor")]
        CableSolutionNeutralConductor,

        /// <summary>
        ///     Type of Annotation displaying cable solution PE conductor (conductor size and insulation type)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableSolutionPEConductor")]
        CableSolutionPEConductor,

        /// <summary>
        ///     Type of Annotation displaying cable solution PEN conductor (conductor size and insulation type)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableSolutionPENConductor")]
        CableSolutionPENConductor,

        /// <summary>
        ///     Type of Annotation displaying Ib on cable
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableCalculIb")]
        CableCalculIb,

        /// <summary>
        ///     Type of Annotation displaying delta u on cable
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableCalculDu")]
        CableCalculDu,

        /// <summary>
        ///     Type of Annotation displaying cable cumulated delta u 3 phase value
        /// </summary>
        CableCalculCumulatedDeltaU3Ph,

        /// <summary>
        ///     Type of Annotation displaying cable cumulated delta u 2 phase value
        /// </summary>
        CableCalculCumulatedDeltaU2Ph,

        /// <summary>
        ///     Type of Annotation displaying cable cumulated delta u 1 phase value
        /// </summary>
        CableCalculCumulatedDeltaU1Ph,

        /// <summary>
        ///     Type of Annotation displaying UKr correction coefficient
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "TransformerCalculUkr")]
        TransformerCalculUkr,

        /// <summary>
        ///     Type of Annotation displaying designation of circuit breaker
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CircuitBreakerSolutionDesignation")]
        CircuitBreakerSolutionDesignation,

        /// <summary>
        ///     Type of Annotation displaying designation of protection unit
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CircuitBreakerSolutionProtectionDesignation")]
        CircuitBreakerSolutionProtectionDesignation,

        /// <summary>
        ///     Type of Annotation displaying circuit breaker solution polarity property value
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CircuitBreakerSolutionPolarity")]
        CircuitBreakerSolutionPolarity,

        /// <summary>
        ///     Type of Annotation displaying circuit breaker solution enhanced breaking capacity property value
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CircuitBreakerSolutionEnhancedBreakingCapacity")]
        CircuitBreakerSolutionEnhancedBreakingCapacity,

        /// <summary>
        ///     Type of Annotation displaying circuit breaker solution discrimination
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CircuitBreakerSolutionDiscrimination")]
        CircuitBreakerSolutionDiscrimination,

        /// <summary>
        ///     Type of Annotation displaying circuit breaker solution finsed discrimination RCD
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CircuitBreakerSolutionRcdDiscrimination")]
        CircuitBreakerSolutionRcdDiscrimination,

        /// <summary>
        ///     Type of Annotation displaying circuit breaker solution Ib value
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CircuitBreakerCalculIb")]
        CircuitBreakerCalculIb,

        /// <summary>
        ///     Type of Annotation displaying polarity (debug).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DebugPolarity")]
        DebugPolarity,

        /// <summary>
        ///     Type of Annotation displaying power1 (debug).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Power1")]
        DebugPower1,

        /// <summary>
        ///     Type of Annotation displaying powerMotor (debug).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "PowerMotor")]
        DebugPowerMotor,

        /// <summary>
        ///     Type of Annotation displaying IDemand (debug).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IDemand")]
        DebugIDemand,

        /// <summary>
        ///     Type of Annotation displaying power BreakingTimeDDR (debug).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DebugBreakingTimeDDR")]
        DebugBreakingTimeDDR,

        /// <summary>
        ///     Type of Annotation displaying ISource (debug).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ISource")]
        DebugISource,

        /// <summary>
        ///     Type of Annotation displaying THDI (debug).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "THDI")]
        DebugTHDI,

        /// <summary>
        ///     Type of Annotation displaying DebugCachedSolution (debug).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DebugCachedSolution")]
        DebugCachedSolution,

        /// <summary>
        ///     Type of Annotation displaying Switch type
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Switch")]
        DesignSwitch,

        /// <summary>
        ///     Type of Annotation displaying LVLV transformer Ir
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DesignLVLVTransformerIr")]
        DesignLVLVTransformerIr,

        /// <summary>
        ///     Type of Annotation displaying LVLV transformer Ik3max
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "LVLVTransformerCalculIk3max")]
        LVLVTransformerCalculIk3max,

        /// <summary>
        ///     Type of Annotation displaying LVLV transformer Ik1min
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "LVLVTransformerCalculIk1min")]
        LVLVTransformerCalculIk1min,

        /// <summary>
        ///     Type of Annotation displaying LVLV transformer Sr
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DesignLVLVTransformerIr")]
        DesignLVLVTransformerSr,

        /// <summary>
        ///     Type of Annotation displaying LVLV transformer Ukr.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "LVLVTransformerCalculIk1min")]
        CalculLVLVTransformerUcc,

        /// <summary>
        ///     Type of Annotation displaying Qr
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DesignQr")]
        DesignQr,

        /// <summary>
        ///     Type of Annotation displaying LV network feeder Ir
        /// </summary>
        DesignLvNetworkFeederIr,

        /// <summary>
        ///     Type of Annotation displaying load min short circuit current If2min.
        /// </summary>
        LoadComputedIf2min,

        /// <summary>
        ///     Type of Annotation displaying fuse carrier designation
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseSolutionSize")]
        FuseCarrierDesignation,

        /// <summary>
        ///     Type of Annotation displaying fuse solution type and technology
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseSolutionTypeTechnology")]
        FuseSolutionTypeTechnology,

        /// <summary>
        ///     Type of Annotation displaying fuse solution polarity
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseBreakerSolutionPolarity")]
        FuseSolutionPolarity,

        /// <summary>
        ///     Type of Annotation displaying fuse Ib value
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseCalculIb")]
        FuseCalculIb,

        /// <summary>
        ///     Type of Annotation displaying define voltage (debug).
        /// </summary>
        DebugIsVoltageDefined,

        /// <summary>
        ///     Type of Annotation displaying switchboard solution designation.
        /// </summary>
        SwitchboardRange,

        /// <summary>
        ///     Type of Annotation displaying switchboard solution protection index.
        /// </summary>
        SwitchboardIp,

        /// <summary>
        ///     Type of Annotation displaying switchboard solution rating.
        /// </summary>
        SwitchboardRating,

        /// <summary>
        ///     Type of Annotation displaying capacitor reactive power installed.
        /// </summary>
        CapacitorReactivePowerInstalled,

        /// <summary>
        ///     Type of Annotation displaying capacitor polluted environment.
        /// </summary>
        CapacitorPollution,

        /// <summary>
        ///     Type of Annotation displaying capacitor application type.
        /// </summary>
        CapacitorNatureType,

        /// <summary>
        /// Type of Annotation displaying total capacticor reactive install power to compensate.
        /// </summary>
        CapacitorTotalReactivePowerToCompensate,

        /// <summary>
        /// Type of Annotation displaying motor efficiency.
        /// </summary>
        MotorEfficiency,

        /// <summary>
        /// Type of Annotation displaying motor power.
        /// </summary>
        MotorPower,

        /// <summary>
        /// Type of Annotation displaying counting number of downstream Altivars.
        /// </summary>
        VSDCSAMaxDownstream,

        /// <summary>
        /// Type of Annotation displaying Contactor.
        /// </summary>
        ContactorDesignation,

        /// <summary>
        /// Type of Annotation displaying Modular Contactor
        /// </summary>
        ModularContactorDesignation,

        /// <summary>
        /// Type of Annotation displaying Modular Contactor rating
        /// </summary>
        ModularContactorRating,

        /// <summary>
        /// Type of Annotation displaying Modular Contactor interrupted poles.
        /// </summary>
        ModularContactorInterruptedPoles,

        /// <summary>
        /// Type of Annotation displaying contactor coordination.
        /// </summary>
        ContactorCoordination,

        /// <summary>
        /// Type of Annotation displaying thermal relay protection.
        /// </summary>
        ThermalRelayDesignation,

        /// <summary>
        /// Type of Annotation displaying thermal relay protection trip class.
        /// </summary>
        ThermalRelayTripClass,

        /// <summary>
        /// Type of Aanotation for Target cosPhi value.
        /// </summary>
        TargetCosPhi,

        /// <summary>
        /// Type of Annotation for Ups SEA.
        /// </summary>
        DebugUpsSEA,

        /// <summary>
        /// Type of Annotation for selected UPS solution summary.
        /// </summary>
        UpsSolutionSummary,

        /// <summary>
        /// Type of Annotation for selected UPS battery back up time.
        /// </summary>
        UpsBatteryBackup,

        /// <summary>
        /// Type of Annotation for UPS Ik3
        /// </summary>
        UpsIk3,

        /// <summary>
        /// Type of Annotation for Surge arrester type.
        /// </summary>
        SurgeArresterType,

        /// <summary>
        /// Type of Annotation for Surge arrester lightning current.
        /// </summary>
        SurgeArresterImax,

        /// <summary>
        /// Type of Annotation for Surge arrester risk category.
        /// </summary>
        SurgeArresterRiskCategory,

        /// <summary>
        /// Type of Annotation for Surge arrester network nominal voltage.
        /// </summary>
        SurgeArresterUn,

        /// <summary>
        ///     Type of Annotation displaying fuse discrimination
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseDiscrimination")]
        FuseDiscrimination,

        /// <summary>
        ///     Type of Annotation displaying fuse solution finsed discrimination RCD
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseRcdDiscrimination")]
        FuseRcdDiscrimination,

        /// <summary>
        ///     Type of Annotation displaying switch discrimination (debug)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SwitchDiscrimination")]
        SwitchDiscrimination,

        /// <summary>
        /// Type of Annotation for Soft starter designation.
        /// </summary>
        SoftStarterDesignation,

        /// <summary>
        /// Type of Annotation for Load factor used for transformer curve
        /// </summary>
        LoadFactorKu,

        /// <summary>
        /// Type of Annotation displaying circuit breaker If value
        /// </summary>
        CircuitBreakerCalculIf,

        /// <summary>
        /// Type of Annotation displaying circuit breaker Ik1max value
        /// </summary>
        CircuitBreakerCalculIk1Max,

        /// <summary>
        /// Type of Annotation displaying circuit breaker Ik2max value
        /// </summary>
        CircuitBreakerCalculIk2Max,

        /// <summary>
        /// Type of Annotation displaying circuit breaker Ik3max value
        /// </summary>
        CircuitBreakerCalculIk3Max,

        /// <summary>
        /// Type of Annotation displaying circuit breaker Ik1min value
        /// </summary>
        CircuitBreakerCalculIk1Min,

        /// <summary>
        /// Type of Annotation displaying circuit breaker Ik2min value
        /// </summary>
        CircuitBreakerCalculIk2Min,

        /// <summary>
        /// Type of Annotation for Switchboard heat
        /// </summary>
        SwitchBoardHeatTag,

        /// <summary>
        /// Type of Annotation for Switchboard Gateway
        /// </summary>
        SwitchBoardGateWay
    }
}
