namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    /// <summary>
    /// The tracking server that records are sent to; each one but Custom has its address in the settings.
    /// </summary>
    public enum TrackingServerType
    {
        /// <summary>The development server.</summary>
        PACE,

        /// <summary>The integration server.</summary>
        Project,

        /// <summary>The production server.</summary>
        Production,

        /// <summary>A server whose address is given at run time.</summary>
        Custom,

        /// <summary>A server on this machine.</summary>
        Local,

        /// <summary>Named by the working screens (039).</summary>
        Test,

        /// <summary>Named by the working screens (039).</summary>
        TestProduction
    }
}
