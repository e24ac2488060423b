using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    /// <summary>
    /// Static-only entry point for reading the transformer catalogue. Each read method builds a
    /// WHERE clause and its parameter list through the private Add*Filter helpers, then returns the
    /// distinct values of one column. This gives the list of choices still valid after the earlier
    /// selections.
    /// </summary>
    public sealed class TransformerSearch
    {
        #region Constants

        /// <summary>
        /// The table names below match the FROM clauses written inline in the queries. Renaming a
        /// table means changing both.
        /// </summary>
        public const string LVLVTransformerInputVoltageTableName = "TransformerLVLVInputVoltageList";
        public const string LVLVTransformerOutputVoltageTableName = "TransformerLVLVOutputVoltageList";
        public const string HVLVTransformerInputVoltageTableName = "TransformerHVLVInputVoltageList";
        public const string HVLVTransformerOutputVoltageTableName = "TransformerHVLVOutputVoltageList";
        public const string TransformerHVLVTableName = "TransformerHVLV";
        public const string TransformerLVLVTableName = "TransformerLVLV";

        /// <summary>
        /// This join, and the HV/LV one below, is the FROM part that every three-table query
        /// repeats inline. A filter may name a column from any of the three tables, such as
        /// InputVoltage, OutputVoltage or OutputTransformerNoLoadVoltage, only because all three
        /// are joined.
        /// </summary>
        public const string LVLVTransformerFromQuery = "\r\nFROM (\r\nTransformerLVLV inner join TransformerLVLVOutputVoltageList \r\non (TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.LVLVOutputVoltageListId) \r\n) \r\nINNER JOIN TransformerLVLVInputVoltageList \r\non (TransformerLVLVInputVoltageList.LVLVInputVoltageListId = TransformerLVLV.LVLVInputVoltageListId) ";
        public const string HVLVTransformerFromQuery = "\r\nFROM (\r\nTransformerHVLV inner join TransformerHVLVOutputVoltageList \r\non (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) \r\n) \r\nINNER JOIN TransformerHVLVInputVoltageList \r\non (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId) ";

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor is private so the class cannot be instantiated; every member is static.
        /// </summary>
        private TransformerSearch()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns authorized insulations list of TransformerHVLV.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="vrInput">The urt1 (primary unladen voltage of HV/LV transformer).</param>
        /// <param name="vrOutput">The secondary voltage of HV/LV transformer.</param>
        /// <returns>The authorized insulations list of TransformerHVLV.</returns>
        public static List<string> ReadListAuthorizedInsulationOfTransformerMethod1(int frequency, double vrInput, double vrOutput)
        {
            // Each helper appends its condition and its parameter together. The order of the calls
            // therefore sets both the order of the conditions in Filter and the order of
            // Parameters, so the two stay aligned.
            QueryFilters queryFilters = new QueryFilters();

            //AND Frequency = X
            AddFrequencyFilter(ref queryFilters, frequency);

            //AND InputVoltage = X
            AddExactUrt1FilterToJoinedTable(ref queryFilters, (int)vrInput);

            //AND OutputVoltage = X
            AddExactUrt2NoLoadFilterToJoinedTable(ref queryFilters, (int)vrOutput);

            const string query = @"SELECT DISTINCT Insulation 
FROM (
TransformerHVLV inner join TransformerHVLVOutputVoltageList 
on (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) 
) 
INNER JOIN TransformerHVLVInputVoltageList 
on (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId) ";

            string finalQuery = query;

            // An empty filter adds no WHERE, so the query returns every row of the join.
            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                finalQuery += " WHERE " + queryFilters.Filter;
            }
            finalQuery += " ORDER BY INSULATION";

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(finalQuery, queryFilters.Parameters);
            List<string> result = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                // This cast requires a non-null text value. A NULL Insulation in a matching row
                // throws InvalidCastException.
                result.Add((string)dr["INSULATION"]);
            }
            return result;
        }

        /// <summary>
        /// Returns authorized insulations list of LVLV transformers.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="vrOutput">The secondary voltage of LV/LV transformer.</param>
        /// <param name="isAutoTransformer">is auto transformer.</param>
        /// <returns>The authorized insulations list of LVLV transformers.</returns>
        public static List<string> ReadListAuthorizedInsulationOfLVLVTransformer(int frequency, double vrOutput, bool isAutoTransformer)
        {
            QueryFilters queryFilters = new QueryFilters();
            // This throws ArgumentOutOfRangeException for any frequency other than 50 or 60.
            AddLVLVFrequencyFilter(ref queryFilters, frequency);
            // OutputVoltage is compared against a double parameter, so a fractional voltage only
            // matches an identical stored value.
            AddVoltageFilter(ref queryFilters, vrOutput);
            AddAutoTransformerFilter(ref queryFilters, isAutoTransformer);

            string query = string.Empty;
            query = @"SELECT DISTINCT Insulation 
FROM (
TransformerLVLV inner join TransformerLVLVOutputVoltageList 
on (TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.LVLVOutputVoltageListId) 
) 
INNER JOIN TransformerLVLVInputVoltageList 
on (TransformerLVLVInputVoltageList.LVLVInputVoltageListId = TransformerLVLV.LVLVInputVoltageListId) ";

            string finalQuery = query;

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                finalQuery += " WHERE " + queryFilters.Filter;
            }
            finalQuery += " ORDER BY INSULATION";

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(finalQuery, queryFilters.Parameters);
            List<string> result = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                result.Add((string)dr["INSULATION"]);
            }
            return result;
        }

        /// <summary>
        /// Returns authorized no-load output voltages list of TransformerHVLV.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">The urt1 (primary unladen voltage of HV/LV transformer).</param>        
        /// <returns>The authorized VrOutputNoLoad list of TransformerHVLV.</returns>
        public static List<int> ReadListAuthorizedVrOutputNoLoadOfTransformerMethod1(int frequency, string insulation, int vrInput)
        {
            // A zero input voltage means no voltage has been chosen yet. It returns an empty list
            // without querying, so the next step offers no choices.
            if (vrInput == 0) return new List<int>();

            QueryFilters queryFilters = new QueryFilters();

            //AND insulation = 'insulation'
            AddInsulationFilter(ref queryFilters, insulation);

            //AND Frequency = X
            AddFrequencyFilter(ref queryFilters, frequency);

            //AND InputVoltage = X
            AddExactUrt1FilterToJoinedTable(ref queryFilters, vrInput);


            const string query = @"SELECT DISTINCT OutputTransformerNoLoadVoltage
FROM (
TransformerHVLV inner join TransformerHVLVOutputVoltageList 
on (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) 
) 
INNER JOIN TransformerHVLVInputVoltageList 
on (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId) ";

            string finalQuery = query;

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                finalQuery += " WHERE " + queryFilters.Filter;
            }
            finalQuery += " ORDER BY OutputTransformerNoLoadVoltage";

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(finalQuery, queryFilters.Parameters);
            List<int> result = new List<int>();
            foreach (DataRow dr in dt.Rows)
            {
                // This cast requires the column to hold a non-null Int32. Any other stored type
                // throws InvalidCastException.
                result.Add((int)dr["OutputTransformerNoLoadVoltage"]);
            }
            return result;
        }

        /// <summary>
        /// Returns authorized no-load output voltages list of LVLV transformers.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">The urt1 (primary unladen voltage of LV/LV transformer).</param>        
        /// <returns>The authorized VrOutputNoLoad list of LVLV transformers.</returns>
        public static List<int> ReadListAuthorizedVrOutputNoLoadOfLVLVTransformerMethod1(int frequency, string insulation, int vrInput)
        {
            // As with HV/LV, zero means no input voltage yet, and the result is empty with no
            // query.
            if (vrInput == 0) return new List<int>();

            QueryFilters queryFilters = new QueryFilters();

            //AND insulation = 'insulation'
            AddInsulationFilter(ref queryFilters, insulation);

            //AND Frequency = X
            AddLVLVFrequencyFilter(ref queryFilters, frequency);

            //AND InputVoltage = X
            AddExactUrt1FilterToJoinedTable(ref queryFilters, vrInput);


            const string query = @"SELECT DISTINCT OutputTransformerNoLoadVoltage 
FROM (
TransformerLVLV inner join TransformerLVLVOutputVoltageList 
on (TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.LVLVOutputVoltageListId) 
) 
INNER JOIN TransformerLVLVInputVoltageList 
on (TransformerLVLVInputVoltageList.LVLVInputVoltageListId = TransformerLVLV.LVLVInputVoltageListId) ";

            string finalQuery = query;

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                finalQuery += " WHERE " + queryFilters.Filter;
            }
            finalQuery += " ORDER BY OutputTransformerNoLoadVoltage";

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(finalQuery, queryFilters.Parameters);
            List<int> result = new List<int>();
            foreach (DataRow dr in dt.Rows)
            {
                result.Add((int)dr["OutputTransformerNoLoadVoltage"]);
            }
            return result;
        }

        /// <summary>
        /// Returns authorized losses type list of TransformerHVLV.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">The urt1 (primary unladen voltage of HV/LV transformer).</param>        
        /// <param name="VrOutputNoLoad">The urt2 (secondary unladen voltage of HV/LV transformer).</param>
        /// <returns>The authorized losses type list of TransformerHVLV.</returns>
        public static List<string> ReadListAuthorizedLossesTypeOfTransformerMethod1(int frequency, string insulation, int vrInput, int VrOutputNoLoad)
        {
            // The guard tests only vrInput. A zero VrOutputNoLoad still queries, and then matches
            // only rows whose no-load voltage is 0.
            if (vrInput == 0) return new List<string>();

            QueryFilters queryFilters = new QueryFilters();

            //AND frequency = X
            AddFrequencyFilter(ref queryFilters, frequency);

            //AND insulation = 'insulation'
            AddInsulationFilter(ref queryFilters, insulation);

            //AND InputVoltage = X
            AddExactUrt1FilterToJoinedTable(ref queryFilters, vrInput);

            //AND OutputTransformerNoLoadVoltage = X
            AddExactUrt2FilterToJoinedTable(ref queryFilters, VrOutputNoLoad);

            const string query = @"SELECT DISTINCT LOSSESTYPE 
FROM (
TransformerHVLV inner join TransformerHVLVOutputVoltageList 
on (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) 
) 
INNER JOIN TransformerHVLVInputVoltageList 
on (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId) ";
            string finalQuery = query;

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                finalQuery += " WHERE " + queryFilters.Filter;
            }
            finalQuery += " ORDER BY LOSSESTYPE";


            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(finalQuery, queryFilters.Parameters);
            List<string> result = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                result.Add((string)dr["LOSSESTYPE"]);
            }
            return result;
        }

        /// <summary>
        /// Returns authorized losses type list of LVLV transformers.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="isThreePhasesTransformer">is three phases transformer.</param>
        /// <param name="isAutoTransformer">is auto transformer.</param>
        /// <param name="vrOutput">vrOutput.</param>
        /// <param name="insulation">insulation.</param>
        /// <returns>The authorized losses type list of LVLV transformers.</returns>
        public static List<string> ReadListAuthorizedLossesTypeOfLVLVTransformer(int frequency, int vrOutput, bool isAutoTransformer,
            string insulation, bool isThreePhasesTransformer)
        {
            QueryFilters queryFilters = new QueryFilters();

            //AND frequency = X
            AddFrequencyFilterForLVLVTransformer(ref queryFilters, frequency);

            //AND OutputVoltage=X
            AddVoltageFilter(ref queryFilters, vrOutput);

            AddAutoTransformerFilter(ref queryFilters, isAutoTransformer);
            // A null insulation is passed straight to the parameter factory. How that compares is
            // left to the database layer.
            AddInsulationFilter(ref queryFilters, insulation);
            AddThreePhasesFilter(ref queryFilters, isThreePhasesTransformer);

            const string query = @"SELECT DISTINCT LOSSESTYPE 
FROM (
TransformerLVLV inner join TransformerLVLVOutputVoltageList 
on (TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.LVLVOutputVoltageListId) 
) 
INNER JOIN TransformerLVLVInputVoltageList 
on (TransformerLVLVInputVoltageList.LVLVInputVoltageListId = TransformerLVLV.LVLVInputVoltageListId) ";

            string finalQuery = query;

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                finalQuery += " WHERE " + queryFilters.Filter;
            }
            finalQuery += " ORDER BY LOSSESTYPE";

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(finalQuery, queryFilters.Parameters);
            List<string> result = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                result.Add((string)dr["LOSSESTYPE"]);
            }
            return result;
        }

        /// <summary>
        /// Returns authorized primary connection list of TransformerHVLV.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">The urt1 (primary unladen voltage of HV/LV transformer).</param>        
        /// <param name="VrOutputNoLoad">The urt2 (secondary unladen voltage of HV/LV transformer).</param>
        /// <param name="lossesType">The type of losses.</param>
        /// <returns>The authorized primary connection list of TransformerHVLV.</returns>
        public static List<string> ReadListAuthorizedPrimaryConnectionOfTransformerMethod1(int frequency, string insulation, double vrInput,
            double VrOutputNoLoad, string lossesType)
        {
            // Zero means no input voltage chosen yet, giving an empty list and no query. The
            // double is compared exactly, so 0.0 and -0.0 both return early.
            if (vrInput == 0.0) return new List<string>();

            QueryFilters queryFilters = new QueryFilters();

            //AND insulation = 'insulation'
            AddInsulationFilter(ref queryFilters, insulation);

            //AND InputVoltage = X
            AddExactUrt1FilterToJoinedTable(ref queryFilters, (int)vrInput);

            //AND OutputTransformerNoLoadVoltage = X
            AddExactUrt2FilterToJoinedTable(ref queryFilters, (int)VrOutputNoLoad);

            //AND LOSSESTYPE = XXXX
            AddLossesTypeFilter(ref queryFilters, lossesType);

            //AND Frequency = X
            AddFrequencyFilter(ref queryFilters, frequency);

            const string query = @"SELECT DISTINCT [PRIMARYCONNECTION] 
FROM (
TransformerHVLV inner join TransformerHVLVOutputVoltageList 
on (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) 
) 
INNER JOIN TransformerHVLVInputVoltageList 
on (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId) ";
            string finalQuery = query;

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                finalQuery += " WHERE " + queryFilters.Filter;
            }
            finalQuery += " ORDER BY [PRIMARYCONNECTION]";

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(finalQuery, queryFilters.Parameters);
            List<string> result = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                result.Add((string)dr["PRIMARYCONNECTION"]);
            }
            return result;
        }

        /// <summary>
        /// Returns authorized primary connection list of LVLV transformers.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="isThreePhasesTransformer">is three phases transformer.</param>
        /// <param name="isAutoTransformer">is auto transformer.</param>
        /// <param name="vrOutput">vrOutput.</param>
        /// <param name="insulation">insulation.</param>
        /// <param name="lossesType">The type of losses.</param>
        /// <returns>The authorized primary connection list of LVLV transformers.</returns>
        public static List<string> ReadListAuthorizedPrimaryConnectionOfLVLVTransformer(int frequency, double vrOutput, bool isAutoTransformer,
            string insulation, bool isThreePhasesTransformer, string lossesType)
        {
            QueryFilters queryFilters = new QueryFilters();

            //AND frequency = X
            AddFrequencyFilterForLVLVTransformer(ref queryFilters, frequency);

            //AND OutputVoltage=X
            AddVoltageFilter(ref queryFilters, vrOutput);

            AddAutoTransformerFilter(ref queryFilters, isAutoTransformer);
            AddInsulationFilter(ref queryFilters, insulation);
            AddThreePhasesFilter(ref queryFilters, isThreePhasesTransformer);
            AddLossesTypeFilter(ref queryFilters, lossesType);

            const string query = @"SELECT DISTINCT [PRIMARYCONNECTION] 
FROM (
TransformerLVLV inner join TransformerLVLVOutputVoltageList 
on (TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.LVLVOutputVoltageListId) 
) 
INNER JOIN TransformerLVLVInputVoltageList 
on (TransformerLVLVInputVoltageList.LVLVInputVoltageListId = TransformerLVLV.LVLVInputVoltageListId) ";
            string finalQuery = query;

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                finalQuery += " WHERE " + queryFilters.Filter;
            }
            finalQuery += " ORDER BY [PRIMARYCONNECTION]";

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(finalQuery, queryFilters.Parameters);
            List<string> result = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                // NULL primary connections are skipped here. They occur for LV/LV rows such as
                // those without a connection pair, so the list may be shorter than the number of
                // distinct rows.
                if (dr["PRIMARYCONNECTION"] != DBNull.Value)
                {
                    result.Add((string)dr["PRIMARYCONNECTION"]);
                }                
            }
            return result;
        }

        /// <summary>
        /// Returns authorized secondary connection list of TransformerHVLV.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">The urt1 (primary unladen voltage of HV/LV transformer).</param>        
        /// <param name="VrOutputNoLoad">The urt2 (secondary unladen voltage of HV/LV transformer).</param>
        /// <param name="lossesType">The type of losses.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <returns>The authorized secondary connection list of TransformerHVLV.</returns>
        public static List<string> ReadListAuthorizedSecondaryConnectionOfTransformerMethod1(int frequency, string insulation, double vrInput,
            double VrOutputNoLoad, string lossesType, string primaryConnection)
        {
            // An empty list is returned with no query when no input voltage has been chosen.
            if (vrInput == 0.0) return new List<string>();

            QueryFilters queryFilters = new QueryFilters();

            //AND insulation = 'insulation'
            AddInsulationFilter(ref queryFilters, insulation);

            //AND InputVoltage = X
            AddExactUrt1FilterToJoinedTable(ref queryFilters, (int)vrInput);

            //AND OutputTransformerNoLoadVoltage = X
            AddExactUrt2FilterToJoinedTable(ref queryFilters, (int)VrOutputNoLoad);

            //AND LOSSESTYPE = XXXX
            AddLossesTypeFilter(ref queryFilters, lossesType);

            //AND Frequency = X
            AddFrequencyFilter(ref queryFilters, frequency);
            // This filter narrows the secondary choices to those paired with the chosen primary
            // connection.
            AddPrimaryConnectionFilter(ref queryFilters, primaryConnection);

            const string query = @"SELECT DISTINCT [SECONDARYCONNECTION] 
FROM (
TransformerHVLV inner join TransformerHVLVOutputVoltageList 
on (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) 
) 
INNER JOIN TransformerHVLVInputVoltageList 
on (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId) ";
            string finalQuery = query;

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                finalQuery += " WHERE " + queryFilters.Filter;
            }
            finalQuery += " ORDER BY [SECONDARYCONNECTION]";

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(finalQuery, queryFilters.Parameters);
            List<string> result = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                result.Add((string)dr["SECONDARYCONNECTION"]);
            }
            return result;
        }

        /// <summary>
        /// Lists output voltages for the LV/LV or HV/LV catalogue. The losses type narrows only the
        /// HV/LV branch; for LV/LV, losses is ignored.
        /// </summary>
        public static List<double> ReadListAuthorizedVrOfTransformer(bool isLowVoltage, int frequency, string losses)
        {
            QueryFilters queryFilters = new QueryFilters();
            
            var query = String.Empty;
            if (isLowVoltage)
            {
                query = @"SELECT DISTINCT [OutputVoltage] 
FROM (
TransformerLVLV inner join TransformerLVLVOutputVoltageList 
on (TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.LVLVOutputVoltageListId) 
) 
INNER JOIN TransformerLVLVInputVoltageList 
on (TransformerLVLVInputVoltageList.LVLVInputVoltageListId = TransformerLVLV.LVLVInputVoltageListId) ";
                // A frequency other than 50 or 60 leaves the condition text empty after any
                // earlier " AND ".
                AddFrequencyFilterForLVLVTransformer(ref queryFilters, frequency);
            }
            else
            {
                query = @"SELECT DISTINCT [OutputVoltage] 
FROM (
TransformerHVLV inner join TransformerHVLVOutputVoltageList 
on (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) 
) 
INNER JOIN TransformerHVLVInputVoltageList 
on (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId) ";
                AddFrequencyFilter(ref queryFilters, frequency);
                // This throws NullReferenceException when losses is null and isLowVoltage is
                // false.
                AddLossesTypeFilter(ref queryFilters, losses);
            }

            // There is no ORDER BY, so the list comes back in whatever order the database yields
            // the distinct values.
            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                query += " WHERE " + queryFilters.Filter;
            }

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, queryFilters.Parameters);
            List<double> result = new List<double>();
            foreach (DataRow dr in dt.Rows)
            {
                // The column is read as Int32 and widened to double, so 400 becomes 400.0.
                result.Add((int)dr["OutputVoltage"]);
            }
            return result;
        }

        /// <summary>
        /// This is the same as the overload above without the losses-type filter, so both branches
        /// filter on frequency only.
        /// </summary>
        public static List<double> ReadListAuthorizedVrOfTransformer(bool isLowVoltage, int frequency)
        {
            QueryFilters queryFilters = new QueryFilters();

            var query = String.Empty;
            if (isLowVoltage)
            {
                query = @"SELECT DISTINCT [OutputVoltage] 
FROM (
TransformerLVLV inner join TransformerLVLVOutputVoltageList 
on (TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.LVLVOutputVoltageListId) 
) 
INNER JOIN TransformerLVLVInputVoltageList 
on (TransformerLVLVInputVoltageList.LVLVInputVoltageListId = TransformerLVLV.LVLVInputVoltageListId) ";
                AddFrequencyFilterForLVLVTransformer(ref queryFilters, frequency);
            }
            else
            {
                query = @"SELECT DISTINCT [OutputVoltage] 
FROM (
TransformerHVLV inner join TransformerHVLVOutputVoltageList 
on (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) 
) 
INNER JOIN TransformerHVLVInputVoltageList 
on (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId) ";
                AddFrequencyFilter(ref queryFilters, frequency);
            }

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                query += " WHERE " + queryFilters.Filter;
            }

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, queryFilters.Parameters);
            List<double> result = new List<double>();
            foreach (DataRow dr in dt.Rows)
            {
                result.Add((int)dr["OutputVoltage"]);
            }
            return result;
        }

        /// <summary>
        /// Lists the HV/LV input voltages available at this frequency, as read from the input
        /// voltage list joined to the transformers. There is no ORDER BY.
        /// </summary>
        public static List<double> ReadListAuthorizedVrOfHVNetworkFeeder(int frequency)
        {
            QueryFilters queryFilters = new QueryFilters();

            // The aliases IVL and T are used here. The helper filters use bare column names, which
            // stay unambiguous only while each name exists in one of the two tables.
            string query = @"SELECT DISTINCT InputVoltage FROM TransformerHVLVInputVoltageList IVL
                            INNER JOIN TransformerHVLV T ON (IVL.HVLVInputVoltageListId = T.HVLVInputVoltageListId)";
            AddFrequencyFilter(ref queryFilters, frequency);

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                query += " WHERE " + queryFilters.Filter;
            }

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, queryFilters.Parameters);
            List<double> result = new List<double>();
            foreach (DataRow dr in dt.Rows)
            {
                // InputVoltage must be a non-null Int32, which is then widened to double.
                result.Add((int)dr["InputVoltage"]);
            }
            return result;
        }

        /// <summary>
        /// Maps an output voltage to its no-load voltage by direct lookup in the output voltage
        /// list, with no join. It returns null when no row has that OutputVoltage.
        /// </summary>
        public static double? ReadNoLoadVoltageAssociatedToVrOfTransformer(double voltage, bool isLowVoltage)
        {          
            QueryFilters queryFilters = new QueryFilters();
            AddVoltageFilter(ref queryFilters, voltage);
            var query = String.Empty;
            if (isLowVoltage)
            {
                query = @"SELECT OutputTransformerNoLoadVoltage FROM TransformerLVLVOutputVoltageList";
            }
            else
            {
                query = @"SELECT OutputTransformerNoLoadVoltage FROM TransformerHVLVOutputVoltageList";
            }
            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                query += " WHERE " + queryFilters.Filter;
            }

            var output = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, queryFilters.Parameters);
            if (output.Rows.Count > 0)
            {
                // Only the first row is used. If several rows share the voltage, the one returned
                // depends on database order. The invariant culture keeps text-to-number conversion
                // independent of the machine locale.
                return Convert.ToDouble(output.Rows[0][0], CultureInfo.InvariantCulture);
            }
            else
            {
                return null;
            }

        }
             
        /// <summary>
        /// Read the authorized rating for HVLV transformer.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">The urt1 (primary unladen voltage of HV/LV transformer).</param>        
        /// <param name="urt2">The urt2 (secondary unladen voltage of HV/LV transformer).</param>
        /// <param name="losses">The losses.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        /// <param name="ignoreOptionalParameters">Set to true if optional parameters optional (which means
        /// that many lines of output will be returned) otherwise set it to false (which means that only
        /// one line of output will be returned).
        /// </param>
        /// <returns>The authorized rating list.</returns>
        public static List<double> ReadListAuthorizedRatingOfTransformerMethod1(int frequency, string insulation, int vrInput, int urt2,
            string losses, string primaryConnection, string secondaryConnection, bool ignoreOptionalParameters)
        {
            // Zero means no input voltage chosen yet, so an empty list is returned without
            // querying.
            if (vrInput == 0) return new List<double>();

            QueryFilters queryFilters = new QueryFilters();

            //AND Inputvoltage >= X
            AddExactOrSuperiorUrt1FilterToJoinedTable(ref queryFilters, vrInput);

            //AND OutputTransformerNoLoadVoltage >= Y
            AddExactOrSuperiorUrt2FilterToJoinedTable(ref queryFilters, urt2);

            // When ignoreOptionalParameters is true, only the two voltage bounds and the frequency
            // remain. The result then spans every insulation, losses type and connection.
            if (!ignoreOptionalParameters)
            {
                //AND insulation = 'insulation'
                AddInsulationFilter(ref queryFilters, insulation);

                //AND Losses = 'losses'
                AddLossesTypeFilter(ref queryFilters, losses);

            }

            // Frequency always applies, whatever ignoreOptionalParameters is, and its place
            // between the optional blocks keeps parameter order aligned with the conditions.
            AddFrequencyFilter(ref queryFilters, frequency);

            if (!ignoreOptionalParameters)
            {
                //AND PrimaryConnection = 'primaryConnection'
                AddPrimaryConnectionFilter(ref queryFilters, primaryConnection);

                //AND SecondaryConnection = 'secondaryConnection'
                AddSecondaryConnectionFilter(ref queryFilters, secondaryConnection);
            }
            
            const string query = @"SELECT distinct TransformerHVLV.Sr 
FROM (
TransformerHVLV inner join TransformerHVLVOutputVoltageList 
on (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) 
) 
INNER JOIN TransformerHVLVInputVoltageList 
on (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId) ";

            string finalQuery = query;

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                finalQuery += " WHERE " + queryFilters.Filter;
            }
            // Sorting by Sr gives the ratings in ascending order.
            finalQuery += " ORDER BY Sr";

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(finalQuery, queryFilters.Parameters);
            List<double> result = new List<double>();
            foreach (DataRow dr in dt.Rows)
            {
                result.Add(Convert.ToDouble(dr["Sr"], CultureInfo.InvariantCulture));
            }
            return result;
        }

        /// <summary>
        /// Gets the list of HV/LV transformer ranges.
        /// </summary>
        public static List<string> RangeList
        {
            // Each read runs a query with no parameters and no cache. Reading the property twice
            // queries twice.
            get
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();

                const string query =
                    @"SELECT DISTINCT Range FROM TransformerHVLV ORDER BY Range";

                DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);
                List<string> result = new List<string>();
                foreach (DataRow dr in dt.Rows)
                {
                    // A NULL Range would throw InvalidCastException here.
                    result.Add((string)dr["Range"]);
                }
                return result;
            }
        }

        /// <summary>
        /// Generates biggest transformer query filters.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">The input voltage.</param>
        /// <param name="vr">The VR.</param>
        /// <param name="losses">The losses.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        /// <returns>The query filters result.</returns>
        public static QueryFilters GenerateBiggestTransformerQueryFilters(int frequency, string insulation, int vrInput, double vr, string losses, string primaryConnection, string secondaryConnection)
        {
            QueryFilters queryFilters = new QueryFilters();

            //AND InputVoltage = X
            AddExactUrt1FilterToJoinedTable(ref queryFilters, vrInput);

            // AND OutputTransformerNoLoadVoltage >= X
            AddExactOrSuperiorUrt2FilterToJoinedTable(ref queryFilters, vr);

            AddInsulationFilter(ref queryFilters, insulation);
            AddLossesTypeFilter(ref queryFilters, losses);
            AddFrequencyFilter(ref queryFilters, frequency);
            AddPrimaryConnectionFilter(ref queryFilters, primaryConnection);
            AddSecondaryConnectionFilter(ref queryFilters, secondaryConnection);

            return queryFilters;
        }

        /// <summary>
        /// Generates biggest LV transformer query filters.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">The input voltage.</param>
        /// <param name="vr">The VR.</param>
        /// <param name="losses">The losses.</param>
        /// <param name="isThreePhases">if set to <c>true</c> [is three phases].</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        /// <param name="isAutoTransformer">if set to <c>true</c> [is auto transformer].</param>
        /// <returns>The query filters result.</returns>
        public static QueryFilters GenerateBiggestLVTransformerQueryFilters(int frequency, string insulation, int vrInput, double vr,
            string losses, bool isThreePhases, string primaryConnection, string secondaryConnection, bool isAutoTransformer)
        {
            QueryFilters queryFilters = new QueryFilters();

            //AND InputVoltage = X
            AddExactUrt1FilterToJoinedTable(ref queryFilters, vrInput);

            //AND OutputTransformerNoLoadVoltage >= X
            AddExactOrSuperiorUrt2FilterToJoinedTable(ref queryFilters, vr);

            AddInsulationFilter(ref queryFilters, insulation);
            AddLossesTypeFilter(ref queryFilters, losses);
            AddLVLVFrequencyFilter(ref queryFilters, frequency);
            AddThreePhasesFilter(ref queryFilters, isThreePhases);
            AddAutoTransformerFilter(ref queryFilters, isAutoTransformer);

            // Connection filters apply only to three-phase transformers that are not
            // auto-transformers. For the others, primaryConnection and secondaryConnection are
            // ignored.
            if (isThreePhases && !isAutoTransformer)
            {
                AddPrimaryConnectionFilter(ref queryFilters, primaryConnection);
                AddSecondaryConnectionFilter(ref queryFilters, secondaryConnection);
            }
            return queryFilters;
        }

        /// <summary>
        /// Generates the LVLV query filters.
        /// </summary>
        /// <param name="rating">The rating.</param>
        /// <param name="powerDemand">The power demand.</param>
        /// <param name="isSrLocked">if set to <c>true</c> [is sr locked].</param>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">The input voltage.</param>
        /// <param name="vr">The VR.</param>
        /// <param name="losses">The losses.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        /// <param name="isAutoTransformer">if set to <c>true</c> [is auto transformer].</param>
        /// <param name="isThreePhases">if set to <c>true</c> [is three phases].</param>
        /// <returns>The query filters result.</returns>
        public static QueryFilters GenerateLVLVTransformerQueryFilters(double rating, double? powerDemand, bool isSrLocked, int frequency,
            string insulation, int vrInput, double vr, string losses, string primaryConnection, string secondaryConnection,
            bool isAutoTransformer, bool isThreePhases)
        {
            QueryFilters queryFilters = new QueryFilters();

            if (isSrLocked)
            {
                AddExactRatingFilter(ref queryFilters, rating);
            }
            else
            {
                // powerDemand must have a value when isSrLocked is false; a null here throws
                // InvalidOperationException.
                AddExactOrSuperiorPowerDemandFilter(ref queryFilters, powerDemand.Value);
            }

            AddAutoTransformerFilter(ref queryFilters, isAutoTransformer);
            AddLVLVFrequencyFilter(ref queryFilters, frequency);
            AddInsulationFilter(ref queryFilters, insulation);
            // This adds the same [3Phases] condition as AddThreePhasesFilter, under a different
            // parameter name.
            AddPolarityFilter(ref queryFilters, isThreePhases);
            AddLossesTypeFilter(ref queryFilters, losses);

            // The non-short-circuit & gives the same result as && here, because both operands are
            // plain bools. Connections are matched only for three-phase units that are not
            // auto-transformers.
            if (!isAutoTransformer & isThreePhases)
            {
                AddPrimaryConnectionFilter(ref queryFilters, primaryConnection);
                AddSecondaryConnectionFilter(ref queryFilters, secondaryConnection);
            }

            //AND InputVoltage = X
            AddExactUrt1FilterToJoinedTable(ref queryFilters, vrInput);

            // AND OutputTransformerNoLoadVoltage >= X
            AddExactOrSuperiorUrt2FilterToJoinedTable(ref queryFilters, vr);

            return queryFilters;
        }

        /// <summary>
        /// Generates the transformer query filters.
        /// </summary>
        /// <param name="rating">The rating.</param>
        /// <param name="powerDemand">The power demand.</param>
        /// <param name="isSrLocked">if set to <c>true</c> [is sr locked].</param>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">The input voltage.</param>
        /// <param name="vr">The VR.</param>
        /// <param name="losses">The losses.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        /// <param name="isLowVoltage">is low voltage</param>
        /// <returns>The query filters result.</returns>
        public static QueryFilters GenerateTransformerQueryFilters(double rating, double? powerDemand, bool isSrLocked, int frequency,
            string insulation, int vrInput, double vr, string losses, string primaryConnection, string secondaryConnection, bool isLowVoltage)
        {
            QueryFilters queryFilters = new QueryFilters();

            if (isSrLocked)
            {
                AddExactRatingFilter(ref queryFilters, rating);
            }
            else
            {
                // powerDemand.Value throws InvalidOperationException when powerDemand is null and
                // the rating is not locked.
                AddExactOrSuperiorPowerDemandFilter(ref queryFilters, powerDemand.Value);
            }

            //AND InputVoltage = X
            AddExactUrt1FilterToJoinedTable(ref queryFilters, vrInput);

            // AND OutputTransformerNoLoadVoltage >= X
            AddExactOrSuperiorUrt2FilterToJoinedTable(ref queryFilters, vr);

            AddInsulationFilter(ref queryFilters, insulation);
            AddLossesTypeFilter(ref queryFilters, losses);
            if (isLowVoltage)
            {
                // This LV/LV branch throws for frequencies other than 50 or 60. The HV/LV branch
                // compares the Frequency column directly.
                AddLVLVFrequencyFilter(ref queryFilters, frequency);
            }
            else
            {
                AddFrequencyFilter(ref queryFilters, frequency);
            }
            AddPrimaryConnectionFilter(ref queryFilters, primaryConnection);
            AddSecondaryConnectionFilter(ref queryFilters, secondaryConnection);

            return queryFilters;
        }

        /// <summary>
        /// Adds exact rating filter.
        /// </summary>
        /// <param name="result">The query filters.</param>
        /// <param name="rating">The rating.</param>
        private static void AddExactRatingFilter(ref QueryFilters result, double rating)
        {
            IDbDataParameter parameterRating = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("ratingParameter", rating);
            result.Parameters.Add(parameterRating);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            // Sr is compared exactly against a double, so 630 matches only a stored 630.
            result.Filter += "Sr = " + parameterRating.ParameterName;
        }

        private static void AddExactOrSuperiorPowerDemandFilter(ref QueryFilters result, double powerDemand)
        {
            IDbDataParameter parameterPowerDemand = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("powerDemandParameter", powerDemand);
            result.Parameters.Add(parameterPowerDemand);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            // Sr >= demand admits any larger unit. For example, a demand of 500 admits 630 and
            // 800.
            result.Filter += "Sr >= " + parameterPowerDemand.ParameterName;
        }

        private static void AddExactUrt1FilterToJoinedTable(ref QueryFilters result, int vrInput)
        {
            // The "inputVoltage" name is shared with the >= variant below, so only one of the two
            // is used per filter set.
            IDbDataParameter parameterRating = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("inputVoltage", vrInput);
            result.Parameters.Add(parameterRating);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            // The leading space in this condition is harmless, because the " AND " prefix already
            // separates conditions.
            result.Filter += " InputVoltage = " + parameterRating.ParameterName;
        }

        private static void AddExactOrSuperiorUrt1FilterToJoinedTable(ref QueryFilters result, int vrInput)
        {
            IDbDataParameter parameterRating = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("inputVoltage", vrInput);
            result.Parameters.Add(parameterRating);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += " InputVoltage >= " + parameterRating.ParameterName;
        }

        private static void AddExactUrt2FilterToJoinedTable(ref QueryFilters result, int vr)
        {
            // The "vr" name is shared by the three Urt2 helpers, so each filter set uses only one
            // of them.
            IDbDataParameter parameterVr = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("vr", vr);
            result.Parameters.Add(parameterVr);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "OutputTransformerNoLoadVoltage = " + parameterVr.ParameterName;
        }


        /// <summary>
        /// Despite "NoLoad" in the name, this matches OutputVoltage, the rated secondary voltage.
        /// </summary>
        private static void AddExactUrt2NoLoadFilterToJoinedTable(ref QueryFilters result, int vr)
        {
            IDbDataParameter parameterVr = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("vr", vr);
            result.Parameters.Add(parameterVr);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "OutputVoltage = " + parameterVr.ParameterName;
        }
              
        private static void AddExactOrSuperiorUrt2FilterToJoinedTable(ref QueryFilters result, double vr)
        {
            // This takes a double, unlike the exact variants, so a fractional bound such as 400.5
            // is kept.
            IDbDataParameter parameterVr = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("vr", vr);
            result.Parameters.Add(parameterVr);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "OutputTransformerNoLoadVoltage >= " + parameterVr.ParameterName;
        }

        private static void AddInsulationFilter(ref QueryFilters result, string insulation)
        {
            IDbDataParameter parameterInsulation = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("insulationParameter", insulation);
            result.Parameters.Add(parameterInsulation);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "Insulation = " + parameterInsulation.ParameterName;
        }

        private static void AddLossesTypeFilter(ref QueryFilters result, string losses)
        {
            // ToString on a string returns the same content; the culture argument changes nothing.
            // A null losses value throws NullReferenceException here.
            IDbDataParameter parameterLosses = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("lossesTypeParameter", losses.ToString(CultureInfo.InvariantCulture));
            result.Parameters.Add(parameterLosses);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "LossesType = " + parameterLosses.ParameterName;
        }

        private static void AddFrequencyFilter(ref QueryFilters result, int frequency)
        {
            IDbDataParameter parameterFrequency = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("frequencyParameter", frequency);
            result.Parameters.Add(parameterFrequency);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "Frequency = " + parameterFrequency.ParameterName;
        }

        private static void AddFrequencyFilterForLVLVTransformer(ref QueryFilters result, int frequency)
        {
            // The parameter value is always true. The frequency picks which flag column is
            // compared against it, so 50 selects [Is50Hz] and 60 selects [Is60Hz].
            IDbDataParameter parameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("frequencyParameter", true);
            result.Parameters.Add(parameter);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            // Only 50 and 60 add a condition.
            if (frequency == 50)
            {
                result.Filter += "[Is50Hz] = " + parameter.ParameterName;
            }
            else if (frequency == 60)
            {
                result.Filter += "[Is60Hz] = " + parameter.ParameterName;
            }
        }

        private static void AddPrimaryConnectionFilter(ref QueryFilters result, string primaryConnection)
        {
            IDbDataParameter parameterPrimaryConnection = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("primaryconnectionParameter", primaryConnection);
            result.Parameters.Add(parameterPrimaryConnection);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "[PrimaryConnection] = " + parameterPrimaryConnection.ParameterName;
        }

        private static void AddSecondaryConnectionFilter(ref QueryFilters result, string secondaryConnection)
        {
            IDbDataParameter parameterSecondaryConnection = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("secondaryconnectionParameter", secondaryConnection);
            result.Parameters.Add(parameterSecondaryConnection);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "[SecondaryConnection] = " + parameterSecondaryConnection.ParameterName;
        }

        /// <summary>
        /// Adds the voltage filter.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="voltage">The voltage.</param>
        private static void AddVoltageFilter(ref QueryFilters result, double voltage)
        {
            IDbDataParameter parameterVoltage = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("voltageParameter", voltage);
            result.Parameters.Add(parameterVoltage);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "OutputVoltage = " + parameterVoltage.ParameterName;
        }

        /// <summary>
        /// Adds the ThreePhases filter.
        /// </summary>
        /// <param name="result">The query filters.</param>
        /// <param name="isThreePhase">if set to <c>true</c> [is three phase].</param>
        private static void AddThreePhasesFilter(ref QueryFilters result, bool isThreePhase)
        {
            // [3Phases] is bracketed because the column name starts with a digit, which is not a
            // valid bare identifier.
            IDbDataParameter parameterThreePhasesParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("isThreePhase", isThreePhase);
            result.Parameters.Add(parameterThreePhasesParameter);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }
            result.Filter += " [3Phases] = " + parameterThreePhasesParameter.ParameterName;

        }

        private static void AddAutoTransformerFilter(ref QueryFilters result, bool isAutoTransformer)
        {
            // The parameter is a bool matched against the IsAutoTransformer flag column, so false
            // selects ordinary two-winding units.
            IDbDataParameter parameterIsAutoTransformerParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("IsAutoTransformer", isAutoTransformer);
            result.Parameters.Add(parameterIsAutoTransformerParameter);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }
            result.Filter += " IsAutoTransformer = " + parameterIsAutoTransformerParameter.ParameterName;
        }

        /// <summary>
        /// Adds the Polarity filter.
        /// </summary>
        /// <param name="result">The query filters.</param>
        /// <param name="isThreePhases">if set to <c>true</c> [is three phases].</param>
        private static void AddPolarityFilter(ref QueryFilters result, bool isThreePhases)
        {
            IDbDataParameter parameterIsThreePhasesParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("IsThreePhases", isThreePhases);
            result.Parameters.Add(parameterIsThreePhasesParameter);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }
            result.Filter += " [3Phases] = " + parameterIsThreePhasesParameter.ParameterName;
        }

        private static void AddLVLVFrequencyFilter(ref QueryFilters result, int frequency)
        {
            // As in AddFrequencyFilterForLVLVTransformer, the value is true and the frequency
            // selects the flag column.
            IDbDataParameter parameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("frequencyParameter", true);
            result.Parameters.Add(parameter);

            if (!String.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            if (frequency == 50)
            {
                result.Filter += "Is50Hz = " + parameter.ParameterName;
            }
            else if (frequency == 60)
            {
                result.Filter += "Is60Hz = " + parameter.ParameterName;
            }
            else
            {
                // Any frequency other than 50 or 60 throws before the caller runs a query. The
                // parameter and " AND " are already appended, but the exception discards the
                // filter set.
                throw new ArgumentOutOfRangeException("The frequency " + frequency + " is different from accepted values: 50 or 60.");
            }
        }

        /// <summary>
        /// Returns authorized rating list of LVLV transformers.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="losses">The losses.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        /// <param name="isAutoTransformer">if set to <c>true</c> [is auto transformer].</param>
        /// <param name="isThreePhase">if set to <c>true</c> [is three phase].</param>
        /// <returns>
        /// The authorized rating list.
        /// </returns>
        public static List<double> ReadListAuthorizedRatingOfLVLVTransformerMethod1(int frequency, string insulation, string losses,
            string primaryConnection, string secondaryConnection, bool isAutoTransformer, bool isThreePhase)
        {
            QueryFilters queryFilters = new QueryFilters();

            AddAutoTransformerFilter(ref queryFilters, isAutoTransformer);
            AddInsulationFilter(ref queryFilters, insulation);
            AddLossesTypeFilter(ref queryFilters, losses);
            AddLVLVFrequencyFilter(ref queryFilters, frequency);
            AddThreePhasesFilter(ref queryFilters, isThreePhase);
            // Connections are filtered only for three-phase units that are not auto-transformers,
            // matching GenerateBiggestLVTransformerQueryFilters.
            if (!isAutoTransformer & isThreePhase)
            {
                //AND PrimaryConnection = 'primaryConnection'
                AddPrimaryConnectionFilter(ref queryFilters, primaryConnection);

                //AND SecondaryConnection = 'secondaryConnection'
                AddSecondaryConnectionFilter(ref queryFilters, secondaryConnection);
            }

            // Only the output voltage list is joined here. The filters above use only columns from
            // these two tables, so an InputVoltage filter would fail on this FROM.
            const string query = @"SELECT distinct TransformerLVLV.Sr FROM
                (
                    TransformerLVLV inner join TransformerLVLVOutputVoltageList on 
                    (
                        TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.lVLVOutputVoltageListId
                    )
                 )";

            string finalQuery = query;

            if (!String.IsNullOrEmpty(queryFilters.Filter))
            {
                finalQuery += " WHERE " + queryFilters.Filter;
            }
            finalQuery += " ORDER BY Sr";

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(finalQuery, queryFilters.Parameters);
            List<double> result = new List<double>();
            foreach (DataRow dr in dt.Rows)
            {
                result.Add(Convert.ToDouble(dr["Sr"], CultureInfo.InvariantCulture));
            }
            return result;
        }

        #endregion
    }
}
