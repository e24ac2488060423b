using System;
using System.Data;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Search
{
    /// <summary>
    /// Sigleton to search and store all available Motor power in database
    /// </summary>
    public sealed class MotorSearch
    {
        private static readonly MotorSearch motorSearcherItem = new MotorSearch();
        private static List<double>         powers;
        /// <summary>
        /// Holds the full MotorPower table, filled as a side effect of reading Powers and again
        /// when a database is opened. The lookup methods use it, so Powers must be read first or
        /// table is null.
        /// </summary>
        private static DataTable            table;

        /// <summary>
        /// Get Singleton instance
        /// </summary>
        public static MotorSearch MotorSearcher
        {
            get
            {
                return MotorSearch.motorSearcherItem;
            }
        }

        /// <summary>
        /// Get all powers available
        /// </summary>
        public static List<double> Powers
        {
            get
            {
                if (powers == null)
                {
                    powers = ReadPowersAvaibleInDb();
                }

                return powers;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private MotorSearch()
        {
            // if Database changed, read powers and table again.
            RuntimeDatabaseManager.KernelManager.DatabaseOpened -= RegulationAreaChanged;
            RuntimeDatabaseManager.KernelManager.DatabaseOpened += RegulationAreaChanged;
        }

        /// <summary>
        /// Regulation Area changed
        /// </summary>
        private static void RegulationAreaChanged(object source, EventArgs e)
        {
            powers = ReadPowersAvaibleInDb();
        }

        /// <summary>
        /// Read all power avaibale from Db
        /// </summary>
        /// <returns></returns>
        private static List<double> ReadPowersAvaibleInDb()
        {
            const string QUERY = "SELECT MotorPower, CosPhi, Efficency, IEC_400V FROM MotorPower";

            table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(QUERY, new List<System.Data.IDbDataParameter>());

            List<double> result = new List<double>();
            foreach (DataRow row in table.Rows)
            {
                result.Add((double)row[0]);
            }

            return result;
        }

        /// <summary>
        /// Return cos phi, efficancy, ie for given power
        /// </summary>
        /// <param name="power"></param>
        /// <param name="voltage"></param>
        /// <param name="cosPhi"></param>
        /// <param name="ie"></param>
        /// <param name="efficiency"></param>
        /// <returns></returns>
        public static bool GetCosPhiEfficiencyIrFromPmr(double power, double voltage, out double cosPhi, out double ie, out double efficiency)
        {
            bool found        = false;
            string rowToFound = "MotorPower = " + power.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The filter is built from double.ToString in the invariant culture, so a value like
            // 7.5 is written with a point, which the DataTable filter syntax reads as a decimal
            // point.
            DataRow[] result  = table.Select(rowToFound);
            cosPhi            = double.NaN;
            ie                = double.NaN;
            efficiency        = double.NaN;
            // When no row matches, all outputs stay NaN and false is returned. When several rows
            // match, the first one wins.
            if (result.Length > 0)
            {
                DataRow dr = result[0];
                cosPhi     = (double)dr["CosPhi"];
                ie         = (double)dr["IEC_400V"];
                efficiency = (double)dr["Efficency"];

                if (voltage != 0)
                {
                    // The table stores current at 400 V, so it is scaled inversely with the
                    // voltage: 10 A at 400 V gives 10 * 400 / 230 ≈ 17.4 A at 230 V. A voltage of
                    // 0 keeps the 400 V value and avoids dividing by zero.
                    ie = ie * 400.0 / voltage;
                }

                found = true;
            }

            return found;
        }

        /// <summary>
        /// Return cos phi for given power
        /// </summary>
        /// <param name="power"></param>
        /// <returns></returns>
        public static double GetCosPhiFromPmr(double power)
        {
            string rowToFound = "MotorPower = " + power.ToString(System.Globalization.CultureInfo.InvariantCulture);
            DataRow[] result  = table.Select(rowToFound);
            double cosphi     = double.NaN;
            if (result.Length > 0)
            {
                // Returns NaN when the power is not in the table.
                cosphi = (double)result[0]["CosPhi"];
            }

            return cosphi;
        }
    }
}
