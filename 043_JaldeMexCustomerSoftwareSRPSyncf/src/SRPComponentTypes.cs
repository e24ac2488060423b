using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// SRPComponentTypes
    /// </summary>
    public enum SRPComponentTypes
    {
        /// <summary>
        /// Undefined
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Complexe Component
        /// </summary>
        ComplexeComponent = 1,
        /// <summary>
        /// Enclosure
        /// </summary>
        LVSwitchboardComponent = 2,
        /// <summary>
        /// BtsLink
        /// </summary>
        BtsLink = 3,
        /// <summary>
        /// LVLVPowerTransformer
        /// </summary>
        LVLVPowerTransformer = 4,
        /// <summary>
        /// HVNetworkFeeder
        /// </summary>
        HVNetworkFeeder = 5,
        /// <summary>
        /// LVNetworkFeeder
        /// </summary>
        LVNetworkFeeder = 6,
        /// <summary>
        /// SynchronousGenerator
        /// </summary>
        SynchronousGenerator = 7,
        /// <summary>
        /// MVSwitchgear
        /// </summary>
        MVSwitchgear = 8,
        /// <summary>
        /// PassiveLoad
        /// </summary>
        PassiveLoad = 9,
        /// <summary>
        /// PowerTransformer
        /// </summary>
        PowerTransformer = 10,
        /// <summary>
        /// CircuitBreaker
        /// </summary>
        CircuitBreaker = 11,
        /// <summary>
        /// Cable
        /// </summary>
        Cable = 12,
        /// <summary>
        /// Switch
        /// </summary>
        Switch = 13,
        /// <summary>
        /// Busbar
        /// </summary>
        Busbar = 14,
        /// <summary>
        /// BtsDistribution
        /// </summary>
        BtsDistribution = 15,
        /// <summary>
        /// RisingBtsDistribution
        /// </summary>
        RisingBtsDistribution = 16,
        /// <summary>
        /// LightingLoadDistribution
        /// </summary>
        Lighting = 17,
        /// <summary>
        /// Disconnectable Load
        /// </summary>
        Socket = 18,
        /// <summary>
        /// FuseCombinationUnit
        /// </summary>
        FuseCombinationUnit = 19,
        /// <summary>
        /// Fake Component
        /// </summary>
        FakeEnding = 20,
        /// <summary>
        /// Bts Lighting Load Distribution
        /// </summary>
        BtsLighting = 21,
        /// <summary>
        /// Coupler
        /// </summary>
        Coupler = 22,
        /// <summary>
        /// CouplerFakeEnding
        /// </summary>
        CouplerFakeEnding = 23,
        /// <summary>
        /// CouplerLeftCircuitBreaker
        /// </summary>
        CouplerLeftCircuitBreaker = 24,
        /// <summary>
        /// CouplerRightCircuitBreaker
        /// </summary>
        CouplerRightCircuitBreaker = 25,
        /// <summary>
        /// CouplerLeftSwitch
        /// </summary>
        CouplerLeftSwitch = 26,
        /// <summary>
        /// CouplerCable
        /// </summary>
        CouplerCable = 27,
        /// <summary>
        /// CouplerBts
        /// </summary>
        CouplerBts = 28,
        /// <summary>
        /// AsynchronousMotor
        /// </summary>
        AsynchronousMotor = 29,
        /// <summary>
        /// VariableSpeedDrive
        /// </summary>
        VariableSpeedDrive = 30,
        /// <summary>
        /// Capacitor
        /// </summary>
        Capacitor = 31,
        /// <summary>
        /// MotorLoadCircuitBreaker
        /// </summary>
        MotorLoadCircuitBreaker = 32,
        /// <summary>
        /// MotorLoadFuse
        /// </summary>
        MotorLoadFuse = 33,
        /// <summary>
        /// MVCable
        /// </summary>
        MVCable = 34,
        /// <summary>
        /// Ups
        /// </summary>
        Ups = 35,
        /// <summary>
        /// MVProtection
        /// </summary>
        MVProtection = 36,

        LinkedBlock = 37,
    }
}
