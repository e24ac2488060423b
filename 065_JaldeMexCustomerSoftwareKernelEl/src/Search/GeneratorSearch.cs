using System;
using System.Data;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Search
{
    /// <summary>
    /// Sigleton to search and store all available Generator power in database
    /// </summary>
    public sealed class GeneratorSearch
    {
        /// <summary>
        /// Created eagerly when the type is first touched. The private constructor subscribes to
        /// DatabaseOpened, so the cache reset is wired up before any list is read.
        /// </summary>
        private static readonly GeneratorSearch generatorSearcherItem = new GeneratorSearch();

        private static List<double> powerList;

        /// <summary>
        /// Get Singleton instance
        /// </summary>
        public static GeneratorSearch GeneratorSearcher
        {
            get
            {
                return GeneratorSearch.generatorSearcherItem;
            }
        }

        /// <summary>
        /// Get all powers available
        /// </summary>
        public static List<double> PowerList
        {
            get
            {
                // Built lazily and rebuilt after each DatabaseOpened event, which sets the list
                // back to null. There is no locking, so two threads can both run the query.
                if (powerList == null)
                {
                    GeneratePowerList();
                }

                return powerList;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private GeneratorSearch()
        {
            // if Database changed, reinitialize cache.
            RuntimeDatabaseManager.KernelManager.DatabaseOpened -= RegulationAreaChanged;
            // Removing the handler before adding it keeps one subscription even if this code runs
            // twice. Otherwise one event would call the reset twice.
            RuntimeDatabaseManager.KernelManager.DatabaseOpened += RegulationAreaChanged;
        }

        /// <summary>
        /// Regulation Area changed
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private static void RegulationAreaChanged(object source, EventArgs e)
        {
            powerList = null;
        }

        /// <summary>
        /// Read all power avaibale from Db
        /// </summary>
        private static void GeneratePowerList()
        {
            const string QUERY = "SELECT distinct Sn from Generator Order by Sn";

            System.Data.DataTable datatable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(QUERY, new List<System.Data.IDbDataParameter>());

            powerList = new List<double>();
            foreach (DataRow row in datatable.Rows)
            {
                // The Sn column is unboxed as int, so the database must return an integer type
                // here; a different numeric type throws InvalidCastException. Rows come back
                // ascending and without duplicates because of DISTINCT and ORDER BY.
                powerList.Add((int)row[0]);
            }
        }
    }
}
