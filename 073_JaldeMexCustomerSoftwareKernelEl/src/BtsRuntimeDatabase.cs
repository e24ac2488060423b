namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

    /// <summary>
    /// BtsRuntimeDatabase class
    /// </summary>
    public static class BtsRuntimeDatabase
    {
        /// <summary>
        /// Gets database manager
        /// </summary>
        private static RuntimeDatabaseManager DB
        {
            get
            {
                return RuntimeDatabaseManager.KernelManager;
            }
        }

        /// <summary>
        /// Read all the BTS
        /// </summary>
        /// <returns>Datarows which contain all the associations in all tables</returns>
        public static IEnumerable<DataRow> ReadAllBts()
        {           
            // Rows come back sorted by DesignationOrder. ToList copies the row array into a list.
            return DB.ExecuteQueryToDataTable("SELECT * FROM Bts ORDER BY DesignationOrder ASC", new List<IDbDataParameter>()).Select().ToList();
        }

        /// <summary>
        /// Read all the Ranges
        /// </summary>
        /// <returns>Datarows which contain all the associations in all tables</returns>
        public static IEnumerable<DataRow> ReadAllRange()
        {
            // Ranges are returned sorted by MarketingOrder.
            return DB.ExecuteQueryToDataTable("SELECT * FROM BtsRange ORDER BY MarketingOrder ASC", new List<IDbDataParameter>()).Select().ToList();
        }

        /// <summary>
        /// Get ShortCircuitWithstand
        /// </summary>
        /// <param name="cbBreakerId">breaker identifier</param>
        /// <param name="voltage">voltage value</param>
        /// <returns>
        ///  <see cref="DataTable"/> The list of ShortCircuitWithstand items.
        /// </returns>
        public static DataTable GetShortCircuitWithstand(int cbBreakerId, int voltage)
        {
            // The query uses positional ? placeholders, so the list order must match them: the
            // breaker first, then the same voltage twice for the two range bounds.
            IDbDataParameter pinParam = DB.CreateDBDataParameter("CBBreakerId", cbBreakerId);            
            IDbDataParameter voltMinParam = DB.CreateDBDataParameter("VoltageMin", voltage);
            IDbDataParameter voltMaxParam = DB.CreateDBDataParameter("VoltageMax", voltage);
            List<IDbDataParameter> parameters = new List<IDbDataParameter>() { pinParam, voltMinParam, voltMaxParam };
            // Both bounds are inclusive. A voltage of 400 matches a row with VoltageMin 400 and
            // VoltageMax 690.
            return DB.ExecuteQueryToDataTable(@"SELECT BtsId, ShortCircuitWithstand  
                    FROM BtsToBreaker 
                    WHERE CBBreakerId=? AND VoltageMin <= ? AND  VoltageMax>= ?", parameters);
        }
    }
}
