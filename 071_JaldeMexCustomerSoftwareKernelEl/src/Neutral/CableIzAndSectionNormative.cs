using System;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// A structure to store the intensity (Iz) at the desired operating temperature and the 
    /// normative section.
    /// </summary>
    public struct CableIzAndSectionNormative : IEquatable<CableIzAndSectionNormative>
    {
        #region Fields

        private double izNormativeRms;
        private double normativeSection;

        #endregion

        #region Properties

        /// <summary>
        /// Intensity at the current rated temperature.
        /// </summary>
        public double IzNormativeRms
        {
            get { return izNormativeRms; }
            set { izNormativeRms = value; }
        }

        /// <summary>
        /// The normative section.
        /// </summary>
        public double NormativeSection
        {
            get { return normativeSection; }
            set { normativeSection = value; }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Init to values.
        /// </summary>
        public CableIzAndSectionNormative(double iz, double section)
        {
            izNormativeRms = iz;
            normativeSection = section;
        }

        #endregion

        #region IEquatable

        public bool Equals(CableIzAndSectionNormative other)
        {
            bool izEquals = false;
            bool secEquals = false;

            // When either current is NaN, the pair is equal only if both currents are NaN and
            // the sections are both NaN or match within the tolerance.
            if (double.IsNaN(IzNormativeRms) ||
                double.IsNaN(other.IzNormativeRms))
            {
                izEquals = double.IsNaN(IzNormativeRms) &&
                           double.IsNaN(other.IzNormativeRms);

                secEquals = (double.IsNaN(NormativeSection) &&
                             double.IsNaN(other.NormativeSection)) ||
                            Math.Abs(NormativeSection - other.NormativeSection) <= 1e-09;
            }
            else
            {
                // Each value is compared with an absolute tolerance of 1e-09, so 16.0 and
                // 16.0000000005 match. A NaN section here makes the pair unequal, because
                // comparisons with NaN are false.
                izEquals = Math.Abs(IzNormativeRms - other.IzNormativeRms)
                           <= 1e-09;

                secEquals = Math.Abs(NormativeSection - other.NormativeSection)
                <= 1e-09;
            }

            return izEquals && secEquals;
        }

        public override bool Equals(object obj)
        {
            // Null or a value of any other type is never equal.
            if (!(obj is CableIzAndSectionNormative))
                return false;
            return this.Equals((CableIzAndSectionNormative)obj);
        }

        public override int GetHashCode()
        {
            // Equality uses a tolerance, so no hash taken from the values can agree with it;
            // every value shares one hash.
            return 0;
        }

        public static bool operator ==(CableIzAndSectionNormative lhs, CableIzAndSectionNormative rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(CableIzAndSectionNormative lhs, CableIzAndSectionNormative rhs)
        {
            return (!lhs.Equals(rhs));
        }
        #endregion

        public override string ToString()
        {
            // Doubled braces print literal braces. The numbers are formatted with the current UI
            // culture.
            return string.Format(CultureInfo.CurrentUICulture, "{{IzRms: {0}, Section: {1}}}", IzNormativeRms, NormativeSection);
        }

        public static CableIzAndSectionNormative Empty
        {
            get { return new CableIzAndSectionNormative(-1, -1); }
        }
        public bool IsEmpty
        {
            // Both values must be negative, so (-1, 2.5) is not empty.
            get { return (((izNormativeRms < 0) && (normativeSection < 0)) ? true : false); }
        }
    }
}
