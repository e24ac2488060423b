/*
 * Supports a step-by-step cable choice. Each ReadManualChoiceAvaillable method returns the
 * distinct values of one MVCable column, filtered by every value chosen so far, in the order
 * LiveConductorType, ConductorCore, RatedVoltage, CrossSectionArea, ConductorNumber.
 * ReadManualChoice then fetches the full rows matching all five choices and maps them through
 * MVCableRuntimeDatabase's converter. None of these queries goes through the cache, so each call
 * reaches the database. Distinct values come back as strings from
 * ComponentRuntimeDatabase.ConvertDatableToStringList, while the later steps take voltage and
 * cross-section as doubles and the conductor number as an int.
 */
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public sealed class ManualChoiceMVCableRuntimeDatabase
    {
        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private ManualChoiceMVCableRuntimeDatabase()
        {
        }

        #region Mapping database data methods with C# data types
        /// <summary>
        /// Matching is exact and case-sensitive: "Alu" gives Aluminium and "Copper" gives Copper.
        /// Anything else, null included, gives None.
        /// </summary>
        static DistributedConstantConductorCore ConvertDatabaseConductorCoreTypeCodeToEnumeration(string databaseConductorType)
        {

            switch (databaseConductorType)
            {
                case "Alu":
                    return DistributedConstantConductorCore.Aluminium;
                case "Copper":
                    return DistributedConstantConductorCore.Copper;
                default:
                    return DistributedConstantConductorCore.None;
            }
        }

        /// <summary>
        /// Inverse of the mapping above. None or any other value gives an empty string, so an
        /// unknown database code does not survive a round trip.
        /// </summary>
        static string ConvertConductorCoreTypeEnumerationCodeToDatabaseCode(DistributedConstantConductorCore conductorType)
        {
            switch (conductorType)
            {
                case (ElectricalResources.DistributedConstantConductorCore.Aluminium):
                    return "Alu";
                case (ElectricalResources.DistributedConstantConductorCore.Copper):
                    return "Copper";
                default:
                    return string.Empty;
            }
        }
        #endregion
    
        public static List<string> ReadManualChoiceAvaillableLiveConductorType()
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            // First step of the choice: it takes no filter and lists every live conductor type
            // present in the table.
            var query = @"SELECT distinct LiveConductorType FROM MVCable";
            return ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters), "LiveConductorType");
        }

        public static List<string> ReadManualChoiceAvaillableConductorCore(string liveConductorType)
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            var query = @"SELECT DISTINCT ConductorCore FROM MVCable WHERE
                    LiveConductorType=?";
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_liveConductorType", liveConductorType));
            return ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters), "ConductorCore");
        }

        public static List<string> ReadManualChoiceAvaillableVoltage(string liveConductorType, string conductorCore)
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            var query = @"SELECT DISTINCT RatedVoltage FROM MVCable WHERE
                    LiveConductorType=? AND 
                    ConductorCore=?";
            // The ? marks are filled by position, not by the PARAM_ names. With several
            // parameters, the Add calls must follow the order of the ? marks in the WHERE clause.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_liveConductorType", liveConductorType));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_conductorCore", conductorCore));
            return ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters), "RatedVoltage");
        }

        /// <summary>
        /// RatedVoltage=? compares the passed double exactly, so a rounded or reformatted voltage
        /// finds no rows.
        /// </summary>
        public static List<string> ReadManualChoiceAvaillableCrossSectionArea(string liveConductorType, string conductorCore, double voltage)
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            var query = @"SELECT DISTINCT CrossSectionArea FROM MVCable WHERE
                    LiveConductorType=? AND 
                    ConductorCore=? AND 
                    RatedVoltage=?";
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_liveConductorType", liveConductorType));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_conductorCore", conductorCore));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_voltage", voltage));
            return ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters), "CrossSectionArea");
        }

        /// <summary>
        /// Fourth narrowing step, filtering by all earlier choices including the exact
        /// cross-section area.
        /// </summary>
        public static List<string> ReadManualChoiceAvaillableConductorNumber(string liveConductorType, string conductorCore, double voltage, double crossSectionArea)
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            var query = @"SELECT DISTINCT ConductorNumber FROM MVCable WHERE
                    LiveConductorType=? AND 
                    ConductorCore=? AND 
                    RatedVoltage=? AND
                    CrossSectionArea=?";
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_liveConductorType", liveConductorType));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_conductorCore", conductorCore));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_voltage", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_crossSectionArea", crossSectionArea));
            // The values come back as strings, while ReadManualChoice takes conductorNumber as an
            // int, so they must be converted before the final call.
            return ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters), "ConductorNumber");
        }

        /// <summary>
        /// Returns a list because nothing limits the five filters to one row. When no row matches,
        /// the loop never runs and the list is empty.
        /// </summary>
        public static List<IMVCableOfferData> ReadManualChoice(string liveConductorType, string conductorCore, double voltage, double crossSectionArea, int conductorNumber)
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            // Selects the same columns as MVCableRuntimeDatabase's query so the shared converter
            // finds every name it reads.
            var query = @"SELECT ConductorCore, RatedCurrent, RatedVoltage,  Icc, ConductorCore,  LiveConductorType, Designation, CrossSectionArea,ConductorNumber FROM MVCable WHERE
                    LiveConductorType=? AND 
                    ConductorCore=? AND
                    RatedVoltage=? AND
                    CrossSectionArea=? AND
                    ConductorNumber=?";
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_liveConductorType", liveConductorType));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_conductorCore", conductorCore));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_voltage", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_crossSectionArea", crossSectionArea));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_conductorNumber", conductorNumber));

            // Not cached: each call queries the database afresh.
            var result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);
            var resultList = new List<IMVCableOfferData>();
            foreach (System.Data.DataRow datarow in result.Rows)
            {
                resultList.Add(MVCableRuntimeDatabase.ConvertMVCableRowOfferToMVCableOfferMainData(datarow));
            }
            return resultList;
        }
    }
}
