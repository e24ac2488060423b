using System;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Set control on how setvalue on those annotations are displayed.
    /// </summary>
    [Flags]
    public enum SyncfusionAnnotationDisplayMode
    {
        /// <summary>
        /// Nothing is displayed
        /// </summary>
        None = 0,

        /// <summary>
        /// Designs are always displayed. 
        /// </summary>
        Design = 1,

        /// <summary>
        /// the Solution are displayed.
        /// </summary>
        Solution = 2,

        /// <summary>
        /// the computed are displayed.
        /// </summary>
        Computed = 4,
 
        /// <summary>
        /// the SEA are displayed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SEA")]
        SEA = 8,

        /// <summary>
        /// the VR are displayed.
        /// </summary>
        VR = 16,

        /// <summary>
        /// the Polarity are displayed.
        /// </summary>
        Polarity = 32,

        /// <summary>
        /// the Power1 are displayed.
        /// </summary>
        Power1 = 64,

        /// <summary>
        /// the PowerMotor are displayed.
        /// </summary>
        PowerMotor = 128,

        /// <summary>
        /// the IDemand are displayed.
        /// </summary>
        IDemand = 256,

        /// <summary>
        /// the BreakingTimeDDR are displayed.
        /// </summary>
        BreakingTimeDDR = 512,

        /// <summary>
        /// the ISource are displayed.
        /// </summary>
        ISource = 1024,

        /// <summary>
        /// the THDI are displayed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "THDI")]
        THDI = 2048,

        /// <summary>
        /// the DebugCachedSolution are displayed.
        /// </summary>
        DebugCachedSolution = 4096,

        /// <summary>
        /// the SwitchState are displayed.
        /// </summary>
        SwitchState = 8192,

        /// <summary>
        /// indicates whether the voltage is defined between the source and this node
        /// </summary>
        IsVoltageDefined = 16384,

        /// <summary>
        /// All is displayed
        /// </summary>
        All = Design | Solution | Computed | SEA | VR | Polarity | Power1 | PowerMotor | IDemand | BreakingTimeDDR | ISource | THDI | DebugCachedSolution | SwitchState | IsVoltageDefined
    }
}
