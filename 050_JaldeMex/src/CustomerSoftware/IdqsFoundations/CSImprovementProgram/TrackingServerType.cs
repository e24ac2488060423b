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

        /// <summary>The integration server, as the working screens (039) name it.</summary>
        Test,

        /// <summary>The production server, as the working screens (039) name it.</summary>
        TestProduction
    }
}
