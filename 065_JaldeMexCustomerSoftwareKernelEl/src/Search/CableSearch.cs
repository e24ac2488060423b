using System;
using System.Data;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Search
{
    /// <summary>
    /// Sigleton to search and store all available Insulation in database
    /// </summary>
    public sealed class CableSearch
    {
        /// <summary>
        /// Created eagerly so the constructor subscribes the reset handler before the first read.
        /// </summary>
        private static readonly CableSearch           cableSearcherItem = new CableSearch();
        private static List<string>                   insulationItems;
        /// <summary>
        /// Like the insulation list, this one is reset when DatabaseOpened fires, so it holds
        /// the sections of the database currently open.
        /// </summary>
        private static List<double> offerSectionsAvaibleInDb = null;

        /// <summary>
        /// Get Singleton instance
        /// </summary>
        public static CableSearch CableSearcher
        {
            get
            {
                return CableSearch.cableSearcherItem;
            }
        }

        /// <summary>
        /// Get all Insulations available
        /// </summary>
        public static List<string> Insulations
        {
            get
            {
                if (insulationItems == null)
                {
                    GenerateInsulationList();
                }

                return insulationItems;
            }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        private CableSearch()
        {
            // if regulation area changed, reinitialize cache.
            RuntimeDatabaseManager.KernelManager.DatabaseOpened -= RegulationAreaChanged;
            RuntimeDatabaseManager.KernelManager.DatabaseOpened += RegulationAreaChanged;
        }

        /// <summary>
        /// Regulation Area changed
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private static void RegulationAreaChanged(object source, EventArgs e)
        {
            // Clears both the insulation list and the section list.
            insulationItems = null;
            offerSectionsAvaibleInDb = null;
        }

        /// <summary>
        /// Read all Insulations avaibale from Db
        /// </summary>
        private static void GenerateInsulationList()
        {
            // Without ORDER BY, the list keeps whatever order the database returns.
            const string QUERY = "SELECT distinct InsulationType from Cable";

            System.Data.DataTable datatable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(QUERY, new List<System.Data.IDbDataParameter>());

            insulationItems = new List<string>();
            foreach (DataRow row in datatable.Rows)
            {
                string insulation = (string)row[0];

                // The two short database codes are exposed under the longer names. Any code that
                // maps back to database values has to reverse this mapping.
                if (insulation == "hal70")
                {
                    insulation = "Halogenfree70";
                }
                else if (insulation == "hal90")
                {
                    insulation = "Halogenfree90";
                }

                insulationItems.Add(insulation);
            }
        }

        /// <summary>
        /// Get all Offer Sections available in db
        /// </summary>
        public static List<double> OfferSectionsAvaibleInDb
        {
            get
            {
                if (offerSectionsAvaibleInDb == null)
                {
                    offerSectionsAvaibleInDb = ReadOfferSectionsAvaibleInDb();
                }

                return offerSectionsAvaibleInDb;
            }
        }

        /// <summary>
        /// Read Offer Sections create from Db
        /// </summary>
        /// <returns></returns>
        private static List<double> ReadOfferSectionsAvaibleInDb()
        {
            const string QUERY = "SELECT distinct Size_Phase from Cable";

            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(QUERY, new List<IDbDataParameter>());

            List<double> result = new List<double>();
            foreach(DataRow row in table.Rows)
            {
                // Size_Phase must come back as a double; another numeric type throws
                // InvalidCastException when unboxed.
                double size_phase = (double)row[0];
                result.Add(size_phase);
            }

            return result;
        }
    }
}
