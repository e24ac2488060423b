namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Class to convert data from Data stored in Db to .Net data
    /// </summary>
    public sealed class Convertor
    {
        /// <summary>
        /// The invariant culture keeps the decimal point as '.' whatever the machine settings are.
        /// The simulation files and parsed columns depend on this.
        /// </summary>
        private static System.Globalization.CultureInfo cultureInfoItem = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Constructor
        /// </summary>
        private Convertor()
        {
        }

        /// <summary>
        /// Convert an object to double
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double ToDouble(object data)
        {
            // A database null becomes NaN rather than throwing, so callers must test for NaN.
            if (data == System.DBNull.Value)
            {
                return double.NaN;
            }

            return System.Convert.ToDouble(data, cultureInfoItem);
        }

        /// <summary>
        /// Convert an object to string
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ToString(object data)
        {
            // A database null becomes an empty string instead of null.
            if (data == System.DBNull.Value)
            {
                return string.Empty;
            }

            return System.Convert.ToString(data, cultureInfoItem);
        }
    }
}
