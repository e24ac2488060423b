/*
 * Holds UPS sizing inputs: redundancy, SDim, a frequency filter, the UPS component, three
 * voltages, a transformer request flag and three SEA strings. The properties pass straight through
 * to private fields declared further down, and the caching key is the base key unchanged.
 */
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    public class UpsSizingWishes : SizingWishes
    {
        public double Redundancy
        {
            get { return _redundancy; }
            set { _redundancy = value; }
        }
        public double SDim
        {
            get { return _sDim; }
            set { _sDim = value; }
        }
        /// <summary>
        /// Unlike CapacitorSizingWishes.NetworkFrequencyFilter, which is an int, this one is a
        /// string, so it compares as text.
        /// </summary>
        public string NetworkFrequencyFilter { get; set; }
        public Ups UpsComponent
        {
            get { return _upsComponent; }
            set { _upsComponent = value; }
        }

        public double R1Voltage
        {
            get { return _r1Voltage; }
            set { _r1Voltage = value; }
        }

        public double R2Voltage
        {
            get { return _r2Voltage; }
            set { _r2Voltage = value; }
        }

        public double OutVoltage
        {
            get { return _outVoltage; }
            set { _outVoltage = value; }
        }

        public bool IsTransfoRequested
        {
            get { return _isTransfoRequested; }
            set { _isTransfoRequested = value; }
        }

        public string R1SEA
        {
            get { return _R1SEA; }
            set { _R1SEA = value; }
        }

        public string R2SEA
        {
            get { return _R2SEA; }
            set { _R2SEA = value; }
        }

        public string RoutSEA
        {
            get { return _RoutSEA; }
            set { _RoutSEA = value; }
        }

        #region Private Variables

        /// <summary>
        /// The fields come after the properties that use them, which C# allows; with the empty
        /// constructor they start at 0, false or null.
        /// </summary>
        private double _redundancy, _r1Voltage, _r2Voltage, _outVoltage;
        private bool _isTransfoRequested;
        private Ups _upsComponent;
        private string _R1SEA, _R2SEA, _RoutSEA;
        private double _sDim;

        #endregion

        public UpsSizingWishes()
        {
        }

        /// <summary>
        /// Returns GenerateKey directly; no UPS-specific value is appended here.
        /// </summary>
        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            return this.GenerateKey();
        }
    }
}
