/*
 * Keeps a chosen Ups configuration as serializable data. It holds a range name, integer and
 * fractional counts, a losses figure, a transformer flag and a total. Each property is a direct
 * read-write pass-through with no derived values.
 */
using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    /// <summary>
    /// Represents a UPSSolutionWishes.
    /// </summary>
    [Serializable]
    public class UpsSolutionWishes : SolutionWishes
    {
        private string _rangeName;
        /// <summary>
        /// Sr and SrTotal are separate fields with separate setters. This class never computes
        /// SrTotal from Sr, NbUnit or NbRedundancy, so setting one never updates the other.
        /// </summary>
        private int _sr;
        /// <summary>
        /// NbUnit and NbR2 are doubles while NbRedundancy is an int, so only the first two accept
        /// fractional values.
        /// </summary>
        private double _nbUnit;
        private int _nbRedundancy;
        private double _nbR2;
        private double _pLosses;
        private bool _isTransformerRequired;
        private int _srTotal;

        public string RangeName
        {
            get { return _rangeName; }
            set { _rangeName = value; }
        }

        public int Sr
        {
            get { return _sr; }
            set { _sr = value; }
        }

        public double NbUnit
        {
            get { return _nbUnit; }
            set { _nbUnit = value; }
        }

        public int NbRedundancy
        {
            get { return _nbRedundancy; }
            set { _nbRedundancy = value; }
        }

        public double NbR2
        {
            get { return _nbR2; }
            set { _nbR2 = value; }
        }

        public double Plosses
        {
            get { return _pLosses; }
            set { _pLosses = value; }
        }

        public bool IsTransformerRequired
        {
            get { return _isTransformerRequired; }
            set { _isTransformerRequired = value; }
        }

        public int SrTotal
        {
            get { return _srTotal; }
            set { _srTotal = value; }
        }
    }
}
