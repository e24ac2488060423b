/*
 * Loads every MVCable row and maps each one into an MVCableOfferData. ReadMVCableOfferData gets a
 * DataTable from ReadMVCableOfferDataTable. That method checks the shared DatabaseDataCatchManager
 * cache first, queries the database only on a miss, and stores the table for later calls. The
 * public row converter is also used by a reader in another class that selects the same columns.
 * Its column names therefore tie those queries together.
 */
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    [Guid("C4CBBC1D-F862-470F-B5D1-ACDEF2C7DEDA")]
    public sealed class MVCableRuntimeDatabase
    {
        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private MVCableRuntimeDatabase()
        {
        }

        public static List<IMVCableOfferData> ReadMVCableOfferData()
        {
            var offerDatableToProcessInMemory = ReadMVCableOfferDataTable();

            // Extract data from a fast access Local DataTable
            var offerDataList = new List<IMVCableOfferData>();
            // An empty table yields an empty list.
            foreach (DataRow datarow in offerDatableToProcessInMemory.Rows)
            {
                offerDataList.Add(ConvertMVCableRowOfferToMVCableOfferMainData(datarow));
            }

            return offerDataList;
        }

        static DataTable ReadMVCableOfferDataTable()
        {
            // The method takes no parameters, so an empty value array goes with its empty
            // parameter list.
            var parameterKeyString = BaseCacheManager.BuildParameterKey(MethodBase.GetCurrentMethod().GetParameters(), new object[] { });
            // This lookup and the store in the miss branch use the same two name strings and key.
            // They must stay identical, or the stored table is never found.
            var localDataTableFromCash = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject(
                "MVCableRuntimeDatabase",
                "ReadMVCableOfferData",
                true, parameterKeyString);

            var localDataTable = localDataTableFromCash;

            if (localDataTable == null)
            {
                // No cash create SQL data read and build a Local DataTable
                var queryParams = new List<System.Data.IDbDataParameter>();
                // Column names here must match those read by
                // ConvertMVCableRowOfferToMVCableOfferMainData; Icc becomes IccMax.
                var query = @"SELECT ConductorCore, RatedCurrent, RatedVoltage,  Icc, ConductorCore,  LiveConductorType, Designation, CrossSectionArea,ConductorNumber FROM MVCable";
                // No WHERE clause, so the parameter list stays empty.
                localDataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, queryParams);

                // Later calls find this table in the cache and skip the query.
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("MVCableRuntimeDatabase",
                   "ReadMVCableOfferData",
                   localDataTable, parameterKeyString);
            }

            return localDataTable;
        }

        /// <summary>
        /// Reads each value with the invariant culture. A DBNull in a numeric column makes Convert
        /// throw InvalidCastException, while a DBNull text column becomes an empty string. A column
        /// missing from the row throws.
        /// </summary>
        public static IMVCableOfferData ConvertMVCableRowOfferToMVCableOfferMainData(System.Data.DataRow theRow)
        {
            return new MVCableOfferData()
            {
                ConductorCore = Convert.ToString(theRow["ConductorCore"], CultureInfo.InvariantCulture),
                LiveConductorType = Convert.ToString(theRow["LiveConductorType"], CultureInfo.InvariantCulture),
                CrossSectionArea = Convert.ToDouble(theRow["CrossSectionArea"], CultureInfo.InvariantCulture),
                Designation = Convert.ToString(theRow["Designation"], CultureInfo.InvariantCulture),
                IccMax = Convert.ToDouble(theRow["Icc"], CultureInfo.InvariantCulture),
                RatedCurrent = Convert.ToDouble(theRow["RatedCurrent"], CultureInfo.InvariantCulture),
                RatedVoltage = Convert.ToDouble(theRow["RatedVoltage"], CultureInfo.InvariantCulture),
                ConductorNumber = Convert.ToInt32(theRow["ConductorNumber"], CultureInfo.InvariantCulture)
            };
        }
    }
}
