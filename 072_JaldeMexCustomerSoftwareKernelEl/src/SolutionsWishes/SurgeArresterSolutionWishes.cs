using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    /// <summary>
    /// Represents a SurgeArresterSolutionWishes.
    /// </summary>
    [Serializable]
    public class SurgeArresterSolutionWishes : SolutionWishes
    {
        /// <summary>
        /// As this class is serializable, these private fields are its stored form; renaming one
        /// breaks the mapping of data serialized earlier.
        /// </summary>
        private string _rangeName;
        private string _designation;
        private string _polarity;
        /// <summary>
        /// Imax, Voltage and Isc are doubles starting at 0, so a wish left unset reads as 0 and
        /// looks like a real value of zero.
        /// </summary>
        private double _imax;
        private double _voltage;
        private double _isc;
        private string _typeOrClass;
        /// <summary>
        /// Kept as text and never checked here, so leading zeros or spaces in a reference number
        /// are preserved exactly.
        /// </summary>
        private string _referenceNumber;
        private string _disconnectorType;

        // RangeName of the Surge Arrestor.
        public string RangeName
        {
            get { return _rangeName; }
            set { _rangeName = value; }
        }

        // Designation of the Surge Arrestor.
        public string Designation
        {
            get { return _designation; }
            set { _designation = value; }
        }

        // Polarity of the Surge Arrestor.
        public string Polarity
        {
            get { return _polarity; }
            set { _polarity = value; }
        }

        // Imax of the Surge Arrestor.
        public double Imax
        {
            get { return _imax; }
            set { _imax = value; }
        }

        // Voltage of the Surge Arrestor.
        public double Voltage
        {
            get { return _voltage; }
            set { _voltage = value; }
        }

        // Isc of the Surge Arrestor.
        public double Isc
        {
            get { return _isc; }
            set { _isc = value; }
        }

        // Type/Class of the Surge Arrestor.
        public string TypeOrClass
        {
            get { return _typeOrClass; }
            set { _typeOrClass = value; }
        }

        // ReferenceNumber of the Surge Arrestor.
        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set { _referenceNumber = value; }
        }

        // DisconnectorType of the Surge Arrestor.
        public string DisconnectorType
        {
            get { return _disconnectorType; }
            set { _disconnectorType = value; }
        }
    }
}
