using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using CultureInfo = System.Globalization.CultureInfo;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Base Runtime Database Class
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    [Guid("C4CBBC1D-F862-470F-B5D1-ACDEF2C7DEDA")]
    public class BaseRuntimeDatabase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseRuntimeDatabase" /> class.
        /// </summary>
        protected BaseRuntimeDatabase()
        {
        }

        /// <summary>
        /// Converts to int32.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Integer
        /// </returns>
        public static int ToInt32(object data, int defaultValue)
        {
            // Only DBNull.Value gets defaultValue. A plain null reaches Convert, which gives 0,
            // not the default.
            if (data == DBNull.Value)
            {
                return defaultValue;
            }

            // A double cell is rounded to even: 2.5 gives 2 and 3.5 gives 4. A string cell must
            // hold a whole number.
            return Convert.ToInt32(data, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts to double.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Double
        /// </returns>
        public static double ToDouble(object data, double defaultValue)
        {
            if (data == DBNull.Value)
            {
                return defaultValue;
            }

            // Invariant culture, so "1.5" always reads as one and a half, whatever the machine's
            // decimal separator.
            return Convert.ToDouble(data, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// String
        /// </returns>
        public static string ToString(object data, string defaultValue)
        {
            if (data == DBNull.Value)
            {
                return defaultValue;
            }

            // A plain null gives an empty string here, not defaultValue.
            return Convert.ToString(data, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts to boolean.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Boolean
        /// </returns>
        public static bool ToBoolean(object data, Boolean defaultValue)
        {
            if (data == DBNull.Value)
            {
                return defaultValue;
            }

            // Text must read "True" or "False" in any case. Numbers are true when non-zero.
            return Convert.ToBoolean(data, CultureInfo.InvariantCulture);
        }
    }
}
