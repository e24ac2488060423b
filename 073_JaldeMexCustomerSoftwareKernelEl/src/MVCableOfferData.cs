/*
 * Holds one MVCable offer row; internal setters leave it read-only outside this assembly, where
 * MVCableRuntimeDatabase's row converter fills it.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public class MVCableOfferData : IMVCableOfferData
    {
        #region Interface methods
        public string ConductorCore { get; internal set; }
        public double CrossSectionArea { get; internal set; }
        public double RatedVoltage { get; internal set; }
        public int ConductorNumber { get; internal set; }
        public double RatedCurrent { get; internal set; }
        /// <summary>
        /// Filled from the Icc column, not from a column named IccMax.
        /// </summary>
        public double IccMax { get; internal set; }
        public string Designation { get; internal set; }
        public string LiveConductorType { get; internal set; }
        #endregion
    }
}
