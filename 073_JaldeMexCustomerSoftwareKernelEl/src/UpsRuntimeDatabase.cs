/*
 * Loads UPS offers joined with their range and output-voltage list, limited to UPS ids present in
 * UpsToCircuitBreaker, and converts each row into a UpsSolution. Ups and UpsSolutionList load
 * lazily into static fields and return the same objects afterwards. GetAllUps instead asks
 * DatabaseDataCatchManager for a table cached under this class and the caller's method name,
 * queries only when none is returned, and builds a new list on every read. Each row's conversion
 * issues one more query to find the min and max output voltage of its voltage list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using static JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.RuntimeDatabaseManager;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    sealed public class UpsRuntimeDatabase
    {
        /// <summary>
        /// Null until Ups is first read; after that it holds the loaded table, and nothing in this
        /// class clears it.
        /// </summary>
        private static DataTable _ups;
        private static List<UpsSolution> _upsSolutions;

        private UpsRuntimeDatabase() { }

        public static DataTable Ups
        {
            get
            {
                if (_ups == null)
                {
                    _ups = GetAllUpsFromBase();
                }
                return UpsRuntimeDatabase._ups;
            }
        }

        public static List<UpsSolution> UpsSolutionList
        {
            get
            {
                if (_upsSolutions == null)
                {
                    // Reading this list also triggers the load of Ups. The same list instance is
                    // then returned to every caller, so all callers share it.
                    _upsSolutions = FillSolutionCollection(Ups);
                }
                return UpsRuntimeDatabase._upsSolutions;
            }
        }

        #region private method for get and fill Ups list at the start of the program load

        /// <summary>
        /// The SQL has no ? markers; the parameter list is taken from a new QueryFilters object.
        /// </summary>
        private static DataTable GetAllUpsFromBase()
        {
            string sqlRequest = @"SELECT ";
            sqlRequest += @"Ups.*, 
                UpsOutputVoltageList.*, 
                UpsRange.*
                FROM ((UpsOutputVoltageList 
                INNER JOIN UpsRange ON UpsOutputVoltageList.UpsOutputVoltageListId = UpsRange.UpsOutputVoltageListId) 
                INNER JOIN Ups ON UpsRange.UpsRangeId = Ups.UpsRangeId) 
                WHERE UpsId IN ( Select UpsId FROM UpsToCircuitBreaker)";

            return KernelManager.ExecuteQueryToDataTable(sqlRequest, new QueryFilters().Parameters);
        }

        /// <summary>
        /// An aggregate without GROUP BY yields one row, so Rows[0] is present even when no voltage
        /// entries match; in that case VoltageMin and VoltageMax are null.
        /// </summary>
        private static DataRow GetVoltageMinMaxUps(int UpsOutputVoltageListId)
        {
            string sqlRequest = @"SELECT ";
            sqlRequest += @"min(OutputVoltage) AS VoltageMin, 
                max(OutputVoltage) AS VoltageMax
                FROM UpsOutputVoltageList   
                WHERE UpsOutputVoltageListId = ?";

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(KernelManager.CreateDBDataParameter("UpsOutputVoltageListId", UpsOutputVoltageListId));

            return KernelManager.ExecuteQueryToDataTable(sqlRequest, parameters).Rows[0];
        }

        private static List<UpsSolution> FillSolutionCollection(System.Data.DataTable tableUps)
        {
            List<UpsSolution> result = new List<UpsSolution>();

            foreach (DataRow row in tableUps.Rows)
            {
                result.Add(convertDatabaseOffer(row));
            }
            return result;
        }

        private static UpsSolution convertDatabaseOffer(System.Data.DataRow rowUps)
        {
            UpsSolution upsSolution = new UpsSolution();
            
            // These casts unbox directly, so each column's stored type must be exactly the cast
            // type. A DBNull in any column except BatteryBackupTime throws InvalidCastException.
            upsSolution.AmbientTemperature = (double)rowUps["AmbientTemperature"];
            upsSolution.BatteryBackupTime = (rowUps["BatteryBackupTime"] is System.DBNull) ? "" : (string)rowUps["BatteryBackupTime"];
            upsSolution.DataBaseId = (int)rowUps["UpsId"];
            upsSolution.Designation = (string)rowUps["Designation"];
            // The flags concatenate, for example both set gives "*50*60", only 60 Hz gives "*60",
            // and neither gives an empty string.
            string UpsFrequencyResult = "";
            if ((bool)rowUps["Is50Hz"])
            {
                UpsFrequencyResult += "*50";
            }
            if ((bool)rowUps["Is60Hz"])
            {
                UpsFrequencyResult += "*60";
            }
            upsSolution.UpsFrequency = UpsFrequencyResult;
            upsSolution.HasInternalTransfo = (bool)rowUps["HasInternalTransformer"];
            upsSolution.Ik1 = (double)rowUps["Ik1"];
            upsSolution.Ik2 = (double)rowUps["Ik2"];
            upsSolution.Ik3 = (double)rowUps["Ik3"];
            upsSolution.Sr = (int)rowUps["Sr"];
            upsSolution.UpsCosPhi = (double)rowUps["CosPhi"];
            upsSolution.isR2Common = (bool)rowUps["IsR2Common"];
            upsSolution.OverloadLimit = (double)rowUps["OverloadLimit"];
            upsSolution.OverloadLimitTime = (int)rowUps["OverloadLimitTime"];
            upsSolution.PLosses = (Double)rowUps["Losses"];
            upsSolution.Range = (String)rowUps["Range"];
            upsSolution.Type = (String)rowUps["Type"];
            upsSolution.MaxParallel = (int)rowUps["MaxParallelNb"];
            upsSolution.OutputVoltage = (int)rowUps["OutputVoltage"];
            upsSolution.IsMutualizedDefault = (bool)rowUps["IsMutualizedByDefault"];
            upsSolution.MarketingOrder = (int)rowUps["MarketingOrder"];
            // The table-qualified name is used because the SELECT * over the join brings in
            // UpsOutputVoltageListId from both UpsOutputVoltageList and UpsRange.
            DataRow rowVoltage = GetVoltageMinMaxUps((int)rowUps["UpsOutputVoltageList.UpsOutputVoltageListId"]);
            // Going through ToString lets Parse accept whatever numeric type the aggregate
            // returns. A null aggregate gives an empty string, and Parse then throws.
            upsSolution.VoltageMin = double.Parse(rowVoltage["VoltageMin"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
            upsSolution.VoltageMax = double.Parse(rowVoltage["VoltageMax"].ToString(), System.Globalization.CultureInfo.InvariantCulture);

            return upsSolution;
        }

        #endregion private method for get and fill Ups list at the start of the program load

        /// <summary>
        /// Unlike UpsSolutionList, each read creates new UpsSolution objects, and each of them
        /// still runs its own voltage query.
        /// </summary>
        public static List<UpsSolution> GetAllUps
        {
            get
            {
                string sqlRequest = @"SELECT ";
                sqlRequest += @"Ups.*, 
                UpsOutputVoltageList.*,
                UpsRange.*
                FROM ((UpsOutputVoltageList 
                INNER JOIN UpsRange ON UpsOutputVoltageList.UpsOutputVoltageListId = UpsRange.UpsOutputVoltageListId) 
                INNER JOIN Ups ON UpsRange.UpsRangeId = Ups.UpsRangeId) 
                WHERE Ups.UpsId IN ( Select UpsId FROM UpsToCircuitBreaker)";

                DataTable tableUps = null;
                // Frame 1 is the method that read this property, so each calling method gets its
                // own cache entry and its own first query.
                string methodName = new StackTrace().GetFrame(1).GetMethod().Name;
                tableUps = DatabaseDataCatchManager.RetrieveCachedObject("UpsRuntimeDatabase", methodName, true);

                if (tableUps == null)
                {
                    // No parameters are needed because the SQL has no markers. The fresh table is
                    // stored so the next read from the same caller skips the query.
                    tableUps = KernelManager.ExecuteQueryToDataTable(sqlRequest, new List<IDbDataParameter>());
                    DatabaseDataCatchManager.AddCachedObject("UpsRuntimeDatabase", methodName, tableUps);
                }
                return FillSolutionCollection(tableUps);
            }
        }
    }
}
