namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Represents the solution cable sizing results interface.
    /// </summary>
    public interface ICableSolutionResult
    {
        /// <summary>
        /// Gets or sets the load type.
        /// </summary>
        string LoadType { get; set; }

        /// <summary>
        /// Gets or sets the voltage.
        /// </summary>
        double RatedVoltage { get; set; }

        /// <summary>
        /// Gets or sets the rated current.
        /// </summary>
        double RatedCurrent { get; set; }

        /// <summary>
        /// Gets or sets the cable size.
        /// </summary>
        double CableSize { get; set; }

        /// <summary>
        /// Gets or sets the cable number.
        /// </summary>
        double CableNumber { get; set; }

        /// <summary>
        /// Gets or sets the neutral cable size.
        /// </summary>
        double NeutralCableSize { get; set; }

        /// <summary>
        /// Gets or sets the neutral cable number.
        /// </summary>
        double NeutralCableNumber { get; set; }

        /// <summary>
        /// Gets or sets the PE cable size.
        /// </summary>
        double PECableSize { get; set; }

        /// <summary>
        /// Gets or sets the PE cable number.
        /// </summary>
        double PECableNumber { get; set; }

        /// <summary>
        /// Gets or sets the material.
        /// </summary>
        string Material { get; set; }

        /// <summary>
        /// Gets or sets the insulation.
        /// </summary>
        string Insulation { get; set; }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        double Length { get; set; }

        /// <summary>
        /// Gets or sets the voltage drop.
        /// </summary>
        double VoltageDrop { get; set; }

        /// <summary>
        /// Gets or sets the CSA  factor string reference.
        /// </summary>
        string CSAReferenceString { get; set; }

        /// <summary>
        /// Gets or sets the F1 factor.
        /// </summary>
        double F1TempFactor { get; set; }

        /// <summary>
        /// Gets or sets the F1 factor string reference.
        /// </summary>
        string F1TempFactorReference { get; set; }

        /// <summary>
        /// Gets or sets the F3 factor.
        /// </summary>
        double F3SoilFactor { get; set; }

        /// <summary>
        /// Gets or sets the F3 factor string reference.
        /// </summary>
        string F3SoilFactorReference { get; set; }

        /// <summary>
        /// Gets or sets the F2 factor.
        /// </summary>
        double F2TouchingFactor { get; set; }

        /// <summary>
        /// Gets or sets the F2 factor string reference.
        /// </summary>
        string F2TouchingFactorReference { get; set; }

        /// <summary>
        /// Gets or sets the overall factor.
        /// </summary>
        double OverallFactor { get; set; }

        /// <summary>
        /// Gets or sets the  sizing constraint.
        /// </summary>
        string SizingConstraint { get; set; }
    }
}
