using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    /// <summary>
    /// This class is used for every SQL query related to Transformer and LVLVTransformer
    /// </summary>
    public sealed class UpsSearch
    {
        /// <summary>
        /// Ups voltage table
        /// </summary>
        public const string UpsOutputVoltageTableName = "UpsOutputVoltageList";
        /// <summary>
        /// Relation circuitbreaker - Ups table
        /// </summary>
        public const string UpsToCircuitBreakerTableName = "UpsToCircuitBreaker";
        /// <summary>
        /// Ups range table
        /// </summary>
        public const string UpsRangeTableName = "UpsRange";
        /// <summary>
        /// Ups data table
        /// </summary>
        public const string UpsTableName = "Ups";
        /// <summary>
        /// LVLVTransformer <-> LVLVOutputVoltageList <-> LVLVInputVoltageList join
        /// </summary>
        public const string UpsFromQuery = "\r\nFROM (\r\nTransformerLVLV inner join TransformerLVLVOutputVoltageList \r\non (TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.LVLVOutputVoltageListId) \r\n) \r\nINNER JOIN TransformerLVLVInputVoltageList \r\non (TransformerLVLVInputVoltageList.LVLVInputVoltageListId = TransformerLVLV.LVLVInputVoltageListId) ";

        /// <summary>
        /// Private ctor. Class can not be instantiated
        /// </summary>
        private UpsSearch()
        {
        }

        #region Methods 5: LVLV transformer
        /// <summary>
        /// Reads the list of authorized insulations connected to the tables.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="vrInput">The Urt1.</param>
        /// <param name="vrOutput">The Urt2.</param>
        /// <returns></returns>
        public static List<string> ReadListAuthorizedInsulationOfTransformerMethod1(int frequency, double vrInput, double vrOutput)
        {
            // Inputs are truncated toward zero before filtering, so a voltage of 400.9 is matched
            // as 400 against the integer voltage columns.
            QueryFilters filters = new QueryFilters();

            // Frequency
            AddFrequencyFilter(ref filters, frequency);

            // Convert datas because binary floating point and the base of decimal floating point are different.
            AddExactUrt1FilterToJoinedTable(ref filters, (int)vrInput);
            // This filter compares OutputVoltage, not the no-load voltage column that the other
            // Urt2 filters use, so here the second voltage is matched against the rated output
            // voltage.
            AddExactUrt2NoLoadFilterToJoinedTable(ref filters, (int)vrOutput);

            // A WHERE clause is only appended when at least one filter was produced, so an empty
            // filter returns every distinct value.
            string sql = "SELECT DISTINCT Insulation " + TransformerSearch.HVLVTransformerFromQuery;
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }

            sql += " ORDER BY INSULATION";
            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);

            List<string> resultList = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                // The cast throws if a row holds a null insulation.
                resultList.Add((string)row["INSULATION"]);
            }

            return resultList;
        }

        /// <summary>
        /// Reads the list of authorized output voltages for a transformer outoing from his input voltage(primary) and only the connected tables.
        /// </summary>        
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">Urt1.</param>
        /// <returns></returns>
        public static List<int> ReadListAuthorizedVrOutputNoLoadOfTransformerMethod1(int frequency, string insulation, int vrInput)
        {
            // A zero primary voltage is treated as "not chosen yet" and yields an empty list
            // without querying the database.
            if (vrInput == 0)
            {
                return new List<int>();
            }

            QueryFilters filters = new QueryFilters();

            AddInsulationFilter(ref filters, insulation);

            // Frequency
            AddFrequencyFilter(ref filters, frequency);

            // Convert datas because binary floating point and the base of decimal floating point are different.
            AddExactUrt1FilterToJoinedTable(ref filters, vrInput);

            // The select list is joined to the FROM clause without a space, which works only
            // because the FROM text starts with a line break.
            string sql = "SELECT DISTINCT OutputTransformerNoLoadVoltage" + TransformerSearch.HVLVTransformerFromQuery;
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }

            sql += " ORDER BY OutputTransformerNoLoadVoltage";
            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);

            List<int> resultList = new List<int>();
            foreach (DataRow row in dt.Rows)
            {
                // The unboxing cast requires the column to be returned as a 32-bit integer; any
                // other numeric type throws InvalidCastException.
                resultList.Add((int)row["OutputTransformerNoLoadVoltage"]);
            }

            return resultList;
        }

        /// <summary>
        /// Reads the list of authorized output voltages for a LVLV transformer outgoing from his input voltage(primary) and only the connected tables.
        /// </summary>        
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">Urt1.</param>
        /// <returns></returns>
        public static List<int> ReadListAuthorizedVrOutputNoLoadOfLVLVTransformerMethod1(int frequency, string insulation, int vrInput)
        {
            // A zero primary voltage is treated as "not chosen yet" and yields an empty list
            // without querying the database.
            if (vrInput == 0)
            {
                return new List<int>();
            }

            QueryFilters filters = new QueryFilters();

            AddInsulationFilter(ref filters, insulation);

            // Frequency
            AddLVLVFrequencyFilter(ref filters, frequency);

            // Convert datas because binary floating point and the base of decimal floating point are different.
            AddExactUrt1FilterToJoinedTable(ref filters, vrInput);

            string sql = "SELECT DISTINCT OutputTransformerNoLoadVoltage " + UpsFromQuery;
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }

            sql += " ORDER BY OutputTransformerNoLoadVoltage";
            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);

            List<int> resultList = new List<int>();
            foreach (DataRow row in dt.Rows)
            {
                // The unboxing cast requires the column to be returned as a 32-bit integer; any
                // other numeric type throws InvalidCastException.
                resultList.Add((int)row["OutputTransformerNoLoadVoltage"]);
            }

            return resultList;
        }

        /// <summary>
        /// Reads the list of authorized losses type connected to the tables.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">Urt1.</param>
        /// <param name="VrOutputNoLoad">Urt2.</param>
        /// <returns></returns>
        public static List<string> ReadListAuthorizedLossesTypeOfTransformerMethod1(
            int frequency, string insulation, int vrInput, int VrOutputNoLoad)
        {
            // A zero primary voltage is treated as "not chosen yet" and yields an empty list
            // without querying the database.
            if (vrInput == 0)
            {
                return new List<string>();
            }

            QueryFilters filters = new QueryFilters();

            // Frequency
            AddFrequencyFilter(ref filters, frequency);
            // Insulation
            AddInsulationFilter(ref filters, insulation);

            // Convert datas because binary floating point and the base of decimal floating point are different.
            AddExactUrt1FilterToJoinedTable(ref filters, vrInput);
            AddExactUrt2FilterToJoinedTable(ref filters, VrOutputNoLoad);

            string sql = "SELECT DISTINCT LOSSESTYPE " + TransformerSearch.HVLVTransformerFromQuery;
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }

            sql += " ORDER BY LOSSESTYPE";
            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);

            List<string> resultList = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                resultList.Add((string)row["LOSSESTYPE"]);
            }

            return resultList;
        }

        /// <summary>
        /// Reads the list of authorized losses type connected to the tables.
        /// </summary>
        /// <param name="frequency"></param>
        /// <param name="vrOutput"></param>
        /// <param name="isAutoTransformer"></param>
        /// <param name="insulation"></param>
        /// <param name="isThreePhasesTransformer"></param>
        /// <returns></returns>
        public static List<string> ReadListAuthorizedLossesTypeOfLVLVTransformer(int frequency, int vrOutput, 
            bool isAutoTransformer, string insulation, bool isThreePhasesTransformer)
        {
            QueryFilters filters = new QueryFilters();

            // Frequency
            AddFrequencyFilterForLVLVTransformer(ref filters, frequency);
            // The output voltage is matched exactly against OutputVoltage here, not against the
            // no-load voltage.
            AddVoltageFilter(ref filters, vrOutput);
            AddAutoTransformerFilter(ref filters, isAutoTransformer);
            
            // Insulation
            AddInsulationFilter(ref filters, insulation);

            AddThreePhasesFilter(ref filters, isThreePhasesTransformer);

            string sql = "SELECT DISTINCT LOSSESTYPE " + UpsFromQuery;
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }

            sql += " ORDER BY LOSSESTYPE";
            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);

            List<string> resultList = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                resultList.Add((string)row["LOSSESTYPE"]);
            }

            return resultList;
        }

        /// <summary>
        /// Reads the list of authorized primary connection connected to the tables.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">Urt1.</param>
        /// <param name="VrOutputNoLoad">Urt2.</param>
        /// <param name="lossesType">Type of iron losses.</param>
        /// <returns></returns>
        public static List<string> ReadListAuthorizedPrimaryConnectionOfTransformerMethod1(
            int frequency, string insulation, double vrInput, double VrOutputNoLoad, string lossesType)
        {
            // A zero primary voltage is treated as "not chosen yet"; any non-zero value, including
            // fractions below 1, passes and is then truncated.
            if (vrInput == 0)
            {
                return new List<string>();
            }

            QueryFilters filters = new QueryFilters();

            AddInsulationFilter(ref filters, insulation);

            // Convert datas because binary floating point and the base of decimal floating point are different.
            AddExactUrt1FilterToJoinedTable(ref filters, (int)vrInput);
            AddExactUrt2FilterToJoinedTable(ref filters, (int)VrOutputNoLoad);
            AddLossesTypeFilter(ref filters, lossesType);
            AddFrequencyFilter(ref filters, frequency);

            string sql = "SELECT DISTINCT [PRIMARYCONNECTION] " + TransformerSearch.HVLVTransformerFromQuery;
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }            
            
            sql += " ORDER BY [PRIMARYCONNECTION]";
            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);

            List<string> resultList = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                resultList.Add((string)row["PRIMARYCONNECTION"]);
            }

            return resultList;
        }

        /// <summary>
        /// Reads the list of authorized primary connection connected to the tables.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="vrOutput"></param>
        /// <param name="isAutoTransformer"></param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="isThreePhasesTransformer"></param>
        /// <param name="lossesType">Type of iron losses.</param>
        /// <returns></returns>
        public static List<string> ReadListAuthorizedPrimaryConnectionOfLVLVTransformer(int frequency, double vrOutput,
            bool isAutoTransformer, string insulation, bool isThreePhasesTransformer, string lossesType)
        {
            QueryFilters filters = new QueryFilters();
            // Frequencies other than 50 or 60 leave a parameter without a matching condition in
            // this filter.
            AddFrequencyFilterForLVLVTransformer(ref filters, frequency);
            AddVoltageFilter(ref filters, vrOutput);
            AddAutoTransformerFilter(ref filters, isAutoTransformer);
            AddInsulationFilter(ref filters, insulation);
            AddThreePhasesFilter(ref filters, isThreePhasesTransformer);
            AddLossesTypeFilter(ref filters, lossesType);

            string sql = "SELECT DISTINCT [PRIMARYCONNECTION] " + UpsFromQuery;
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }

            sql += " ORDER BY [PRIMARYCONNECTION]";
            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);

            List<string> resultList = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                // Null connection values are skipped here so the cast to string below does not
                // throw; the other connection readers cast without this check.
                if (row["PRIMARYCONNECTION"] != DBNull.Value)
                {
                    resultList.Add((string)row["PRIMARYCONNECTION"]);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Reads the list of authorized secondary connection connected to the tables.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">Urt1.</param>
        /// <param name="VrOutputNoLoad">Urt2.</param>
        /// <param name="lossesType">Type of iron losses.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <returns></returns>
        public static List<string> ReadListAuthorizedSecondaryConnectionOfTransformerMethod1(
            int frequency, string insulation, double vrInput, double VrOutputNoLoad, string lossesType, string primaryConnection)
        {
            // A zero primary voltage is treated as "not chosen yet"; any non-zero value, including
            // fractions below 1, passes and is then truncated.
            if (vrInput == 0)
            {
                return new List<string>();
            }

            QueryFilters filters = new QueryFilters();

            AddInsulationFilter(ref filters, insulation);

            // Convert datas because binary floating point and the base of decimal floating point are different.
            AddExactUrt1FilterToJoinedTable(ref filters, (int)vrInput);
            AddExactUrt2FilterToJoinedTable(ref filters, (int)VrOutputNoLoad);
            AddLossesTypeFilter(ref filters, lossesType);
            AddFrequencyFilter(ref filters, frequency);
            AddPrimaryConnectionFilter(ref filters, primaryConnection);

            string sql = "SELECT DISTINCT [SECONDARYCONNECTION] " + TransformerSearch.HVLVTransformerFromQuery;
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }

            sql += " ORDER BY [SECONDARYCONNECTION]";
            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);

            List<string> resultList = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                resultList.Add((string)row["SECONDARYCONNECTION"]);
            }

            return resultList;
        }

        /// <summary>
        /// Reads the list of the different Vr available for a transformer.
        /// </summary>        
        /// <returns></returns>
        public static List<double> ReadListAuthorizedVrOfTransformer(bool isLowVoltage, int frequency)
        {
            QueryFilters filters = new QueryFilters();            
            string sql = string.Empty;
            if (isLowVoltage)
            {
                sql = "SELECT DISTINCT [OutputVoltage] " + UpsFromQuery;
                // Frequencies other than 50 or 60 leave a parameter without a matching condition
                // in this filter.
                AddFrequencyFilterForLVLVTransformer(ref filters, frequency);
            }
            else
            {
                sql = "SELECT DISTINCT [OutputVoltage] " + TransformerSearch.HVLVTransformerFromQuery;
                AddFrequencyFilter(ref filters, frequency);
            }

            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }

            // No ORDER BY is added here, so the order of the returned voltages is whatever the
            // database gives.
            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);

            List<double> resultList = new List<double>();
            foreach (DataRow row in dt.Rows)
            {
                // The column is read as int and widened to double, so the cast throws if the
                // column holds any other type.
                resultList.Add((int)row["OutputVoltage"]);
            }

            return resultList;
        }

        /// <summary>
        /// Reads the no load voltage associated to the Vr in the table.
        /// Note: Cannot be made from kernel, it does not manage decimal types
        /// </summary>        
        /// <param name="voltage">The voltage.</param>
        /// <param name="isLowVoltage"></param>
        /// <returns></returns>
        public static Nullable<double> ReadNoLoadVoltageAssociatedToVrOfTransformer(double voltage, bool isLowVoltage)
        {
            QueryFilters filters = new QueryFilters();
            // The voltage is compared exactly as a double, so it must equal the stored value
            // without rounding.
            AddVoltageFilter(ref filters, voltage);

            string sql = string.Empty;
            if (isLowVoltage)
            {
                sql = "SELECT OutputTransformerNoLoadVoltage FROM TransformerLVLVOutputVoltageList";
            }
            else
            {
                sql = "SELECT OutputTransformerNoLoadVoltage FROM TransformerHVLVOutputVoltageList";
            }

            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }

            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);
            if(dt.Rows.Count > 0)
            {
                // Only the first row is used when several rows share the voltage; InvariantCulture
                // keeps the conversion independent of the user's locale.
                return Convert.ToDouble(dt.Rows[0][0], CultureInfo.InvariantCulture);
            }

            // Null means no row in the voltage list has this output voltage.
            return null;
        }
        #endregion

        #region Methods 4: HV/LV and LV/LV transformer
        /// <summary>
        /// Reads the list of authorized ratings connected to the tables.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">Urt1.</param>
        /// <param name="urt2">Urt2.</param>
        /// <param name="losses">The Losses type.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        /// <param name="ignoreOptionalParameters">Ignore insulation, losses type and connections parameters</param>
        /// <returns></returns>
        public static List<double> ReadListAuthorizedRatingOfTransformerMethod1(int frequency, string insulation, int vrInput, int urt2, string losses,
                                            string primaryConnection, string secondaryConnection, bool ignoreOptionalParameters)
        {
            // A zero primary voltage is treated as "not chosen yet" and yields an empty list
            // without querying the database.
            if (vrInput == 0)
            {
                return new List<double>();
            }

            QueryFilters filters = new QueryFilters();

            // Both voltages are matched as exact or superior here, so a request for 400 V also
            // returns ratings of transformers whose primary is above 400 V.
            AddExactOrSuperiorUrt1FilterToJoinedTable(ref filters, vrInput);
            AddExactOrSuperiorUrt2FilterToJoinedTable(ref filters, urt2);

            // When optional parameters are ignored, insulation, losses type and connections are
            // left out entirely, and the rating list is restricted only by voltages and frequency.
            if(!ignoreOptionalParameters)
            {
                // Insulation
                AddInsulationFilter(ref filters, insulation);
                // Losses type
                AddLossesTypeFilter(ref filters, losses); 
            }

            // Frequency
            AddFrequencyFilter(ref filters, frequency);

            // This second check is kept separate so the connection filters come after the
            // frequency filter in the parameter order.
            if (!ignoreOptionalParameters)
            {
                // Primary connection
                AddPrimaryConnectionFilter(ref filters, primaryConnection);
                // Secondary connection
                AddSecondaryConnectionFilter(ref filters, secondaryConnection);
            }

            string sql = "SELECT distinct TransformerHVLV.Sr " + TransformerSearch.HVLVTransformerFromQuery;
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }
            
            sql += " ORDER BY Sr";
            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);

            List<double> resultList = new List<double>();
            foreach (DataRow row in dt.Rows)
            {
                resultList.Add(Convert.ToDouble(row["Sr"], CultureInfo.InvariantCulture));
            }

            return resultList;
        }

        /// <summary>
        /// Gets the list of ranges.
        /// </summary>
        /// <returns></returns>
        public static List<string> RangeList
        {
            get
            {
                // The query has no filter, so the parameter list is left empty.
                List<IDbDataParameter> filters = new List<IDbDataParameter>();

                string sql = "SELECT DISTINCT Range FROM TransformerHVLV ORDER BY Range";
                DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters);

                List<string> range = new List<string>();
                foreach (DataRow row in dt.Rows)
                {
                    range.Add((string)row["Range"]);
                }

                return range;
            }
        }

        /// <summary>
        /// Generates the biggest transformer query filters.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">Urt1.</param>
        /// <param name="vr">Urt2.</param>
        /// <param name="losses">The Losses type.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        public static QueryFilters GenerateBiggestTransformerQueryFilters(int frequency, string insulation, int vrInput, double vr, string losses, string primaryConnection, string secondaryConnection)
        {
            // The primary voltage must match exactly while the output voltage may be equal or
            // higher, so larger no-load outputs stay in the candidate set.
            QueryFilters result = new QueryFilters();
            AddExactUrt1FilterToJoinedTable(ref result, vrInput);                    
            AddExactOrSuperiorUrt2FilterToJoinedTable(ref result, vr);
            AddInsulationFilter(ref result, insulation);
            AddLossesTypeFilter(ref result, losses);
            AddFrequencyFilter(ref result, frequency);
            AddPrimaryConnectionFilter(ref result, primaryConnection);
            AddSecondaryConnectionFilter(ref result, secondaryConnection);

            return result;
        }

        /// <summary>
        /// Generates the biggest LV transformer query filters.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">Urt1.</param>
        /// <param name="vr">Urt2.</param>
        /// <param name="losses">The Losses type.</param>
        /// <param name="isThreePhases">Is three phases transformer</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        /// <param name="isAutoTransformer">Is auto transformer</param>
        public static QueryFilters GenerateBiggestLVTransformerQueryFilters(int frequency, string insulation, int vrInput, double vr, string losses,
            bool isThreePhases, string primaryConnection, string secondaryConnection, bool isAutoTransformer)
        {
            // The primary voltage must match exactly while the output voltage may be equal or
            // higher; an unsupported frequency throws in the LVLV frequency filter.
            QueryFilters result = new QueryFilters();
            AddExactUrt1FilterToJoinedTable(ref result, vrInput);
            AddExactOrSuperiorUrt2FilterToJoinedTable(ref result, vr);
            AddInsulationFilter(ref result, insulation);
            AddLossesTypeFilter(ref result, losses);
            AddLVLVFrequencyFilter(ref result, frequency);
            AddThreePhasesFilter(ref result, isThreePhases);
            AddAutoTransformerFilter(ref result, isAutoTransformer);

            // Winding connections are only filtered for three-phase transformers that are not
            // auto-transformers; single-phase and auto-transformer rows are not restricted by
            // connection.
            if (isThreePhases && !isAutoTransformer)
            {
                AddPrimaryConnectionFilter(ref result, primaryConnection);
                AddSecondaryConnectionFilter(ref result, secondaryConnection);
            }

            return result;
        }

        /// <summary>
        /// Generates the LVLV query filters.
        /// </summary>
        /// <param name="rating">Transformer rating</param>
        /// <param name="powerDemand">Transformer power demand</param>
        /// <param name="isSrLocked">True if the rating is locked, False if the power demand is locked</param>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">Urt1.</param>
        /// <param name="vr">Urt2 noload.</param>
        /// <param name="losses">The Losses type.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        /// <param name="isAutoTransformer">Ignore secondary connection parameter</param>
        /// <param name="isThreePhases">Is three phases transformer</param>
        public static QueryFilters GenerateLVLVTransformerQueryFilters(double rating, Nullable<double> powerDemand, bool isSrLocked, 
            int frequency, string insulation, int vrInput, double vr, string losses, 
            string primaryConnection, string secondaryConnection, bool isAutoTransformer, bool isThreePhases)
        {
            QueryFilters filters = new QueryFilters();
            
            // Since the max power demand of a set is given by the sum of power demand of its components, the result can be slightly different (few decimals)
            // Thus the filter used in the queries is an exact or superior (value >= @param) and not a strict equal (value = @param).
            if (isSrLocked)
            {
                // When the rating is locked the match on Sr is strict, so only catalogue rows with
                // exactly this rating are kept.
                AddExactRatingFilter(ref filters, rating);
            }
            else
            {
                // powerDemand must have a value when the rating is not locked, otherwise reading
                // Value throws InvalidOperationException.
                AddExactOrSuperiorPowerDemandFilter(ref filters, powerDemand.Value);
            }
            
            AddAutoTransformerFilter(ref filters, isAutoTransformer);
            AddLVLVFrequencyFilter(ref filters, frequency);
            AddInsulationFilter(ref filters, insulation);
            // This adds the same [3Phases] column test as the three-phases filter, under the
            // parameter name IsThreePhases.
            AddPolarityFilter(ref filters, isThreePhases);
            AddLossesTypeFilter(ref filters, losses);

            // Winding connections are only filtered for three-phase transformers that are not
            // auto-transformers; in every other case any connection in the catalogue is accepted.
            if (!isAutoTransformer & isThreePhases)
            {
                AddPrimaryConnectionFilter(ref filters, primaryConnection);
                AddSecondaryConnectionFilter(ref filters, secondaryConnection);
            }

            // The voltage filters are appended last, so their parameters follow the rating,
            // frequency and connection parameters in the collection.
            AddExactUrt1FilterToJoinedTable(ref filters, vrInput);
            AddExactOrSuperiorUrt2FilterToJoinedTable(ref filters, vr);

            return filters;
        }

        /// <summary>
        /// Generates the LV transformer query filters.
        /// </summary>
        /// <param name="rating">Transformer rating</param>
        /// <param name="powerDemand">Transformer power demand</param>
        /// <param name="isSrLocked">True if the rating is locked, False if the power demand is locked</param>
        /// <param name="frequency">The frequency.</param>
        /// <param name="insulation">The insulation.</param>
        /// <param name="vrInput">Urt1.</param>
        /// <param name="vr">Urt2.</param>
        /// <param name="losses">The Losses type.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        /// <param name="isLowVoltage">if set to <c>true</c> [is low voltage].</param>
        public static QueryFilters GenerateTransformerQueryFilters(double rating, Nullable<double> powerDemand, bool isSrLocked,
            int frequency, string insulation, int vrInput, double vr, string losses,
            string primaryConnection, string secondaryConnection, bool isLowVoltage)
        {
            QueryFilters result = new QueryFilters();

            // Since the max power demand of a set is given by the sum of power demand of its components, the result can be slightly different (few decimals)
            // Thus the filter used in the queries is an exact or superior (value >= @param) and not a strict equal (value = @param).
            if (isSrLocked)
            {
                AddExactRatingFilter(ref result, rating);
            }
            else
            {
                // powerDemand must have a value when the rating is not locked, otherwise reading
                // Value throws InvalidOperationException.
                AddExactOrSuperiorPowerDemandFilter(ref result, powerDemand.Value);
            }

            AddExactUrt1FilterToJoinedTable(ref result, vrInput);
            AddExactOrSuperiorUrt2FilterToJoinedTable(ref result, vr);
            AddInsulationFilter(ref result, insulation);
            AddLossesTypeFilter(ref result, losses);
            
            if (isLowVoltage)
            {
                AddLVLVFrequencyFilter(ref result, frequency);
            }
            else 
            {    
                AddFrequencyFilter(ref result, frequency);
            }
            AddPrimaryConnectionFilter(ref result, primaryConnection);
            AddSecondaryConnectionFilter(ref result, secondaryConnection);

            return result;
        }

        #region Utils
        /// <summary>
        /// Add an exact rating filter.
        /// </summary>
        /// <param name="result">The queryFilters.</param>
        /// <param name="rating">The rating.</param>
        private static void AddExactRatingFilter(ref QueryFilters result, double rating)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter parameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("ratingParameter", rating);
            
            // Each helper adds its parameter before extending the filter text, so the parameter
            // order always follows the order of the conditions in the WHERE clause.
            result.Parameters.Add(parameter);
            
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            // Each helper joins its condition with " AND " only when a filter already exists, so
            // the first condition never starts with a dangling AND.
            result.Filter += "Sr = " + parameter.ParameterName;
        }

        /// <summary>
        /// Add an exact or superior power demand filter.
        /// </summary>
        /// <param name="result">The queryfilters.</param>
        /// <param name="powerDemand">The power demand.</param>
        private static void AddExactOrSuperiorPowerDemandFilter(ref QueryFilters result, double powerDemand)
        {
            // The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter parameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("powerDemandParameter", powerDemand);

            result.Parameters.Add(parameter);

            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            // Greater-or-equal keeps rows whose rating covers the power demand even when the
            // summed demand differs in the last decimals.
            result.Filter += "Sr >= " + parameter.ParameterName;
        }
        
        /// <summary>
        /// Add an exact primary voltage filter.
        /// </summary>
        /// <param name="result">The queryFilters.</param>
        /// <param name="vrInput">Urt1.</param>
        private static void AddExactUrt1FilterToJoinedTable(ref QueryFilters result, int vrInput)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter vrInputParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("inputVoltage", vrInput);
            
            // Both primary voltage helpers use the name "inputVoltage", so only one of them may be
            // added to a given filter set.
            result.Parameters.Add(vrInputParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += " InputVoltage = " + vrInputParameter.ParameterName;
        }

        /// <summary>
        /// Add an exact or superior primary voltage filter.
        /// </summary>
        /// <param name="result">The queryFilters.</param>
        /// <param name="vrInput">Urt1.</param>
        private static void AddExactOrSuperiorUrt1FilterToJoinedTable(ref QueryFilters result, int vrInput)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter vrInputParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("inputVoltage", vrInput);
            
            result.Parameters.Add(vrInputParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += " InputVoltage >= " + vrInputParameter.ParameterName;
        }

        /// <summary>
        /// Add an Urt2 filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="vr">Urt2.</param>
        private static void AddExactUrt2FilterToJoinedTable(ref QueryFilters result, int vr)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter vrParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("vr", vr);

            // This helper and the other voltage helpers share the parameter name "vr", so only one
            // of them can be used in a single filter set.
            result.Parameters.Add(vrParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "OutputTransformerNoLoadVoltage = " + vrParameter.ParameterName;
        }


        /// <summary>
        /// Add an Urt2 filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="vr">Urt2.</param>
        private static void AddExactUrt2NoLoadFilterToJoinedTable(ref QueryFilters result, int vr)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter vrParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("vr", vr);

            result.Parameters.Add(vrParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "OutputVoltage = " + vrParameter.ParameterName;
        }

        /// <summary>
        /// Add an Urt2 filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="vr">Urt2 .</param>
        private static void AddExactOrSuperiorUrt2FilterToJoinedTable(ref QueryFilters result, double vr)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter vrParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("vr", vr);

            result.Parameters.Add(vrParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "OutputTransformerNoLoadVoltage >= " + vrParameter.ParameterName;
        }

        /// <summary>
        /// Add an insulation filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="insulation">The insulation.</param>
        private static void AddInsulationFilter(ref QueryFilters result, string insulation)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter insulationParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("insulationParameter", insulation);
            
            result.Parameters.Add(insulationParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "Insulation = " + insulationParameter.ParameterName;
        }

        /// <summary>
        /// Add an losses type filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="losses">The losses type.</param>
        private static void AddLossesTypeFilter(ref QueryFilters result, string losses)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter lossesTypeParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("lossesTypeParameter", losses.ToString(CultureInfo.InvariantCulture));

            result.Parameters.Add(lossesTypeParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "LossesType = " + lossesTypeParameter.ParameterName;
        }

        /// <summary>
        /// Add frequency filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="frequency">The frequency.</param>
        private static void AddFrequencyFilter(ref QueryFilters result, int frequency)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter frequencyParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("frequencyParameter", frequency);
            
            result.Parameters.Add(frequencyParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "Frequency = " + frequencyParameter.ParameterName;
        }

        /// <summary>
        /// Add frequency filter for LVLV transformer
        /// </summary>
        /// <param name="result"></param>
        /// <param name="frequency"></param>
        private static void AddFrequencyFilterForLVLVTransformer(ref QueryFilters result, int frequency) 
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter frequencyParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("frequencyParameter", true);
            // The parameter always carries true; the frequency is chosen by picking the Is50Hz or
            // Is60Hz column, not by the parameter value.
            result.Parameters.Add(frequencyParameter);

            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }
            // Frequencies other than 50 or 60 add neither column test, but the parameter has
            // already been added and " AND " may already have been appended, so the caller gets a
            // filter text that does not match its parameter list.
            if (frequency == 50)
            {
                result.Filter += "[Is50Hz] = " + frequencyParameter.ParameterName;
            }
            else if (frequency == 60)
            {
                result.Filter += "[Is60Hz] = " + frequencyParameter.ParameterName;
            }
        }

        /// <summary>
        /// Add primary connection filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="primaryConnection">The primary connection.</param>
        private static void AddPrimaryConnectionFilter(ref QueryFilters result, string primaryConnection)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter primaryconnectionParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("primaryconnectionParameter", primaryConnection);
            
            result.Parameters.Add(primaryconnectionParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "[PrimaryConnection] = " + primaryconnectionParameter.ParameterName;
        }

        /// <summary>
        /// Add Secondary connection filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="secondaryConnection">The secondary connection.</param>
        private static void AddSecondaryConnectionFilter(ref QueryFilters result, string secondaryConnection)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter secondaryconnectionParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("secondaryconnectionParameter", secondaryConnection);
            
            result.Parameters.Add(secondaryconnectionParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "[SecondaryConnection] = " + secondaryconnectionParameter.ParameterName;
        }

        /// <summary>
        /// Add voltage filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="voltage">The voltage.</param>
        private static void AddVoltageFilter(ref QueryFilters result, double voltage)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter voltageParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("voltageParameter", voltage);

            result.Parameters.Add(voltageParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += "OutputVoltage = " + voltageParameter.ParameterName;
        }

        /// <summary>
        /// Add three phases filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="isThreePhase">True if three phases, else false.</param>
        private static void AddThreePhasesFilter(ref QueryFilters result, bool isThreePhase)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter threePhasesParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("isThreePhase", isThreePhase);

            // This helper and the polarity helper test the same column, so adding both puts the
            // condition in the query twice.
            result.Parameters.Add(threePhasesParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += " [3Phases] = " + threePhasesParameter.ParameterName;
        }

        /// <summary>
        /// Add auto transformer filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="isAutoTransformer">True if auto transformer, else false.</param>
        private static void AddAutoTransformerFilter(ref QueryFilters result, bool isAutoTransformer)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter isAutoTransformerParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("IsAutoTransformer", isAutoTransformer);

            result.Parameters.Add(isAutoTransformerParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            // Condition text is appended with a leading space in some helpers and not in others;
            // the " AND " separator keeps them apart either way.
            result.Filter += " IsAutoTransformer = " + isAutoTransformerParameter.ParameterName;
        }

        /// <summary>
        /// Add polarity filter.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="isThreePhases">True if three phases, else false.</param>
        private static void AddPolarityFilter(ref QueryFilters result, bool isThreePhases)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter isThreePhasesParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("IsThreePhases", isThreePhases);

            result.Parameters.Add(isThreePhasesParameter);
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }

            result.Filter += " [3Phases] = " + isThreePhasesParameter.ParameterName;
        }

        /// <summary>
        /// Add frequency filter for LVLV transformers.
        /// </summary>
        /// <param name="result">The query result.</param>
        /// <param name="frequency">The frequency.</param>
        private static void AddLVLVFrequencyFilter(ref QueryFilters result, int frequency)
        {
            //The name of the parameter must be unique otherwise it causes the following trowing exeption :"ADODB.Parameter declaration repetition: parameter: vrParameter"
            IDbDataParameter frequencyParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("frequencyParameter", true);
            // The parameter always carries true; the frequency value only selects which boolean
            // column is compared.
            result.Parameters.Add(frequencyParameter);
            
            if (!string.IsNullOrEmpty(result.Filter))
            {
                result.Filter += " AND ";
            }
            if (frequency == 50)
            {
                result.Filter += "Is50Hz = " + frequencyParameter.ParameterName;
            }
            else if (frequency == 60)
            {
                result.Filter += "Is60Hz = " + frequencyParameter.ParameterName;
            }
            else
            {
                // Only 50 and 60 are accepted; any other frequency throws here instead of silently
                // leaving the query without a frequency condition.
                throw new ArgumentOutOfRangeException("The frequency " + frequency + " is different from accepted values: 50 or 60.");
            }
        }

        /// <summary>
        /// Reads the list of authorized ratings of LVLV Transformer
        /// </summary>
        /// <param name="frequency"></param>
        /// <param name="insulation"></param>
        /// <param name="losses"></param>
        /// <param name="primaryConnection"></param>
        /// <param name="secondaryConnection"></param>
        /// <param name="isAutoTransformer"></param>
        /// <param name="isThreePhase"></param>
        /// <returns></returns>
        public static List<double> ReadListAuthorizedRatingOfLVLVTransformerMethod1(int frequency, string insulation, string losses,
                                            string primaryConnection, string secondaryConnection, bool isAutoTransformer, bool isThreePhase)
        {
            QueryFilters filters = new QueryFilters();
            // Is auto transformer
            AddAutoTransformerFilter(ref filters, isAutoTransformer);
            // Insulation
            AddInsulationFilter(ref filters, insulation);
            // Losses type
            AddLossesTypeFilter(ref filters, losses);
            // Frequency
            AddLVLVFrequencyFilter(ref filters, frequency);
            // Three phases
            AddThreePhasesFilter(ref filters, isThreePhase);

            // Winding connections are only filtered for three-phase transformers that are not
            // auto-transformers, matching the rule used by the LV query filter builders.
            if (!isAutoTransformer & isThreePhase)
            {
                // Primary connection
                AddPrimaryConnectionFilter(ref filters, primaryConnection);
                // Secondary connection
                AddSecondaryConnectionFilter(ref filters, secondaryConnection);
            }

            // This query joins only the output voltage list, so voltage filters on InputVoltage
            // cannot be used with it.
            string sql = @"SELECT distinct TransformerLVLV.Sr FROM
                (
                    TransformerLVLV inner join TransformerLVLVOutputVoltageList on 
                    (
                        TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.lVLVOutputVoltageListId
                    )
                 )";

            if (!string.IsNullOrEmpty(filters.Filter))
            {
                sql += " WHERE " + filters.Filter;
            }

            sql += " ORDER BY Sr";
            DataTable dt = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sql, filters.Parameters);

            List<double> resultList = new List<double>();
            foreach (DataRow row in dt.Rows)
            {
                resultList.Add(Convert.ToDouble(row["Sr"], CultureInfo.InvariantCulture));
            }

            return resultList;
        }
        #endregion
        #endregion
    }
}
