namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Annotation types used in SyncfusionDiagram
    /// </summary>
    public enum SyncfusionDiagramAnnotationType
    {
        /// <summary>
        /// Name
        /// </summary>
        Name,

        /// <summary>
        /// DesignVr
        /// </summary>
         [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Vr")]
        DesignVr,

        /// <summary>
        /// DesignSk3minSk3max
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "min")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Sk")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "max")]
        DesignSk3minSk3max,

        /// <summary>
        /// DesignProtectionMVTime
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DesignProtectionMVTime")]
        DesignProtectionMVTime,

        /// <summary>
        /// DesignSr
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Sr")]
        DesignSr,

        /// <summary>
        /// DesignVrInputVrOutputNoLoad
        /// </summary>
         [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Vr")]
        DesignVrInputVrOutputNoLoad,

        /// <summary>
        /// DesignSystemEarthingArrangement
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DesignSystemEarthingArrangement")]
        DesignSystemEarthingArrangement,

        /// <summary>
        /// DesignKs
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Ks")]
        DesignKs,

        /// <summary>
        /// DesignPf
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Pf")]
        DesignPf,

        /// <summary>
        /// DesignLength
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DesignLength")]
        DesignLength,

        /// <summary>
        /// DesignLoadNumber
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DesignLoadNumber")]
        DesignLoadNumber,

        /// <summary>
        /// SolutionRangeName
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SolutionRangeName")]
        SolutionRangeName,

        /// <summary>
        /// SolutionFuseRangeName
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SolutionFuseRangeName")]
        SolutionFuseRangeName,

        /// <summary>
        /// SolutionRating
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SolutionRating")]
        SolutionRating,

        /// <summary>
        /// SourceCalculIk3Max
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SourceCalculIk3Max")]
        SourceCalculIk3Max,

        /// <summary>
        /// SourceComputedIk3Max
        /// </summary>
        SourceComputedIk3Max,

        /// <summary>
        /// SourceComputedIk3Min
        /// </summary>
        SourceComputedIk3Min,

        /// <summary>
        /// LoadComputedIk1Max
        /// </summary>
        LoadComputedIk1Max,

        /// <summary>
        /// LoadComputedIk2Max
        /// </summary>
        LoadComputedIk2Max,

        /// <summary>
        /// LoadComputedIk3Max
        /// </summary>
        LoadComputedIk3Max,

        /// <summary>
        /// LoadComputedIk1Min
        /// </summary>
        LoadComputedIk1Min,

        /// <summary>
        /// LoadComputedIk2Min
        /// </summary>
        LoadComputedIk2Min,

        /// <summary>
        /// LoadComputedIf
        /// </summary>
        LoadComputedIf,

        /// <summary>
        /// BusbarCalculIb
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "BusbarCalculIb")]
        BusbarCalculIb,

        /// <summary>
        /// BusbarCalculIk3max
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "BusbarCalculIk3max")]
        BusbarCalculIk3max,

        /// <summary>
        /// BusbarCalculIk1min
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "BusbarCalculIk1min")]
        BusbarCalculIk1min,

        /// <summary>
        /// BusbarCalculIf
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "BusbarCalculIf")]
        BusbarCalculIf,

        /// <summary>
        /// BusbarCalculIf2min
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "BusbarCalculIf")]
        BusbarCalculIf2min,

        /// <summary>
        /// TransformerCalculUkr
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "TransformerCalculUkr")]
        TransformerCalculUkr,

        /// <summary>
        /// CableSolutionSummary
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableSolutionSummary")]
        CableSolutionSummary,

        /// <summary>
        /// CableSolutionPhaseConductor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableSolutionPhaseConductor")]
        CableSolutionPhaseConductor,

        /// <summary>
        /// CableSolutionNeutralConductor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableSolutionNeutralConductor")]
        CableSolutionNeutralConductor,

        /// <summary>
        /// CableSolutionPEConductor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableSolutionPEConductor")]
        CableSolutionPEConductor,

        /// <summary>
        /// CableSolutionPENConductor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableSolutionPENConductor")]
        CableSolutionPENConductor,

        /// <summary>
        /// CableCalculIb
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableCalculIb")]
        CableCalculIb,

        /// <summary>
        /// CableCalculDu
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CableCalculDu")]
        CableCalculDu,

        /// <summary>
        /// CableCalculCumulatedDeltaU3Ph
        /// </summary>
        CableCalculCumulatedDeltaU3Ph,

        /// <summary>
        /// CableCalculCumulatedDeltaU2Ph
        /// </summary>
        CableCalculCumulatedDeltaU2Ph,

        /// <summary>
        /// CableCalculCumulatedDeltaU1Ph;
        /// </summary>
        CableCalculCumulatedDeltaU1Ph,

        /// <summary>
        /// CircuitBreakerSolutionDesignation
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="SolutionCircuitBreakerProtectionRangeName")]
        CircuitBreakerSolutionDesignation,

        /// <summary>
        /// CircuitBreakerSolutionProtectionDesignation
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CircuitBreakerSolutionProtectionDesignation")]
        CircuitBreakerSolutionProtectionDesignation,

        /// <summary>
        /// CircuitBreakerSolutionPolarity
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SolutionCircuitBreakerPoleNumber")]
        CircuitBreakerSolutionPolarity,

        /// <summary>
        /// CircuitBreakerCalculIb
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CircuitBreakerCalculIb")]
        CircuitBreakerCalculIb,

        /// <summary>
        /// DebugPolarity
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DebugPolarity")]
        DebugPolarity,

        /// <summary>
        /// DebugPower1
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DebugPower1")]
        DebugPower1,

        /// <summary>
        /// DebugPowerMotor
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DebugPowerMotor")]
        DebugPowerMotor,

        /// <summary>
        /// DebugIDemand
        /// </summary>
        DebugIDemand,

        /// <summary>
        /// DebugBreakingTimeDDR
        /// </summary>
        DebugBreakingTimeDDR,

        /// <summary>
        /// DebugISource
        /// </summary>
        DebugISource,

        /// <summary>
        /// DebugTHDI
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "THDI")]
        DebugTHDI,

        /// <summary>
        /// DebugCachedSolution
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DebugCachedSolution")]
        DebugCachedSolution,

        /// <summary>
        /// DesignSwitch
        /// </summary>
        DesignSwitch,

        /// <summary>
        /// DesignLVLVTransformerIr
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DesignLVLVTransformerIr")]
        DesignLVLVTransformerIr,

        /// <summary>
        /// LVLVTransformerCalculIk3max
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "LVLVTransformerCalculIk1min")]
        LVLVTransformerCalculIk3max,

        /// <summary>
        /// LVLVTransformerCalculIk1min
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "LVLVTransformerCalculIk1min")]
        LVLVTransformerCalculIk1min,

        /// <summary>
        /// DesignLVLVTransformerSr
        /// </summary>
        DesignLVLVTransformerSr,

        /// <summary>
        /// CalculLVLVTransformerUcc
        /// </summary>
        CalculLVLVTransformerUcc,

        /// <summary>
        /// DesignQr
        /// </summary>
        DesignQr,

        /// <summary>
        /// DesignLvNetworkFeederIr
        /// </summary>
        DesignLvNetworkFeederIr,

        /// <summary>
        /// Complexe Motor load loadComputedIf2min
        /// </summary>
        LoadComputedIf2min,

        /// <summary>
        /// FuseSolutionTypeTechnology
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseSolutionTypeTechnology")]
        FuseSolutionTypeTechnology,

        /// <summary>
        /// FuseCarrierDesignation
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseSolutionSize")]
        FuseCarrierDesignation,

        /// <summary>
        /// FuseSolutionPolarity
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseSolutionPolarity")]
        FuseSolutionPolarity,

        /// <summary>
        /// FuseCalculIb
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseCalculIb")]
        FuseCalculIb,

        /// <summary>
        /// DebugIsVoltageDefined
        /// </summary>
        DebugIsVoltageDefined,

        /// <summary>
        /// SwitchboardRange
        /// </summary>
        SwitchboardRange,

        /// <summary>
        /// SwitchboardIp
        /// </summary>
        SwitchboardIp,

        /// <summary>
        /// SwitchboardRating
        /// </summary>
        SwitchboardRating,

        /// <summary>
        /// CapacitorReactivePowerInstalled
        /// </summary>
        CapacitorReactivePowerInstalled,

        /// <summary>
        /// CapacitorPollution
        /// </summary>
        CapacitorPollution,

        /// <summary>
        /// CapacitorNatureType
        /// </summary>
        CapacitorNatureType,

        /// <summary>
        /// CapacitorTotalReactivePowerToCompensate
        /// </summary>
        CapacitorTotalReactivePowerToCompensate,

        /// <summary>
        /// MotorEfficiency
        /// </summary>
        MotorEfficiency,

        /// <summary>
        /// MotorPower
        /// </summary>
        MotorPower,

        /// <summary>
        /// VSDCSAMaxDownstream
        /// </summary>
        VSDCSAMaxDownstream,

        /// <summary>
        /// ContactorDesignation
        /// </summary>
        ContactorDesignation,

        /// <summary>
        /// ContactorCoordination
        /// </summary>
        ContactorCoordination,

        /// <summary>
        /// ThermalRelayDesignation
        /// </summary>
        ThermalRelayDesignation,

        /// <summary>
        /// ThermalRelayTripClass
        /// </summary>
        ThermalRelayTripClass,

        /// <summary>
        /// TargetCosPhi
        /// </summary>
        TargetCosPhi,

        /// <summary>
        /// Debug Ups SEA
        /// </summary>
        DebugUpsSEA,

        /// <summary>
        /// Ups solution summary
        /// </summary>
        UpsSolutionSummary,

        /// <summary>
        /// Ups batter backup
        /// </summary>
        UpsBatteryBackup,

        /// <summary>
        /// Ups Ik
        /// </summary>
        UpsIk3,

        /// <summary>
        /// Diagram annotation types (089) that no symbol shows a line for
        /// </summary>
        CircuitBreakerSolutionEnhancedBreakingCapacity,
        CircuitBreakerSolutionDiscrimination,
        CircuitBreakerSolutionRcdDiscrimination,
        ModularContactorDesignation,
        ModularContactorRating,
        ModularContactorInterruptedPoles,
        SurgeArresterType,
        SurgeArresterImax,
        SurgeArresterRiskCategory,
        SurgeArresterUn,
        FuseDiscrimination,
        FuseRcdDiscrimination,
        SwitchDiscrimination,
        SoftStarterDesignation,
        LoadFactorKu,
        CircuitBreakerCalculIf,
        CircuitBreakerCalculIk1Max,
        CircuitBreakerCalculIk2Max,
        CircuitBreakerCalculIk3Max,
        CircuitBreakerCalculIk1Min,
        CircuitBreakerCalculIk2Min,
        SwitchBoardHeatTag,
        SwitchBoardGateWay
    }
}
