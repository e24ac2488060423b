/*
 * Reads smartification rule tables and returns raw DataRow lists, leaving the meaning of the
 * columns to callers. Instance lazily creates one shared object that holds no state. Each method
 * builds its parameters, runs its query and converts the resulting DataTable with
 * Select().ToList(), with no caching. Four methods read whole tables, and three filter by a
 * breaker range ID, a breaker and trip unit designation pair, or a CB link ID.
 */
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public class SmartificationDatabase
    {
        public static SmartificationDatabase Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        /// <summary>
        /// Lazy's default thread-safe mode runs the constructor once, on the first read of
        /// Instance.
        /// </summary>
        private static readonly Lazy<SmartificationDatabase> lazy = new Lazy<SmartificationDatabase>(() => new SmartificationDatabase());

        /// <summary>
        /// DISTINCT leaves one row per category ID for the range; a range with no rules gives an
        /// empty list.
        /// </summary>
        public List<System.Data.DataRow> GetCBCatagoryList(int rangeId)
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBBreakerRangeID", rangeId));
            var query = @"SELECT DISTINCT SmartificationCategoryID
                                FROM 
                                SmartCircuitBreakerRangeModuleRule
                                WHERE 
                                CBBreakerRangeID =? ";
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters).Select().ToList();
        }

        public List<System.Data.DataRow> GetSmartModuleDataRows()
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            var query = @"SELECT * FROM  SmartModules";
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters).Select().ToList();
        }

        public List<System.Data.DataRow> GetRangeModuleRuleDataRows()
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            var query = @"SELECT * FROM  SmartCircuitBreakerRangeModuleRule";
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters).Select().ToList();
        }

        public List<System.Data.DataRow> GetTripUnitUpgradeRuleDataRows()
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            var query = @"SELECT * FROM  SmartTripUnitUpgradeRule";
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters).Select().ToList();
        }

        /// <summary>
        /// The ? marks are filled by position, so the breaker designation must be added before the
        /// trip unit designation to match the WHERE clause.
        /// </summary>
        public List<System.Data.DataRow> GetCBLinkDataRows(string deviceName, string tripUnitName)
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBBreakerDesignation", deviceName));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBTripUnitDesignation", tripUnitName));
            // DISTINCT collapses repeated link IDs, so a pair listed several times still yields
            // one row per ID.
            var query = @"SELECT DISTINCT CBlinkID
                                FROM 
                                CBLink
                                WHERE 
                                CBBreakerDesignation =? 
                                AND
                                CBTripUnitDesignation =? ";
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters).Select().ToList();
        }

        /// <summary>
        /// Looks up the trip unit designations attached to one CB link ID, one row per distinct
        /// designation.
        /// </summary>
        public List<System.Data.DataRow> GetTripUnitUpgradeDataRows(int upgradeCBLinkID)
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBLinkID", upgradeCBLinkID));
            var query = @"SELECT DISTINCT CBTripUnitDesignation
                                FROM 
                                CBLink
                                WHERE 
                                CBLinkID =? ";
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters).Select().ToList();
        }

        /// <summary>
        /// Returns every SmartGatewayChoice row with no filter.
        /// </summary>
        public List<System.Data.DataRow> GetSmartGatwayChoiceDataRows()
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            var query = @"SELECT * FROM  SmartGatewayChoice";
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters).Select().ToList();
        }
    }
}
