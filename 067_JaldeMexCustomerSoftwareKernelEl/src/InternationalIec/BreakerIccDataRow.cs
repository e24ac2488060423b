/*
 * Wraps a circuit breaker DataRow and, when built, writes short-circuit values into it: either the
 * BREAKER_Icc and BREAKER_Ics columns, or only the BREAKER_EnhancedIcc column. DataRow is a
 * reference type, so the caller's own row is changed, and the DataRow property hands back that
 * same row.
 */
using System.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    public struct BreakerIccDataRow
    {
        #region Private Variables

        private DataRow _dataRow;

        #endregion

        #region Public Methods

        #region Constructors

        public BreakerIccDataRow(DataRow drCircuitBreaker, object iccValue, object icsValue)
        {
            _dataRow = drCircuitBreaker;
            // The row's table must already define these columns, because the DataRow string
            // indexer throws when a named column is missing.
            _dataRow["BREAKER_Icc"] = iccValue;
            _dataRow["BREAKER_Ics"] = icsValue;
        }

        public BreakerIccDataRow(DataRow drCircuitBreaker, object enhancedIcc)
        {
            _dataRow = drCircuitBreaker;
            _dataRow["BREAKER_EnhancedIcc"] = enhancedIcc;
        }
        /// <summary>
        /// DataRow relates to a BreakerIcc
        /// </summary>
        public DataRow DataRow
        {
            get
            {
                return _dataRow;
            }
            set
            {
                _dataRow = value;
            }
        }


        #endregion


        #region Comparison methods

        #region Equals, GetHashCode, etc

        /// <summary>
        /// Uses default ValueType equality, which compares the struct's single field, and the ==
        /// and != operators below follow the same rule.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return base.ToString();
        }

        public static bool operator ==(BreakerIccDataRow item1, BreakerIccDataRow item2)
        {
            return item1.Equals(item2);
        }

        public static bool operator !=(BreakerIccDataRow item1, BreakerIccDataRow item2)
        {
            return !item1.Equals(item2);
        }

        #endregion

        #endregion

        #endregion
    }

}
