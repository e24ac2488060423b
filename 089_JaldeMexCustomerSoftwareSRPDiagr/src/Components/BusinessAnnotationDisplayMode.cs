using System;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// Used to choose which annotations one want to see on components' block 
    /// </summary>
    [Flags]
    public enum BusinessAnnotationDisplayMode
    {
        /// <summary>
        /// Nothing should be displayed
        /// </summary>
        None = 0,
     
        /// <summary>
        /// Only Designer annotations should be displayed
        /// </summary>
        Design = 1,

        /// <summary>
        /// Only Solver annotations should be displayed
        /// </summary>
        Solution = 2,

        /// <summary>
        /// Only annotations computed from other components' annotations should be displayed
        /// </summary>
        Computed = 4,

        /// <summary>
        /// Only annotations with information about the way the solver works should be displayed
        /// </summary>
        MoreInfo = 8,

        /// <summary>
        /// Only annotations computed from other components' annotations
        /// should be displayed only in SEA
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SEA")]
        SEA = 16,

        /// <summary>
        /// Only VR? annotations should be displayed
        /// </summary>
        VR = 32,

        /// <summary>
        /// Only Polarity? annotations should be displayed
        /// </summary>
        Polarity = 64,

        /// <summary>
        /// Only Power annotations should be displayed
        /// </summary>
        Power1 = 128,

        /// <summary>
        /// Only MotorPower? annotations should be displayed
        /// </summary>
        PowerMotor = 256,

        /// <summary>
        /// Only IDemand annotations should be displayed
        /// </summary>
        IDemand = 512,

        /// <summary>
        /// Only ISource annotations should be displayed
        /// </summary>
        ISource = 1024,

        /// <summary>
        /// Only BreakingTimeDDR annotations should be displayed
        /// </summary>
        BreakingTimeDDR = 2048,

        /// <summary>
        /// Only THDI annotations should be displayed
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "THDI")]
        THDI = 4096,

        /// <summary>
        /// Only Debug cached solution should be displayed
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DebugCachedSolution")]
        DebugCachedSolution = 8192,

        /// <summary>
        /// Only switch state should be displayed
        /// </summary>
        SwitchState = 16384,

        /// <summary>
        /// Only Voltage? annotations should be displayed
        /// </summary>
        IsVoltageDefined = 32768,
        
        /// <summary>
        /// Smart solution to be displayed in Diagram
        /// </summary>
        SmartSolution = 65536,
        
        /// <summary>
        /// All annotations should be displayed
        /// </summary>
        All = 131071,

        /// <summary>Named by the working screens (039).</summary>
        ComputedCurrent = 131072
    };
}
