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
        FuseDDR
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
        P3PEN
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
