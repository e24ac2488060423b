using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Summary information about the output of a cable sizing
    /// </summary>
    public class CableSolutionResult : ICableSolutionResult
    {
        public string LoadType { get; set; }
        public double RatedVoltage { get; set; }
        public double RatedCurrent { get; set; }
        public double CableSize { get; set; }
        public double CableNumber { get; set; }
        public string Material { get; set; }
        public string Insulation { get; set; }
        public double Length { get; set; }
        public double VoltageDrop { get; set; }
        /// <summary>
        /// Reference text describing how the conductor cross-section was selected.
        /// </summary>
        public string CSAReferenceString { get; set; }
        /// <summary>
        /// Neutral and protective earth sizes and counts are stored separately from the phase
        /// conductor values.
        /// </summary>
        public double NeutralCableSize { get; set; }
        public double NeutralCableNumber { get; set; }
        public double PECableSize { get; set; }
        public double PECableNumber { get; set; }
        /// <summary>
        /// Each derating factor is paired with a reference string naming the table or clause it
        /// came from.
        /// </summary>
        public double F1TempFactor { get; set; }
        public string F1TempFactorReference { get; set; }
        public double F3SoilFactor { get; set; }
        public string F3SoilFactorReference { get; set; }
        public double F2TouchingFactor { get; set; }
        public string F2TouchingFactorReference { get; set; }
        /// <summary>
        /// Overall derating applied to the cable rating, alongside the individual factors F1, F2
        /// and F3.
        /// </summary>
        public double OverallFactor { get; set; }
        /// <summary>
        /// Names the constraint that decided the chosen size.
        /// </summary>
        public string SizingConstraint { get; set; }
    }
}
