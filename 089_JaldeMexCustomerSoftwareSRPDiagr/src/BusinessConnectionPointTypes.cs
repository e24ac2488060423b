namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    /// <summary>
    /// Visual variants for DDR devices; None is the default.
    /// </summary>
    public enum VisualDDRTypes
    {
        //Default value
        None,
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DDR" )]
        DDR,
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FuseDDR" )]
        FuseDDR,
        Disconnector,
        Normal
    }

    /// <summary>
    /// Conductor layouts shown on the diagram; names combine a phase count with N, PE or PEN.
    /// </summary>
    public enum VisualConductorTypes
    {
        None,
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "NPE" )]
        P1NPE,
        P2PE,
        P3PE,
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "NPE" )]
        P3NPE,
        P1N,
        P2,
        P3,
        P3N,
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "PEN" )]
        P1PEN,
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "PEN" )]
        P3PEN,
        DoublePSepPE,
        FourPhasesAndEarthConductor,
        Invisible,
        LL,
        LLL,
        LLLN,
        LLLN_PE,
        LLL_PE,
        LLL_PEN,
        LL_PE,
        LN,
        LN_PE,
        NPENComP,
        NSepP,
        NSepPSepPE,
        NSepTripleP,
        NSepTriplePSepPE,
        OnePhaseAndNeutral,
        OnePhaseAndProtectiveEarthConductor,
        OnePhaseWithProtectiveAndNeutral,
        PEN_L,
        RingSymbol,
        ThreePhasesAndEarthConductor,
        ThreePhasesAndNeutral,
        ThreePhasesWithProtectiveAndNeutral,
        ThreePhasesWithoutNeutralNorEarth,
        TripleP,
        TripleP2,
        TriplePPEN,
        TriplePSepPE,
        TwoPhasesAndProtectiveEarthConductor,
        TwoPhasesWithoutNeutral
    }

    /// <summary>
    /// Whether a contactor symbol is drawn.
    /// </summary>
    public enum VisualContactorTypes
    {
        None,
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Contactor" )]
        Contactor,
    }

}
