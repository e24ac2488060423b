/*
 * Returns all rows of the FirePrevention4CB and FirePreventionGateWay tables as DataRow lists
 * through one lazily created shared instance. Every call runs a fresh query with no filter.
 */
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public class PowerComboDatabase
    {
        public static PowerComboDatabase Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        /// <summary>
        /// Lazy's default mode is thread-safe, so the constructor runs once even if several threads
        /// read Instance at the same time.
        /// </summary>
        private static readonly Lazy<PowerComboDatabase> lazy = new Lazy<PowerComboDatabase>(() => new PowerComboDatabase());

        public List<System.Data.DataRow> GetFirePreventionDataRows()
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            var query = @"SELECT * FROM  FirePrevention4CB";
            // Select() with no filter returns every row as an array, and ToList turns that array
            // into a list.
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters).Select().ToList();
        }

        public List<System.Data.DataRow> GetFirePreventionGateWayDataRows()
        {
            var parameters = new List<System.Data.IDbDataParameter>();
            var query = @"SELECT * FROM FirePreventionGateWay";
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters).Select().ToList();
        }
    }
}
