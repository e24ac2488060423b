using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Reflection;

using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Static entry point that turns a device id into a CurveSolutionData. The storage type
    /// recorded on the matching Curve row decides whether points, data tables, coefficients or an
    /// external calculator build the curve.
    /// </summary>
    public sealed class CurveSearch
    {
        /// <summary>
        /// Values read by GetTripUnitInformations for coefficient curves. Tolerance is a whole
        /// percentage and Im is the single value of the trip unit's "Im-rel" setting.
        /// </summary>
        private struct TripUnitInfos
        {
            public Double Rating;
            public int Tolerance;
            public Boolean IsIndustrial;
            public Double Im;
        };

        /// <summary>
        /// Handler of regulation area change events.<br />
        /// Reset deviceSettingsCache to take into account the potentially new RegulationArea.<br />
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private static void RegulationAreaChanged(Object source, EventArgs e)
        {
            // A fresh dictionary replaces the old one, so every breaker/trip unit key is read
            // again from DeviceSetting after a database is opened. curveProtectionsCache is not
            // reset here.
            deviceSettingsCache = new Dictionary<String, DeviceSettingCollection>();
        }

        static CurveSearch()
        {
            RuntimeDatabaseManager.KernelManager.DatabaseOpened -= RegulationAreaChanged;
            RuntimeDatabaseManager.KernelManager.DatabaseOpened += RegulationAreaChanged;
        }

        private CurveSearch()
        {
            // Removing the handler before adding it keeps at most one subscription per instance,
            // even if the constructor runs more than once.
            RuntimeDatabaseManager.KernelManager.DatabaseOpened -= RegulationAreaChanged;
            RuntimeDatabaseManager.KernelManager.DatabaseOpened += RegulationAreaChanged;
        }

        #region Main methods
        //*****************************************************************************************************************
        //Main methods
        //*****************************************************************************************************************
        public static CurveSolutionData GetCircuitBreakerCurve(CircuitBreakerCurveParameter parameters)
        {
            CurveSolutionData solution = null;

            //*** Get CurveId from Com_CURVE_Info ***
            CurveInformations curveInformations = GetCurveInformations(parameters);
            // A storage type outside these four cases leaves solution null, so null is returned
            // without a TripClass.
            switch (curveInformations.StorageType)
            {
                case CurveStorage.Data:
                    solution = FindCurveData(parameters, curveInformations);
                    break;
                case CurveStorage.Argos:
                    {
                        // Only the first ";"-separated entry of SettingType is used. Its value
                        // must be "Distrib" or "Motor", otherwise FindCurveArgos throws.
                        CurveSetting setting = new CurveSetting(curveInformations.SettingType.Split(";".ToCharArray())[0]);
                        ArgosTripUnitDefinition tripUnits =
                            new ArgosTripUnitDefinition(parameters.TripUnitDesignation, parameters.TripUnitRating, setting);

                        // The long-time fragment is requested from the calculator only when the
                        // trip unit's ProtectionAgainstList includes LongTime.
                        CurveProtectionDefaultTypeCollection protections = GetTripUnitProtections(parameters.TripUnitId);
                        bool hasLongFragment = false;
                        foreach (CurveProtectionDefaultType type in protections.Protections)
                        {
                            if (type == CurveProtectionDefaultType.LongTime)
                            {
                                hasLongFragment = true;
                            }
                        }

                        solution =
                            FindCurveArgos(new ArgosCurveParameters(tripUnits.TripUnitDesignation, tripUnits.TripUnitRating, setting,
                                                                    hasLongFragment));
                        
                        // Calculator curves always get the device settings. Point and coefficient
                        // curves get them only when the built curve reports an adjustable Ir or
                        // Im.
                        AddSettingToFragments(ref solution, parameters.BreakerId, parameters.TripUnitId);
                    }
                    break;
                case CurveStorage.Point:
                    solution = FindCurvePoint(curveInformations);
                    // FindCurvePoint returns null when the curve has no data rows. In that case
                    // no settings are added.
                    if (solution != null && (solution.HasIrAdjustable() || solution.HasImAdjustable()))
                    {
                        AddSettingToFragments(ref solution, parameters.BreakerId, parameters.TripUnitId);
                    }
                    break;
                case CurveStorage.Coef:
                    solution = FindCurveCoef(parameters, curveInformations);
                    if (solution != null && (solution.HasIrAdjustable() || solution.HasImAdjustable()))
                    {
                        AddSettingToFragments(ref solution, parameters.BreakerId, parameters.TripUnitId);
                    }
                    break;
            }

            if (solution != null)
            {
                // The start class of the selected Curve row is carried onto the result. Data,
                // Point and Coef curves return null when they have no data rows, and that null is
                // returned as is.
                solution.TripClass = curveInformations.TripClass;
            }

            return solution;
        }

        public static CurveSolutionData GetThermalRelayCurve(ThermalRelayCurveParameter parameters)
        {
            // Thermal relays and fuses have no settings or plug handling. The first matching curve
            // row is built as a point curve.
            return FindCurvePoint(GetCurveInformations(parameters));
        }

        public static CurveSolutionData GetFuseCurve(FuseCurveParameter parameters)
        {
            return FindCurvePoint(GetCurveInformations(parameters));
        }

        public static CurveSolutionData GetFuseCurve(MVFuseCurveParameter parameters)
        {
            return FindCurvePoint(GetCurveInformations(parameters));
        }
        #endregion


        #region Intermediate methods
        //*****************************************************************************************************************
        //Intermediate methods
        //*****************************************************************************************************************
        private static CurveInformations GetCurveInformations(CircuitBreakerCurveParameter parameters)
        {
            // The breaker match accepts either the given breaker or -1, which marks a curve shared
            // by all breakers of the trip unit.
            List<IDbDataParameter> lstParams = new List<IDbDataParameter>();

            IDbDataParameter paramTripUnit = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("tripUnitIdParam", parameters.TripUnitId);
            lstParams.Add(paramTripUnit);
            IDbDataParameter paramBreaker = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("breakerIdParam", parameters.BreakerId);
            lstParams.Add(paramBreaker);

            string curveQuery =
                "SELECT distinct Curve.*,CurveToCircuitBreaker.StartClass " +
                " FROM Curve" +
                " INNER JOIN CurveToCircuitBreaker ON (Curve.CurveId = CurveToCircuitBreaker.CurveId)" +
                " WHERE CBTripUnitId = " + paramTripUnit.ParameterName + " AND (CBBreakerId = -1 OR CBBreakerId = " + paramBreaker.ParameterName + ")";
            //By default, if no curve can be found using CBBreakerId parameter, following condition will verify
            //if curve exists with all breakers applicable curve (idem CBBreakerId equal -1).
            //If a value exists in argument parameters.ThermalClass then specific curve have to be found
            if (parameters.ThermalClass != null)
            {
                // None and Any both mean no start-class filter, so any start class matches.
                if (parameters.ThermalClass.Value != ThermalRelayStartClass.None
                    && parameters.ThermalClass.Value != ThermalRelayStartClass.Any)
                {
                    IDbDataParameter paramThermalClass =
                        RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("thermalClassParam",
                                                                                    parameters.ThermalClass.Value.ToString());
                    curveQuery += " AND StartClass = " + paramThermalClass.ParameterName;
                    lstParams.Add(paramThermalClass);
                }
            }

            DataTable dataTable = null;

            MethodBase m = MethodBase.GetCurrentMethod();
            StackTrace st = new StackTrace();
            // The name of the calling method is part of the cache lookup. The same query made from
            // different callers is therefore cached under separate entries.
            string callerName = st.GetFrame(1).GetMethod().Name;

            // The cache key combines this method's parameter signature, the full query text and
            // the bound parameter values. Adding the StartClass filter produces a distinct key.
            string paramKey =
                BaseCacheManager.BuildParameterKey(m.GetParameters(),
                             curveQuery
                             + DataExtensionManager.BuildUniqueKey(lstParams));

            dataTable =
                RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("CurveInformations", callerName,
                                                                                      true, paramKey);

            if (dataTable == null)
            {
                dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(curveQuery, lstParams);

                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("CurveInformations", callerName,
                                                                                 dataTable, paramKey);
            }

            DataRow choosenCurveRow = null;
            int previousIndex = -1;
            // Exactly one row is the normal case and is used directly. Zero rows, or several rows,
            // go through the selection rules below.
            if (dataTable.Rows.Count != 1)
            {
                //We normally expect exactly one curve definition matching the breaker and the tripunit.
                //If that's not the case, in case of Micrologic or ET trip unit,
                //we select the curve (data type curve) whose setting type is the highest electronic plug.
                if (dataTable.Rows.Count > 0)
                {
                    // Only trip units whose designation starts with these prefixes may pick among
                    // several Data curves by their "Electronic" index.
                    if (parameters.TripUnitDesignation.StartsWith("Micrologic", StringComparison.Ordinal)
                    || parameters.TripUnitDesignation.StartsWith("ET", StringComparison.Ordinal))
                    {
                        foreach (DataRow dataRow in dataTable.Rows)
                        {
                            string storageType = (string)dataRow["StorageType"];
                            string settingType = (string)dataRow["SettingType"];
                            if (storageType == CurveStorage.Data.ToString() && settingType.StartsWith("Electronic", StringComparison.Ordinal))
                            {
                                // Substring(10) drops the ten characters of "Electronic", so a
                                // SettingType of "Electronic3" gives index 3. A suffix that is not
                                // an integer makes Int32.Parse throw a FormatException.
                                int thisIndex = Int32.Parse(settingType.Substring(10), CultureInfo.InvariantCulture);
                                if (String.IsNullOrEmpty(parameters.PlugType))
                                {
                                    if (choosenCurveRow == null || thisIndex > previousIndex)
                                    {
                                        choosenCurveRow = dataRow;
                                        previousIndex = thisIndex;
                                        // This writes back into the caller's parameters.
                                        // FindCurveData later filters setting rows by this "Std"
                                        // plug type, so when no plug is given the highest-indexed
                                        // Data curve is chosen and its "Std" settings are used.
                                        parameters.PlugType = "Std";
                                    }
                                }
                                else
                                {
                                    //principle of DeviceSetting :
                                    // - if the item has no value for PlugTypes => applicable for all plug types
                                    // - if the item has "PlugTypes" values => applicable only for settings involving "PlugTypes" 
                                    if (choosenCurveRow == null)
                                    {
                                        choosenCurveRow = dataRow;
                                        previousIndex = thisIndex;
                                    }
                                    else if (parameters.PlugType == "Off" && thisIndex < previousIndex)
                                    {
                                        choosenCurveRow = dataRow;
                                        previousIndex = thisIndex;
                                    }
                                    else if (parameters.PlugType != "Off" && thisIndex > previousIndex)
                                    {
                                        choosenCurveRow = dataRow;
                                        previousIndex = thisIndex;
                                    }
                                }

                            }
                        }
                    }
                }

                // Try to resolve some wrong matches (located on curves having several storage types). 
                if (choosenCurveRow == null && dataTable.Rows.Count == 2)
                {
                    DataRow backupRow = null, curveDataRow = null;
                    foreach (DataRow dataRow in dataTable.Rows) 
                    {
                        string storageType = (string)dataRow["StorageType"];
                        if (storageType == CurveStorage.Data.ToString())
                        {
                            curveDataRow = dataRow;
                        }
                        else if (storageType == CurveStorage.Point.ToString())
                        {
                            backupRow = dataRow;
                        }
                    }
                    if (curveDataRow != null && backupRow != null)
                    {
                        choosenCurveRow = curveDataRow;
                    }
                }

                if (choosenCurveRow == null)
                {
                    //if no CBBreakerId match was found we try to find a match "Data" curves with a null CBBreakerId
                    if (curveQuery.Contains("AND StartClass"))
                    {
                        // The ids are concatenated into the text rather than bound as parameters.
                        // That is why the cache key below is built from the query text alone and
                        // the query runs with an empty parameter list.
                        string curveQuery2 =
                            "SELECT distinct Curve.*" +
                            " FROM Curve" +
                            " INNER JOIN CurveToCircuitBreaker ON (Curve.CurveId = CurveToCircuitBreaker.CurveId)" +
                            " WHERE CBTripUnitId = " + paramTripUnit.Value +
                            " AND (CBBreakerId = -1 OR CBBreakerId = " + paramBreaker.Value + ")" +
                                " AND StartClass is null";

                        dataTable = null;

                        paramKey =
                            BaseCacheManager.BuildParameterKey(m.GetParameters(),
                                         curveQuery2);

                        dataTable =
                            RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("CurveInformations",
                                                                                                  callerName,
                                                                                                  true,
                                                                                                  paramKey);

                        if (dataTable == null)
                        {
                            dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(curveQuery2,
                                                                                                      new List
                                                                                                      <IDbDataParameter>());

                            RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("CurveInformations",
                                                                                             callerName,
                                                                                             dataTable, paramKey);
                        }

                        // The selection rules here repeat the ones above, applied to the
                        // start-class-free result set. choosenCurveRow is still null at this
                        // point, so they start from scratch.
                        if (dataTable.Rows.Count != 1)
                        {
                            if (dataTable.Rows.Count > 0)
                            {
                                if (parameters.TripUnitDesignation.StartsWith("Micrologic", StringComparison.Ordinal)
                                    || parameters.TripUnitDesignation.StartsWith("ET", StringComparison.Ordinal))
                                {
                                    foreach (DataRow dataRow in dataTable.Rows)
                                    {
                                        string storageType = (string)dataRow["StorageType"];
                                        string settingType = (string)dataRow["SettingType"];
                                        if (storageType == CurveStorage.Data.ToString() 
                                            && settingType.StartsWith("Electronic", StringComparison.Ordinal))
                                        {
                                            int thisIndex = Int32.Parse(settingType.Substring(10),
                                                                        CultureInfo.InvariantCulture);
                                            if (String.IsNullOrEmpty(parameters.PlugType))
                                            {
                                                if (choosenCurveRow == null || thisIndex > previousIndex)
                                                {
                                                    choosenCurveRow = dataRow;
                                                    previousIndex = thisIndex;
                                                    parameters.PlugType = "Std";
                                                }
                                            }
                                            else
                                            {
                                                //principle of DeviceSetting :
                                                // - if the item has no value for PlugTypes => applicable for all plug types
                                                // - if the item has "PlugTypes" values => applicable only for settings involving "PlugTypes" 
                                                if (choosenCurveRow == null)
                                                {
                                                    choosenCurveRow = dataRow;
                                                    previousIndex = thisIndex;
                                                }
                                                else if (parameters.PlugType == "Off" && thisIndex < previousIndex)
                                                {
                                                    choosenCurveRow = dataRow;
                                                    previousIndex = thisIndex;
                                                }
                                                else if (parameters.PlugType != "Off" && thisIndex > previousIndex)
                                                {
                                                    choosenCurveRow = dataRow;
                                                    previousIndex = thisIndex;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Try to resolve some wrong matches (located on curves having several storage types). 
                            if (choosenCurveRow == null && dataTable.Rows.Count == 2)
                            {
                                DataRow backupRow = null, curveDataRow = null;
                                foreach (DataRow dataRow in dataTable.Rows)
                                {
                                    string storageType = (string)dataRow["StorageType"];
                                    if (storageType == CurveStorage.Data.ToString())
                                    {
                                        curveDataRow = dataRow;
                                    }
                                    else if (storageType == CurveStorage.Point.ToString())
                                    {
                                        backupRow = dataRow;
                                    }
                                }
                                if (curveDataRow != null && backupRow != null)
                                {
                                    choosenCurveRow = curveDataRow;
                                }
                            }

                            // No usable curve was found even after the fallback. The exception
                            // carries the breaker designation so the failing device can be
                            // identified.
                            if (choosenCurveRow == null)
                            {
                                string breakerdesignationQuery = "SELECT Designation from CBBreaker where CBBreakerId =" +
                                                                 parameters.BreakerId.ToString();
                                throw new CurveDataNotFoundException(
                                    RuntimeDatabaseManager.KernelManager.ExecuteQueryToScalar(breakerdesignationQuery,
                                                                                               new List
                                                                                               <IDbDataParameter>()).
                                        ToString());
                            }
                        }
                        else
                        {
                            choosenCurveRow = dataTable.Rows[0];
                        }
                    }
                    else
                    {
                        string breakerdesignationQuery = "SELECT Designation from CBBreaker where CBBreakerId =" +
                                                         parameters.BreakerId.ToString();
                        throw new CurveDataNotFoundException(
                            RuntimeDatabaseManager.KernelManager.ExecuteQueryToScalar(breakerdesignationQuery,
                                                                                       new List<IDbDataParameter>()).
                                ToString());
                    }
                }
            }
            else
            {
                choosenCurveRow = dataTable.Rows[0];
            }

            // choosenCurveRow is never null here: every path that leaves it unset throws first.
            return CreateCurveInformations(choosenCurveRow);
        }

        private static CurveInformations GetCurveInformations(ThermalRelayCurveParameter parameters)
        {
            List<IDbDataParameter> lstParams = new List<IDbDataParameter>();

            IDbDataParameter paramThermalRelay =
                RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("thermalRelayIdParam",
                                                                            parameters.ThermalRelayId);
            lstParams.Add(paramThermalRelay);

            string curveQuery =
                "SELECT distinct Curve.*" +
                " FROM Curve" +
                " INNER JOIN CurveToThrel ON (Curve.CurveId = CurveToThrel.CurveId)" +
                " WHERE ThrelId = " + paramThermalRelay.ParameterName;

            DataTable dataTable = null;
            //**** CACHE QUERY RESULT ****
            MethodBase methodBase = MethodBase.GetCurrentMethod();
            StackTrace stackTrace = new StackTrace();
            string callerName = stackTrace.GetFrame(1).GetMethod().Name;
            string parameterKey =
                BaseCacheManager.BuildParameterKey(methodBase.GetParameters(),
                             curveQuery
                             + DataExtensionManager.BuildUniqueKey(lstParams));
            dataTable =
                RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("CurveInformations", callerName,
                                                                                      true, parameterKey);
            //**** END ****

            if (dataTable == null)
            {
                dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(curveQuery, lstParams);

                //**** CACHE QUERY RESULT ****
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("CurveInformations", callerName,
                                                                                 dataTable, parameterKey);
                //**** END 
            }

            // Only the first row is used when several curves match. An empty result makes Rows[0]
            // throw IndexOutOfRangeException.
            return CreateCurveInformations(dataTable.Rows[0]);
        }

        private static CurveInformations GetCurveInformations(FuseCurveParameter parameters)
        {
            List<IDbDataParameter> lstParams = new List<IDbDataParameter>();

            IDbDataParameter paramFuse = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("fuseIdParam",
                                                                                                      parameters.FuseId);
            lstParams.Add(paramFuse);

            string curveQuery =
                "SELECT distinct Curve.*" +
                " FROM Curve" +
                " INNER JOIN CurveToFuse ON (Curve.CurveId = CurveToFuse.CurveId)" +
                " WHERE FuseId = " + paramFuse.ParameterName;

            DataTable dataTable = null;
            //**** CACHE QUERY RESULT ****
            MethodBase methodBase = MethodBase.GetCurrentMethod();
            StackTrace stackTrace = new StackTrace();
            string callerName = stackTrace.GetFrame(1).GetMethod().Name;
            string parameterKey =
                BaseCacheManager.BuildParameterKey(methodBase.GetParameters(),
                             curveQuery
                             + DataExtensionManager.BuildUniqueKey(lstParams));
            dataTable =
                RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("CurveInformations", callerName,
                                                                                      true, parameterKey);
            //**** END ****

            if (dataTable == null)
            {
                dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(curveQuery, lstParams);

                //**** CACHE QUERY RESULT ****
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("CurveInformations", callerName,
                                                                                 dataTable, parameterKey);
                //**** END 
            }

            // Only the first row is used when several curves match. An empty result makes Rows[0]
            // throw IndexOutOfRangeException.
            return CreateCurveInformations(dataTable.Rows[0]);
        }

        private static CurveInformations GetCurveInformations(MVFuseCurveParameter parameters)
        {
            List<IDbDataParameter> lstParams = new List<IDbDataParameter>();

            IDbDataParameter paramFuse = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("fuseIdParam",
                                                                                                      parameters.FuseId);
            lstParams.Add(paramFuse);

            string curveQuery =
                "SELECT distinct Curve.*" +
                " FROM Curve" +
                " INNER JOIN CurveToMVFuse ON (Curve.CurveId = CurveToMVFuse.CurveId)" +
                " WHERE FuseId = " + paramFuse.ParameterName;

            DataTable dataTable = null;
            //**** CACHE QUERY RESULT ****
            MethodBase methodBase = MethodBase.GetCurrentMethod();
            StackTrace stackTrace = new StackTrace();
            string callerName = stackTrace.GetFrame(1).GetMethod().Name;
            string parameterKey =
                BaseCacheManager.BuildParameterKey(methodBase.GetParameters(),
                             curveQuery
                             + DataExtensionManager.BuildUniqueKey(lstParams));
            dataTable =
                RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("CurveInformations", callerName,
                                                                                      true, parameterKey);
            //**** END ****

            if (dataTable == null)
            {
                dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(curveQuery, lstParams);

                //**** CACHE QUERY RESULT ****
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("CurveInformations", callerName,
                                                                                 dataTable, parameterKey);
                //**** END 
            }

            // Only the first row is used when several curves match. An empty result makes Rows[0]
            // throw IndexOutOfRangeException.
            return CreateCurveInformations(dataTable.Rows[0]);
        }

        private static CurveInformations CreateCurveInformations(DataRow choosenCurveRow)
        {
            int curveId = (int)choosenCurveRow["CurveId"];
            // Enum.Parse throws ArgumentException when the stored CurveType or StorageType text is
            // not a member name.
            CurveType curveType = (CurveType)Enum.Parse(typeof(CurveType), (string)choosenCurveRow["CurveType"]);
            int minVoltage = (int)choosenCurveRow["VoltageMin"];
            int maxVoltage = (int)choosenCurveRow["VoltageMax"];
            CurveStorage storageType =
                (CurveStorage)Enum.Parse(typeof(CurveStorage), (string)choosenCurveRow["StorageType"]);
            // Relay and fuse queries do not select StartClass, so they report Any. A null database
            // value becomes an empty string through ToString().
            string startClass = ThermalRelayStartClass.Any.ToString();
            if (choosenCurveRow.Table.Columns.Contains("StartClass"))
            {
                //startClass column is only available for circuit breaker trip curves
                startClass = choosenCurveRow["StartClass"].ToString();
            }

            return new CurveInformations(curveId, curveType, minVoltage, maxVoltage,
                                         (string)choosenCurveRow["SettingType"], storageType, startClass);
        }

        private static DataTable GetCurveDatas(int curveId)
        {
            IDbDataParameter paramCurveId = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("CurveIdParam",
                                                                                                        curveId);
            List<IDbDataParameter> lstParams = new List<IDbDataParameter>();
            lstParams.Add(paramCurveId);

            // The ORDER BY is load-bearing. FindCurvePoint and FindCurveData detect fragment,
            // module and setting boundaries only by a change from the previous row, so rows of one
            // group must be adjacent.
            string query =
@"
SELECT 
setting.DataType,
setting.DataCode,
setting.CBBreakerIdList,
settingValue.PlugTypes, 
settingValue.Value, 
settingValue.ValueMin, 
settingValue.ValueMax, 
settingValue.Step, 
settingValue.Label, 
fragment.FragmentId,
fragment.FragmentIndex,
fragment.FragmentType,
fragment.FragmentCode,
fragment.FragmentModuleType,
fragment.FragmentModuleCode,
fragment.Disablable
FROM CurveFragment as fragment
INNER JOIN (CurveSetting as setting
INNER JOIN CurveSettingValue as settingValue on (setting.SettingId = settingValue.SettingId)
) on (fragment.fragmentId = setting.FragmentId)
WHERE setting.CurveId = " + paramCurveId.ParameterName + @"
ORDER BY fragment.FragmentIndex, fragment.FragmentModuleType, fragment.FragmentModuleCode, setting.DataType, settingvalue.PlugTypes, settingValue.Value, settingValue.ValueMin";

            DataTable dataTable = null;
            //**** CACHE QUERY RESULT ****
            MethodBase methodBase = MethodBase.GetCurrentMethod();
            StackTrace stackTrace = new StackTrace();
            string callerName = stackTrace.GetFrame(1).GetMethod().Name;
            string parameterKey =
                BaseCacheManager.BuildParameterKey(methodBase.GetParameters(),
                             query
                             + DataExtensionManager.BuildUniqueKey(lstParams));
            // This lookup shares the "DataArgosFragments" cache category with
            // GetTripUnitInformations. The keys still differ because they contain the query text.
            dataTable =
                RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("DataArgosFragments", callerName,
                                                                                      true, parameterKey);
            //**** END ****

            if (dataTable == null)
            {
                dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, lstParams);

                //**** CACHE QUERY RESULT ****
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("DataArgosFragments", callerName,
                                                                                 dataTable, parameterKey);
                //**** END 
            }

            return dataTable;
        }

        /// <summary>
        /// Builds a two-fragment curve from the coefficient rows: a Long equation fragment and a
        /// Short fragment made of vertical lines at the Im tolerance limits.
        /// </summary>
        private static CurveSolutionData FindCurveCoef(CircuitBreakerCurveParameter parameters, CurveInformations generalInformations)
        {
            //1. Setup curve solution
            CurveSolutionData curve = new CurveSolutionData();
            //1.1 Setup general informations
            curve.StorageType = CurveStorage.Coef;
            curve.CurveType = CurveType.Tripping;

            //2. Get description and values of the curve
            DataTable dataTable = GetCurveDatas(generalInformations.CurveId);
            if (dataTable.Rows.Count == 0)
            {
                // No curve according to TripUnit
                return null;
            }

            // Throws NotSupportedException when the trip unit has no 'Im-rel' single-value
            // setting, because the Im tolerance band cannot be derived without it.
            TripUnitInfos breakerInfos = GetTripUnitInformations(parameters.TripUnitId);

            // SettingType needs at least two ";" entries: [0] describes the long fragment and [1]
            // the short one. With a single entry, settings[1] throws IndexOutOfRangeException.
            string[] settings = generalInformations.SettingType.Split(";".ToCharArray());

                curve.Identifier = generalInformations.CurveId;
                EquationCurveDataFragment tripCurveFragment = new EquationCurveDataFragment();
                //Fragment definition
                tripCurveFragment.Type = CurveFragment.Long;
                tripCurveFragment.CanDisableFragment = false;
                curve.Fragments.Add(tripCurveFragment);

                    //setting type initialisation
                    string[] setting = settings[0].Split("-".ToCharArray());
                    tripCurveFragment.SettingType = new CurveSetting(setting[0]);
                    if (setting.Length > 1)
                    {
                        tripCurveFragment.IsCurvePointAbsolute = setting[1] == "abs";
                    }
                    if (setting.Length > 2)
                    {
                        tripCurveFragment.IsAdjustable = setting[2] == "R";
                    }
                    if (setting.Length > 3)
                    {
                        tripCurveFragment.IsSettingsAbsolute = setting[3] == "abs";
                    }

                    CurveFragmentModule calculationMultiplication = new CurveFragmentModule();
                    calculationMultiplication.Type = new CurveModule(String.Empty);

                    tripCurveFragment.Module.Add(calculationMultiplication);

                    // These factors are the low and high bounds of the long-time zone in multiples
                    // of the rating. Industrial trip units use 1.05/1.3 and others 1.15/1.45.
                    if (breakerInfos.IsIndustrial)
                    {
                        tripCurveFragment.LowIMinFactor = 1.05;
                        tripCurveFragment.HighIMinFactor = 1.3;
                    }
                    else
                    {
                        tripCurveFragment.LowIMinFactor = 1.15;
                        tripCurveFragment.HighIMinFactor = 1.45;
                    }
                    // The Im value is widened by the tolerance percentage. For example, Im = 10
                    // with Tolerance = 20 gives LowIMaxFactor 8 and HighIMaxFactor 12.
                    tripCurveFragment.LowIMaxFactor = breakerInfos.Im * (100 - breakerInfos.Tolerance) / 100;
                    tripCurveFragment.HighIMaxFactor = breakerInfos.Im * (100 + breakerInfos.Tolerance) / 100;
                    tripCurveFragment.Rating = breakerInfos.Rating;

                foreach (DataRow settingRow in dataTable.Rows)
                {
                    string dataType = (string)settingRow["DataType"];
                    // Every data row of a coefficient curve must be a "Coef..." type. A single
                    // other row aborts the whole curve.
                    if (!dataType.StartsWith("Coef", StringComparison.Ordinal))
                    {
                        throw new NotSupportedException("DataType of coef curves settings should be 'Coef...' !");
                    }
                    else
                    {
                        // Substring(4) removes "Coef", so "CoefLowA" sets LowA. Unknown suffixes
                        // are ignored, and a coefficient that never appears keeps its default.
                        string coefType = dataType.Substring(4);
                        // The unboxing cast throws InvalidCastException if Value is null in the
                        // database.
                        double coefValue = (double)settingRow["Value"];

                        switch (coefType)
                        {
                            case "LowA":
                                tripCurveFragment.LowA = coefValue;
                                break;
                            case "LowB":
                                tripCurveFragment.LowB = coefValue;
                                break;
                            case "LowC":
                                tripCurveFragment.LowC = coefValue;
                                break;
                            case "HighA":
                                tripCurveFragment.HighA = coefValue;
                                break;
                            case "HighB":
                                tripCurveFragment.HighB = coefValue;
                                break;
                            case "HighC":
                                tripCurveFragment.HighC = coefValue;
                                break;
                            default:
                                // Just pass
                                break;
                        }
                    }
                }


                // I2t on
                CurveDataFragment shortCurveFragment = new CurveDataFragment();
                //Fragment definition
                shortCurveFragment.Type = CurveFragment.Short;
                shortCurveFragment.CanDisableFragment = false;
                curve.Fragments.Add(shortCurveFragment);
                    
                    //setting type initialisation
                    setting = settings[1].Split("-".ToCharArray());
                    shortCurveFragment.SettingType = new CurveSetting(setting[0]);
                    if (setting.Length > 1)
                    {
                        shortCurveFragment.IsCurvePointAbsolute = setting[1] == "abs";
                    }
                    if (setting.Length > 2)
                    {
                        shortCurveFragment.IsAdjustable = setting[2] == "R";
                    }
                    if (setting.Length > 3)
                    {
                        shortCurveFragment.IsSettingsAbsolute = setting[3] == "abs";
                    }

                    CurveFragmentModule calculationSelection = new CurveFragmentModule();
                    calculationSelection.Type = new CurveModule(String.Empty);

                    shortCurveFragment.Module.Add(calculationSelection);
                    shortCurveFragment.PointsMin = new List<CurvePoint>();
                    // The min boundary is a vertical line at LowIMaxFactor from 10000 s down to
                    // 0.01 s. The max boundary below does the same at HighIMaxFactor.
                    CurvePoint pointMin0 = new CurvePoint(tripCurveFragment.LowIMaxFactor, 10000);
                    pointMin0.Type = CurveFragment.Short;
                    shortCurveFragment.PointsMin.Add(pointMin0);
                    CurvePoint pointMin1 = new CurvePoint(tripCurveFragment.LowIMaxFactor, 0.01);
                    pointMin1.Type = CurveFragment.Short;
                    shortCurveFragment.PointsMin.Add(pointMin1);

                    shortCurveFragment.PointsMax = new List<CurvePoint>();
                    CurvePoint pointMax0 = new CurvePoint(tripCurveFragment.HighIMaxFactor, 10000);
                    pointMax0.Type = CurveFragment.Short;
                    shortCurveFragment.PointsMax.Add(pointMax0);
                    CurvePoint pointMax1 = new CurvePoint(tripCurveFragment.HighIMaxFactor, 0.01);
                    pointMax1.Type = CurveFragment.Short;
                    shortCurveFragment.PointsMax.Add(pointMax1);


            return curve;
        }

        private static TripUnitInfos GetTripUnitInformations(int tripUnitId)
        {
            //1. Get description and values of the curve
            IDbDataParameter paramTripUnit = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("CBTripUnitIdParam",
                                                                                                        tripUnitId);
            List<IDbDataParameter> lstParams = new List<IDbDataParameter>();
            lstParams.Add(paramTripUnit);

            const string query =
@"
select distinct
CBTripUnit.rating, tolerance, Industrial, Value1 
from (
CBTripUnit 
INNER JOIN (CircuitBreaker as cb
INNER JOIN CBBreaker as breaker on (cb.CBBReakerId = breaker.CBBReakerId)
) on (cb.CBTripUnitId = CBTripUnit.CBTripUnitId)
)
Left Join DeviceSetting on (CBTripUnit.CBTripUnitId = DeviceSetting.CBTripUnitId) 
where CBTripUnit.CBTripUnitId = ? and SettingType='Im-rel' and SettingValueType='1'
";

            DataTable dataTable = null;
            //**** CACHE QUERY RESULT ****
            MethodBase methodBase = MethodBase.GetCurrentMethod();
            StackTrace stackTrace = new StackTrace();
            string callerName = stackTrace.GetFrame(1).GetMethod().Name;
            string parameterKey =
                BaseCacheManager.BuildParameterKey(methodBase.GetParameters(),
                             query
                             + DataExtensionManager.BuildUniqueKey(lstParams));
            dataTable =
                RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("DataArgosFragments", callerName,
                                                                                      true, parameterKey);
            //**** END ****

            if (dataTable == null)
            {
                dataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, lstParams);

                //**** CACHE QUERY RESULT ****
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("DataArgosFragments", callerName,
                                                                                 dataTable, parameterKey);
                //**** END 
            }

            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                throw new NotSupportedException("Could not read trip unit informations (Trip unit id = " + tripUnitId + ") !");
            }

            TripUnitInfos retInfos = new TripUnitInfos();

            // Only one row expected
            DataRow row = dataTable.Rows[0];
                    
            retInfos.Rating = System.Convert.ToDouble(row["rating"], CultureInfo.InvariantCulture);
            retInfos.Tolerance = System.Convert.ToInt32(row["tolerance"], CultureInfo.InvariantCulture);
            retInfos.IsIndustrial = System.Convert.ToBoolean(row["Industrial"], CultureInfo.InvariantCulture);
            retInfos.Im = System.Convert.ToDouble(row["Value1"], CultureInfo.InvariantCulture);

            return retInfos;
        }


        /// <summary>
        /// Rows are grouped into fragments by consecutive FragmentId. Each DataType "Xn"/"Yn" row
        /// fills coordinate n of point n. ValueMin goes to the min curve and ValueMax to the max
        /// curve.
        /// </summary>
        private static CurveSolutionData FindCurvePoint(CurveInformations generalInformations)
        {
            //1. Setup curve solution
            CurveSolutionData curve = new CurveSolutionData();
            //1.1 Setup general informations
            curve.StorageType = CurveStorage.Point;
            curve.CurveType = CurveType.Tripping;

            //2. Get description and values of the curve
            DataTable dataTable = GetCurveDatas(generalInformations.CurveId);
            if (dataTable.Rows.Count == 0)
            {
                // No curve according to TripUnit
                return null;
            }

            string[] settings = new string[0];
            int previousFragmentId = -1;
            string previousFragmentType = "";
            string previousFragmentCode = "";
            // Never changed below, so point-curve fragments are never marked as disablable.
            Boolean canFragmentBeDisabled = false;
            string previousModuleType = "";
            string previousModuleCode = "";
            int fragmentIndex = -1;

            List<CurvePoint> points = new List<CurvePoint>();
            List<CurvePoint> pointsMax = new List<CurvePoint>();
            bool isFirstTime = true;

            CurveDataFragment dataFragment = null;

            settings = generalInformations.SettingType.Split(";".ToCharArray());

                curve.Identifier = generalInformations.CurveId;

                //For each Row in DataTable
                foreach (DataRow settingRow in dataTable.Rows)
                {
                    //if we are switching to another fragment, we add the fragment...
                    if (previousFragmentId != (int)settingRow["FragmentId"])
                    {
                        // Add previous fragment information if exist
                        if (!isFirstTime)
                        {
                            dataFragment = new CurveDataFragment();
                            dataFragment.Type =
                                (CurveFragment)Enum.Parse(typeof(CurveFragment), previousFragmentType);
                            if (previousFragmentCode.Length > 0)
                            {
                                dataFragment.Code = new CurveFragmentCode(previousFragmentCode);
                            }
                            dataFragment.CanDisableFragment = canFragmentBeDisabled;

                            CurveFragmentModule calculationMethod = new CurveFragmentModule();
                            calculationMethod.Type = new CurveModule(previousModuleType);
                            if (previousModuleCode.Length > 0)
                            {
                                calculationMethod.Code = new CurveFragmentModuleCode(previousModuleCode);
                            }
                            dataFragment.Module.Add(calculationMethod);

                            // FragmentIndex is matched against the position among non-empty
                            // SettingType entries. For example, with "Ir-rel;;Im-rel",
                            // FragmentIndex 1 takes "Im-rel", because the empty entry is skipped
                            // and not counted.
                            int settingsIndex = 0;
                            for (int i = 0; i < settings.Length; i++)
                            {
                                if (settings[i].Length == 0)
                                {
                                    continue;
                                }

                                if (settingsIndex == fragmentIndex)
                                {
                                    string[] setting = settings[i].Split("-".ToCharArray());
                                    dataFragment.SettingType = new CurveSetting(setting[0]);
                                    if (setting.Length > 1)
                                    {
                                        dataFragment.IsCurvePointAbsolute = setting[1] == "abs";
                                    }
                                    if (setting.Length > 2)
                                    {
                                        dataFragment.IsAdjustable = setting[2] == "R";
                                    }
                                    if (setting.Length > 3)
                                    {
                                        dataFragment.IsSettingsAbsolute = setting[3] == "abs";
                                    }
                                    break;
                                }

                                settingsIndex++;
                            }

                            // Copies are stored, and fresh lists are started next, so later rows
                            // cannot alter a closed fragment.
                            dataFragment.PointsMin = new List<CurvePoint>(points);
                            dataFragment.PointsMax = new List<CurvePoint>(pointsMax);

                            curve.Fragments.Add(dataFragment);
                            points = new List<CurvePoint>();
                            pointsMax = new List<CurvePoint>();
                        }
                    }

                    //we read informations about setting and check if it exists in fragment
                    //if it doesn’t exists we create a setting and add to curve solution
                    int dataTypeIndex = Int32.Parse(((string)settingRow["DataType"]).Substring(1), CultureInfo.InvariantCulture);
                    // A point is created only when its index equals the current count. This
                    // requires the indices of a fragment to arrive as 0, 1, 2… with X and Y rows
                    // of the same point adjacent. An index further ahead than the count makes
                    // points[dataTypeIndex] throw.
                    if (dataTypeIndex == points.Count)
                    {
                        points.Add(new CurvePoint());
                        pointsMax.Add(new CurvePoint());
                        if (settingRow["FragmentType"] != DBNull.Value)
                        {
                            CurveFragment frag =
                            (CurveFragment)Enum.Parse(typeof(CurveFragment), (string)settingRow["FragmentType"]);
                            points[dataTypeIndex].Type = frag;
                            pointsMax[dataTypeIndex].Type = frag;
                        }
                    }

                //we read a point and put it into solution

                double xmin = (double)settingRow["ValueMin"];
                double xmax = (double)settingRow["ValueMax"];
                if (((string)settingRow["DataType"]).StartsWith("X", StringComparison.Ordinal))
                {
                    points[dataTypeIndex].PointX = xmin;
                    pointsMax[dataTypeIndex].PointX = xmax;
                }
                else if (((string)settingRow["DataType"]).StartsWith("Y", StringComparison.Ordinal))
                {
                    points[dataTypeIndex].PointY = xmin;
                    pointsMax[dataTypeIndex].PointY = xmax;
                    //We already know all informations about point, we can switch to next DataRow !
                }
                else
                {
                    throw new NotSupportedException();
                }

                    //We must save previous fragment informations
                    previousFragmentType = (string)settingRow["FragmentType"];
                    previousFragmentCode = settingRow["FragmentCode"].ToString();
                    previousFragmentId = (int)settingRow["FragmentId"];
                    previousModuleType = (string)settingRow["FragmentModuleType"];
                    previousModuleCode = settingRow["FragmentModuleCode"].ToString();
                    fragmentIndex = (int)settingRow["FragmentIndex"];
                    isFirstTime = false;
                }
            //We have to add the last fragment manually
            if (!isFirstTime)
            {
                dataFragment = new CurveDataFragment();
                dataFragment.Type =
                    (CurveFragment)Enum.Parse(typeof(CurveFragment), previousFragmentType);
                if (previousFragmentCode.Length > 0)
                {
                    dataFragment.Code = new CurveFragmentCode(previousFragmentCode);
                }
                dataFragment.CanDisableFragment = canFragmentBeDisabled;

                CurveFragmentModule calculationMethod = new CurveFragmentModule();
                calculationMethod.Type = new CurveModule(previousModuleType);
                if (previousModuleCode.Length > 0)
                {
                    calculationMethod.Code = new CurveFragmentModuleCode(previousModuleCode);
                }

                dataFragment.Module.Add(calculationMethod);

                int settingsIndex = 0;
                for (int i = 0; i < settings.Length; i++)
                {
                    if (settings[i].Length == 0)
                    {
                        continue;
                    }

                    if (settingsIndex == fragmentIndex)
                    {
                        string[] setting = settings[i].Split("-".ToCharArray());
                        dataFragment.SettingType = new CurveSetting(setting[0]);
                        if (setting.Length > 1)
                        {
                            dataFragment.IsCurvePointAbsolute = setting[1] == "abs";
                        }
                        if (setting.Length > 2)
                        {
                            dataFragment.IsAdjustable = setting[2] == "R";
                        }
                        if (setting.Length > 3)
                        {
                            dataFragment.IsSettingsAbsolute = setting[3] == "abs";
                        }
                        break;
                    }

                    settingsIndex++;
                }

                dataFragment.PointsMin = new List<CurvePoint>(points);
                dataFragment.PointsMax = new List<CurvePoint>(pointsMax);

                curve.Fragments.Add(dataFragment);
            }
            return curve;
        }

        /// <summary>
        /// Builds a data curve by grouping the sorted rows into fragments, then modules
        /// (FragmentModuleType), then settings (DataType). A group is saved when a higher-level key
        /// changes, and the last group is saved after the loop.
        /// </summary>
        private static CurveSolutionData FindCurveData(CircuitBreakerCurveParameter parameters, CurveInformations generalInformations)
        {
            //1. Get description and values of the curve
            DataTable dataTable = GetCurveDatas(generalInformations.CurveId);
            if (dataTable.Rows.Count == 0)
            {
                // No curve according to TripUnit
                return null;
            }

            //1. Setup curve solution
            CurveSolutionData curve = new CurveSolutionData();
            //1.1 Setup general informations
            curve.StorageType = CurveStorage.Data;
            curve.CurveType = CurveType.Tripping;

            //2. Read fragment and setting descriptions and values

            //2.1 Setup of control variables to know if the there is a change in a greater element
            string previousFragment = "undef"; //It’s a fragment type (Long, Short, Instantanious)
            string previousCalculationModule = "undef";
            string previousSetting = "undef";

            //2.2 Create variables to temporarily store about settings
            List<double> values = new List<double>();
            List<string> labels = new List<string>();
            List<double> tInfMinList = new List<double>(); //This will store all temporary tInf values
            List<double> tSupMinList = new List<double>(); //This will store all temporary tSup values

            //2.3 Create main variables to store data
            CurveDataFragment dataFragment = new CurveDataFragment();
            CurveFragmentModule calculationMethod = new CurveFragmentModule();
            CurveModuleData setting = new CurveModuleData();
            bool isFirstTime = true;

            //2.4 Create variable to store settings common to all methods,algorithms and fragments..
            CurveFragmentModule settingsSameAll = new CurveFragmentModule();

            string[] settings = generalInformations.SettingType.Split(";".ToCharArray());

            curve.Identifier = generalInformations.CurveId;

            //2.5 Loop on a DataTable that contains query results
            for (int currentRow = 0; currentRow < dataTable.Rows.Count; currentRow++)
            {
                DataRow settingRow = dataTable.Rows[currentRow];

                // With a plug type set, rows with a non-empty PlugTypes list are kept only when
                // that list contains the plug type. The match uses Contains on the text, not exact
                // tokens. Rows with an empty or null PlugTypes apply to every plug.
                if (!String.IsNullOrEmpty(parameters.PlugType))
                {
                    //group USES to include settings that use plugs only.
                    string curveSettingPlugTypes = String.Empty;
                    if (settingRow["PlugTypes"] != DBNull.Value)
                    {
                        curveSettingPlugTypes = (string) settingRow["PlugTypes"];
                    }
                    if (!String.IsNullOrEmpty(curveSettingPlugTypes) && !curveSettingPlugTypes.Contains(parameters.PlugType))
                    {
                        continue;
                    }
                }

                //we check that the setting is authorized for choosen circuit breaker
                if (settingRow["CBBreakerIdList"] != DBNull.Value)
                {
                    string stringCBBreakerIdList = ((string) settingRow["CBBreakerIdList"]).Trim();
                    if (!string.IsNullOrEmpty(stringCBBreakerIdList))
                    {
                        bool validbreaker = true;
                        string[] cbBreakerIdList = stringCBBreakerIdList.Split(";".ToCharArray());
                        foreach (string cbBreakerId in cbBreakerIdList)
                        {
                            string breakerid = cbBreakerId.Trim();
                            if (!string.IsNullOrEmpty(breakerid))
                            {
                                if (Int32.Parse(breakerid, CultureInfo.InvariantCulture) == parameters.BreakerId)
                                {
                                    validbreaker = false;
                                    break;
                                }
                            }
                        }

                        if (validbreaker)
                        {
                            continue;
                        }
                    }
                }

                //2.5.1 For particular fragment types
                if ((string) settingRow["FragmentType"] == CurveFragment.AllFragments.ToString())
                {
                    //2.5.1.1 Just add all values
                    List<double> commonValues = new List<double>();
                    List<string> commonLabels = new List<string>();
                    List<double> commonTInfList = new List<double>();
                    List<double> commonTSupList = new List<double>();
                    extractValues(commonValues, settingRow, commonTInfList, commonTSupList);
                    extractLabels(commonLabels, settingRow);

                    //2.5.1.2 Manage multiple values
                    DataRow nextRow = currentRow + 1 < dataTable.Rows.Count ? dataTable.Rows[currentRow + 1] : null;
                    while (nextRow != null &&
                           ((string) nextRow["FragmentType"] == (string) settingRow["FragmentType"]) &&
                           ((string) nextRow["FragmentModuleType"] == (string) settingRow["FragmentModuleType"]) &&
                           ((string) nextRow["DataType"] == (string) settingRow["DataType"]))
                    {
                        currentRow++;

                        settingRow = dataTable.Rows[currentRow];
                        nextRow = currentRow + 1 < dataTable.Rows.Count ? dataTable.Rows[currentRow + 1] : null;

                        extractValues(commonValues, settingRow, commonTInfList, commonTSupList);
                        extractLabels(commonLabels, settingRow);
                    }

                    //2.5.1.3 We can jump to next setting !
                    CurveModuleData newSetting = new CurveModuleData();
                    if (settingRow["DataCode"] != DBNull.Value)
                    {
                        newSetting.Code = new CurveDataCode((string) settingRow["DataCode"]);
                    }
                    newSetting.Type = new CurveData((string) settingRow["DataType"]);

                        if (settingRow["Step"] != DBNull.Value)
                        {
                            newSetting.Value = CurveValueType.Step;
                        }
                        else
                        {
                            newSetting.Value = CurveValueType.Value;
                        }

                    newSetting.AddValues(commonValues, new List<string>());
                    curve.CommonDataForAllFragments.Add(newSetting);
                }
                else
                {
                    //2.5.2 We detect the change for fragment, save all and then create a new module
                    if (previousFragment != (string) settingRow["FragmentType"] && !isFirstTime)
                    {
                        //save the old one
                        setting.AddValues(values, labels);
                        //check if it is a tInf tSup value.
                        //Label are not inserted at cell base in database - we assume here we have one array of label for all rows
                        if (setting.Type.DataType == "T" && tSupMinList.Count > 0
                            && tSupMinList.Count == tInfMinList.Count)
                        {
                            setting.AddTInfTSupValues(tInfMinList, tSupMinList);

                            //Reset TInf and TSup values ready for next setting value
                            tInfMinList = new List<double>();
                            tSupMinList = new List<double>();
                        }
                        calculationMethod.Data.Add(setting);

                        //add module to fragment
                        dataFragment.Module.Add(calculationMethod);

                        //look for Im-rel, Im-abs, Ir-rel, Ir-abs, Ii-rel or Ii-abs
                        int settingsIndex = 0;
                        for (int i = 0; i < settings.Length; i++)
                        {
                            if (settings[i].Length == 0)
                            {
                                continue;
                            }

                            if (settingsIndex == curve.Fragments.Count)
                            {
                                string[] fragSetting = settings[i].Split("-".ToCharArray());
                                dataFragment.SettingType = new CurveSetting(fragSetting[0]);
                                if (fragSetting.Length > 1)
                                {
                                    dataFragment.IsCurvePointAbsolute = fragSetting[1] == "abs";
                                }
                                if (fragSetting.Length > 2)
                                {
                                    dataFragment.IsAdjustable = fragSetting[2] == "R";
                                }
                                if (fragSetting.Length > 3)
                                {
                                    dataFragment.IsSettingsAbsolute = fragSetting[3] == "abs";
                                }
                                break;
                            }

                            settingsIndex++;
                        }

                        //add fragment to curve
                        curve.Fragments.Add(dataFragment);

                        // Settings without a module type, collected in settingsSameAll, are copied
                        // into every module of the fragment just closed. They are therefore only
                        // applied to modules that exist at this point.
                        AddCommonFragment(dataFragment, settingsSameAll);
                        //reset to start manage with a new fragment
                        dataFragment = new CurveDataFragment();
                        calculationMethod = new CurveFragmentModule();
                        values = new List<double>();
                        labels = new List<string>();
                        tInfMinList = new List<double>();
                        tSupMinList = new List<double>();
                        setting = new CurveModuleData();
                        settingsSameAll = new CurveFragmentModule();
                    }
                    else if ((previousCalculationModule != (string) settingRow["FragmentModuleType"]) && !isFirstTime)
                    {
                        //save the old one
                        setting.AddValues(values, labels);
                        //check if it is a tInf tSup value.
                        //Label are not inserted at cell base in database - we assume here we have one array of label for all rows
                        if (setting.Type.DataType == "T" && tSupMinList.Count > 0
                            && tSupMinList.Count == tInfMinList.Count)
                        {
                            setting.AddTInfTSupValues(tInfMinList, tSupMinList);

                            //Reset TInf and TSup values ready for next setting value
                            tInfMinList = new List<double>();
                            tSupMinList = new List<double>();
                        }
                        // An empty module type marks settings shared by all modules of the
                        // fragment. They are not added as a module of their own.
                        if (String.IsNullOrEmpty(previousCalculationModule))
                        {
                            settingsSameAll.Data.Add(setting);
                        }
                        else
                        {
                            calculationMethod.Data.Add(setting);

                            //add module to fragment
                            dataFragment.Module.Add(calculationMethod);
                        }
                        //reset to start manage with a new Module
                        calculationMethod = new CurveFragmentModule();
                        values = new List<double>();
                        labels = new List<string>();
                        tInfMinList = new List<double>();
                        tSupMinList = new List<double>();
                        setting = new CurveModuleData();
                    }
                    else if ((previousSetting != (string) settingRow["DataType"]) && !isFirstTime)
                    {
                        //save the old setting
                        setting.AddValues(values, labels);
                        //check if it is a tInf tSup value.
                        //Label are not inserted at cell base in database - we assume here we have one array of label for all rows
                        if (setting.Type.DataType == "T" && tSupMinList.Count > 0
                            && tSupMinList.Count == tInfMinList.Count)
                        {
                            setting.AddTInfTSupValues(tInfMinList, tSupMinList);

                            //Reset TInf and TSup values ready for next setting value
                            tInfMinList = new List<double>();
                            tSupMinList = new List<double>();
                        }
                        if (String.IsNullOrEmpty(previousCalculationModule))
                        {
                            settingsSameAll.Data.Add(setting);
                        }
                        else
                        {
                            calculationMethod.Data.Add(setting);
                        }
                        //reset to start manage with a new Module
                        values = new List<double>();
                        labels = new List<string>();
                        setting = new CurveModuleData();
                    }

                    //2.5.3 Store static values and read values
                    string fragmentType = (string) settingRow["FragmentType"];
                    dataFragment.Type =
                        (CurveFragment)Enum.Parse(typeof(CurveFragment), fragmentType);
                    previousFragment = fragmentType;
                    // The unboxing cast requires Disablable to be a non-null boolean column.
                    dataFragment.CanDisableFragment = (bool) settingRow["Disablable"];
                    if (settingRow["FragmentCode"] != DBNull.Value)
                    {
                        dataFragment.Code = new CurveFragmentCode((string) settingRow["FragmentCode"]);
                    }

                    calculationMethod.Type = new CurveModule((string) settingRow["FragmentModuleType"]);
                    previousCalculationModule = (string) settingRow["FragmentModuleType"];
                    if (settingRow["FragmentModuleCode"] != DBNull.Value)
                    {
                        calculationMethod.Code = new CurveFragmentModuleCode((string) settingRow["FragmentModuleCode"]);
                    }

                    setting.Type = new CurveData((string) settingRow["DataType"]);
                    previousSetting = setting.Type.DataType;
                    if (settingRow["DataCode"] != DBNull.Value)
                    {
                        setting.Code = new CurveDataCode((string) settingRow["DataCode"]);
                    }

                    extractValues(values, settingRow, tInfMinList, tSupMinList);
                    extractLabels(labels, settingRow);

                    if (settingRow["Step"] != DBNull.Value)
                    {
                        setting.Value = CurveValueType.Step;
                    }
                    else
                    {
                        setting.Value = CurveValueType.Value;
                    }

                    isFirstTime = false;
                }
            }

            //When the loop is finished, we must store all temporary values
            setting.AddValues(values, labels);
            //check if it is a tInf tSup value.
            //Label are not inserted at cell base in database - we assume here we have one array of label for all rows
            if (setting.Type.DataType == "T" && tSupMinList.Count > 0
                && tSupMinList.Count == tInfMinList.Count)
            {
                setting.AddTInfTSupValues(tInfMinList, tSupMinList);

                //Reset TInf and TSup values ready for next setting value
                tInfMinList = new List<double>();
                tSupMinList = new List<double>();
            }
            // The last setting is always added to a module, even when its module type is empty. In
            // that case it does not go into settingsSameAll as it does at the boundaries above.
            calculationMethod.Data.Add(setting);

                //add module to fragment
                dataFragment.Module.Add(calculationMethod);

                //look for Im-rel, Im-abs, Ir-rel, Ir-abs, Ii-rel or Ii-abs
                int settingsIndex2 = 0;
                for (int i = 0; i < settings.Length; i++)
                {
                    if (settings[i].Length == 0)
                    {
                        continue;
                    }

                    if (settingsIndex2 == curve.Fragments.Count)
                    {
                        string[] fragSetting = settings[i].Split("-".ToCharArray());
                        dataFragment.SettingType = new CurveSetting(fragSetting[0]);
                        if (fragSetting.Length > 1)
                        {
                            dataFragment.IsCurvePointAbsolute = fragSetting[1] == "abs";
                        }
                        if (fragSetting.Length > 2)
                        {
                            dataFragment.IsAdjustable = fragSetting[2] == "R";
                        }
                        if (fragSetting.Length > 3)
                        {
                            dataFragment.IsSettingsAbsolute = fragSetting[3] == "abs";
                        }
                        break;
                    }

                    settingsIndex2++;
                }

            //Add the last fragment
            curve.Fragments.Add(dataFragment);
            AddCommonFragment(dataFragment, settingsSameAll);

            // Sorting happens after every fragment is built, and only on sortable settings.
            SortValues(curve);

            return curve;
        }

        /// <summary>
        /// Empty or null labels are skipped, so the label list can be shorter than the value list.
        /// </summary>
        private static void extractLabels(List<string> labels, DataRow settingRow)
        {
            object labelFromDb = settingRow["Label"];
            if (labelFromDb != DBNull.Value && !String.IsNullOrEmpty((string) labelFromDb))
            {
                labels.Add((string)labelFromDb);
            }
        }

        /// <summary>
        /// Step rows add [ValueMin, ValueMax, Step]. Rows without Value add [ValueMin, ValueMax].
        /// Rows with Value add that value, and when ValueMin is present also add ValueMin/ValueMax
        /// to the two tolerance lists. The fourth parameter receives the ValueMax list.
        /// </summary>
        private static void extractValues(List<double> values, DataRow settingRow, List<double> tInfMinCollection, List<double> tInfMaxCollection)
        {
            if (settingRow["Step"] != DBNull.Value)
            {
                values.Add((double)settingRow["ValueMin"]);
                values.Add((double)settingRow["ValueMax"]);
                values.Add((double)settingRow["Step"]);
                return;
            }

            if (settingRow["Value"] == DBNull.Value)
            {
                values.Add((double)settingRow["ValueMin"]);
                values.Add((double)settingRow["ValueMax"]);
            }
            else
            {
                values.Add((double)settingRow["Value"]);
                if (settingRow["ValueMin"] != DBNull.Value)
                {
                    // A Value with ValueMin but no ValueMax would break the pairing of the two
                    // tolerance lists, so the data is rejected.
                    if (settingRow["ValueMax"] == DBNull.Value)
                    {
                        throw new CorruptedDatabaseRuntimeDataException("The curve data seems to be corrupted!");
                    }

                    tInfMinCollection.Add((double)settingRow["ValueMin"]);
                    tInfMaxCollection.Add((double)settingRow["ValueMax"]);
                }
            }
        }

        /// <summary>
        /// Shared settings are the same object instances in every module. A change through one
        /// module is therefore seen by all of them.
        /// </summary>
        private static void AddCommonFragment(CurveDataFragment dataFragment, CurveFragmentModule commonFragmentModule)
        {
            if (commonFragmentModule.Data.Count > 0)
            {
                foreach (CurveFragmentModule module in dataFragment.Module)
                {
                    foreach (CurveModuleData data in commonFragmentModule.Data)
                    {
                        //Add all settings 
                        module.Data.Add(data);
                    }
                }
            }
        }

        private static void SortValues(CurveSolutionData solution)
        {
            foreach (CurveDataFragment fragment in solution.Fragments)
            {
                foreach (CurveFragmentModule module in fragment.Module)
                {
                    foreach (CurveModuleData data in module.Data)
                    {
                        // Step data holds min, max and step in positional order, and PTx/PTy hold
                        // paired coordinates. Sorting either of them would break the meaning of
                        // the positions.
                        if (data.Value != CurveValueType.Step 
                        && data.Type.DataType != "PTx" 
                        && data.Type.DataType != "PTy")
                        {
                            data.SortValues();
                        }
                    }
                }
            }
        }

        private static CurveSolutionData FindCurveArgos(ArgosCurveParameters parameters)
        {
            CurveArgos calculator;
            // The first setting entry selects the calculator. Any value other than "Distrib" or
            // "Motor" is refused.
            if (parameters.SettingType.Setting == "Distrib")
            {
                calculator = new DistribCurveArgos();
            }
            else if (parameters.SettingType.Setting == "Motor")
            {
                calculator = new MotorCurveArgos();
            }
            else
            {
                throw new InvalidOperationException("Unable to determine if Distrib or Motor for call Argos dll");
            }

            CurveSolutionData solution;
            // Explicit settings, when present, take precedence. Otherwise only the long-fragment
            // flag is passed to the calculator.
            if (parameters.Settings != null)
            {
                //***Utilisé par CURFORM***
                solution = calculator.GetCurveArgos(parameters.TripUnitDesignation, parameters.TripUnitRating, parameters.Settings);
            }
            else
            {
                //***Utilisé par OSMOSE***
                solution = calculator.GetCurveArgos(parameters.TripUnitDesignation, parameters.TripUnitRating, parameters.HasLongFragment);
            }
            
            // These are set after the calculator returns, so they override whatever it put in the
            // solution.
            solution.CurveType = CurveType.Tripping;
            solution.StorageType = CurveStorage.Argos;
            solution.SettingType = parameters.SettingType;

            return solution;
        }

        /// <summary>
        /// Merges the stored device settings into the curve's fragments. Consecutive settings with
        /// the same SettingType form one module with one setting. Fragments missing from the curve
        /// are created by GetDataFragment.
        /// </summary>
        private static void AddSettingToFragments(ref CurveSolutionData curveSolution, int breakerId, int tripUnitId)
        {
            // Get settings
            DeviceSettingCollection settingCollection = GetCircuitBreakerSettings(breakerId, tripUnitId);

            // Initialize
            string previousSettingType = "";
            CurveFragmentModule curveFragmentMethod = null;
            CurveModuleData curveSetting = null;
            CurveDataFragment fragment = null;

            // Affect DeviceSettings to curve
            foreach (DeviceSetting setting in settingCollection.Settings)
            {
                // Grouping relies on settings of one type being consecutive in the collection. The
                // pending group is attached to the fragment resolved for its own type before
                // fragment is reassigned below.
                if (setting.SettingType != previousSettingType)
                {
                    // Regroup device settings which have the same settingType
                    if (curveSetting != null)
                    {
                        curveFragmentMethod.Data.Add(curveSetting);
                    }
                    curveSetting = new CurveModuleData();

                    if (curveFragmentMethod != null)
                    {
                        fragment.Module.Add(curveFragmentMethod);
                    }
                    curveFragmentMethod = new CurveFragmentModule();

                    previousSettingType = setting.SettingType;
                }

                switch (setting.SettingType)
                {
                    case "Tm off":
                        curveSetting.Type = new CurveData("TmOff");
                        fragment = GetDataFragment(curveSolution.Fragments, CurveFragment.Short);
                        break;
                    case "Tm on":
                        curveSetting.Type = new CurveData("TmOn");
                        fragment = GetDataFragment(curveSolution.Fragments, CurveFragment.Short);
                        break;
                    case "Im-rat":
                    case "Im-abs":
                    case "Im-rel":
                        curveSetting.Type = new CurveData("K");
                        fragment = GetDataFragment(curveSolution.Fragments, CurveFragment.Short);
                        break;
                    case "Tr":
                        curveSetting.Type = new CurveData("T");
                        fragment = GetDataFragment(curveSolution.Fragments, CurveFragment.Long);
                        break;
                    case "I0-abs":
                    case "I0-rel":
                        curveSetting.Type = new CurveData("K0");
                        fragment = GetDataFragment(curveSolution.Fragments, CurveFragment.Long);
                        break;
                    case "Ir-rel":
                    case "Ir-abs":
                        curveSetting.Type = new CurveData("K");
                        fragment = GetDataFragment(curveSolution.Fragments, CurveFragment.Long);
                        break;
                    case "Tc":
                        curveSetting.Type = new CurveData("T");
                        fragment = GetDataFragment(curveSolution.Fragments, CurveFragment.Inst);
                        break;
                    case "Ii-abs":
                    case "Ii-rel":
                        curveSetting.Type = new CurveData("K");
                        fragment = GetDataFragment(curveSolution.Fragments, CurveFragment.Inst);
                        break;
                    // Unknown setting types are dropped. Clearing both references keeps them from
                    // being attached at the next type change or after the loop, while a group
                    // closed before this point stays attached.
                    default:
                        curveSetting = null;
                        curveFragmentMethod = null;
                        continue;
                }

                curveSetting.Value = setting.SettingValueType;

                // in order to address plugs
                if (setting.Values.Count > 0)
                {
                    // The code is the part before the first "-", so "Im-rel" becomes "Im" and "Tr"
                    // stays "Tr".
                    string codeName = setting.SettingType;
                    if (codeName.Contains("-"))
                    {
                        codeName = codeName.Substring(0, codeName.IndexOf("-",StringComparison.Ordinal));
                    }
                    curveSetting.Code = new CurveDataCode(codeName);
                }

                // NaN marks a setting without fine adjustment, as set in
                // GetCircuitBreakerSettings.
                if (!Double.IsNaN(setting.ThinSetting))
                {
                    curveSetting.ThinSetting = setting.ThinSetting;
                    curveSetting.ThinSettingMinimum = setting.MinimumThinSetting;
                }

                // Values already on the setting come first, then the device values, so repeated
                // rows of one type accumulate in order.
                List<double> values = new List<double>();
                if (curveSetting.Num != null)
                {
                    values.AddRange(curveSetting.Num);
                }
                values.AddRange(setting.Values);

                curveSetting.AddValues(values, new List<string>());
            }
            if (curveSetting != null && curveFragmentMethod != null)
            {
                curveFragmentMethod.Data.Add(curveSetting);
                fragment.Module.Add(curveFragmentMethod);
            }
        }

        /// <summary>
        /// Returns the settings of a trip unit that apply to the breaker. Results are cached under
        /// "breakerId|tripUnitId", for example "12|34", until the next DatabaseOpened event.
        /// </summary>
        internal static DeviceSettingCollection GetCircuitBreakerSettings(int breakerId, int tripUnitId)
        {
            DeviceSettingCollection retCol;

            string key = breakerId.ToString(CultureInfo.InvariantCulture) + "|" +
                         tripUnitId.ToString(CultureInfo.InvariantCulture);
            if (!deviceSettingsCache.TryGetValue(key, out retCol))
            {
                List<IDbDataParameter> lstParams = new List<IDbDataParameter>();

                IDbDataParameter paramTripUnit =
                    RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("tripUnitIdParam", tripUnitId);
                lstParams.Add(paramTripUnit);
                IDbDataParameter paramBreaker =
                    RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("breakerIdParam", breakerId);
                lstParams.Add(paramBreaker);

                // The query filters only by trip unit. Breaker applicability is decided per row
                // below.
                string query = string.Format("SELECT DeviceSetting.* FROM DeviceSetting WHERE CBTripUnitId = {0}", tripUnitId);

                DataTable dataTable =
                    RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, new List<IDbDataParameter>());
                retCol = new DeviceSettingCollection();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    int cbBreakerId = (int)dataRow["CBBReakerId"];
                    // A negative CBBReakerId marks a setting shared by all breakers of the trip
                    // unit.
                    if (cbBreakerId < 0 || cbBreakerId == breakerId)
                    {
                        DeviceSetting setting = new DeviceSetting();
                        setting.SettingType = (string)dataRow["SettingType"];
                        if (dataRow["ThinSetting"] != DBNull.Value)
                        {
                            setting.ThinSetting = (double)dataRow["ThinSetting"];
                            setting.MinimumThinSetting = (double)dataRow["ThinSettingMinValue"];
                        }
                        else
                        {
                            setting.ThinSetting = Double.NaN;
                            setting.MinimumThinSetting = Double.NaN;
                        }
                        int valueNumber = -1;
                        setting.SettingValueType = CurveValueType.Value;
                        // "Step" rows always read Value1..Value3 as min, max and step. Otherwise
                        // SettingValueType holds the number of values, so "2" reads Value1 and
                        // Value2, and a non-numeric text makes Int32.Parse throw.
                        if ((string)dataRow["SettingValueType"] == CurveValueType.Step.ToString())
                        {
                            setting.SettingValueType = CurveValueType.Step;
                            for (int i = 1; i <= 3; i++)
                            {
                                setting.Values.Add((double)dataRow["Value" + i.ToString(CultureInfo.InvariantCulture)]);
                            }
                        }
                        else
                        {
                            valueNumber = Int32.Parse((string)dataRow["SettingValueType"], CultureInfo.InvariantCulture);
                            for (int i = 1; i <= valueNumber; i++)
                            {
                                setting.Values.Add((double)dataRow["Value" + i.ToString(CultureInfo.InvariantCulture)]);
                            }
                            setting.SettingValueType = CurveValueType.Value;
                        }

                        retCol.Settings.Add(setting);
                    }
                }
                // A result with no settings is cached as well, so the table is not queried again
                // for that key.
                deviceSettingsCache.Add(key, retCol);
            }

            return retCol;
        }

        /// <summary>
        /// Returns the first fragment of the given type, or appends a new one with the matching
        /// code so that settings can always be attached.
        /// </summary>
        private static CurveDataFragment GetDataFragment(List<CurveDataFragment> retCollection,
                                                         CurveFragment fragmentType)
        {
            CurveDataFragment fragmentRef = FindDataFragment(retCollection, fragmentType);
            if (fragmentRef == null)
            {
                fragmentRef = new CurveDataFragment();
                switch (fragmentType)
                {
                    case CurveFragment.Long:
                        fragmentRef.Code = new CurveFragmentCode("Long_Time");
                        break;
                    case CurveFragment.Short:
                        fragmentRef.Code = new CurveFragmentCode("Short_Time");
                        break;
                    case CurveFragment.Inst:
                        fragmentRef.Code = new CurveFragmentCode("Instantaneous");
                        break;
                }

                fragmentRef.Type = fragmentType;
                retCollection.Add(fragmentRef);
            }

            return fragmentRef;
        }

        private static CurveDataFragment FindDataFragment(List<CurveDataFragment> retCollection,
                                                          CurveFragment fragmentType)
        {
            foreach (CurveDataFragment fragment in retCollection)
            {
                if (fragment.Type == fragmentType)
                {
                    return fragment;
                }
            }

            return null;
        }

        /// <summary>
        /// Parses ProtectionAgainstList, such as "Type1,Type2", into enum values. An unknown name
        /// makes Enum.Parse throw. The result is cached per trip unit id for the lifetime of the
        /// process.
        /// </summary>
        private static CurveProtectionDefaultTypeCollection GetTripUnitProtections(int tripUnitId)
        {
            CurveProtectionDefaultTypeCollection curveProtections = null;

            if (!curveProtectionsCache.TryGetValue(tripUnitId, out curveProtections))
            {
                IDbDataParameter paramTripUnit =
                    RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("tripUnitIdParam", tripUnitId);
                List<IDbDataParameter> lstParams = new List<IDbDataParameter>();
                lstParams.Add(paramTripUnit);

                string query =
                    "SELECT ProtectionAgainstList" +
                    " FROM CBTripUnit" +
                    " WHERE CBTripUnitId = " + paramTripUnit.ParameterName;

                object tripUnitProtection = RuntimeDatabaseManager.KernelManager.ExecuteQueryToScalar(query, lstParams);

                // A missing trip unit row is an error rather than an empty protection list.
                if (tripUnitProtection == null)
                {
                    throw new RuntimeDataException("Protections not found for trip unit {Id=" + tripUnitId + "}");
                }

                // Value of ProtectionAgainstList is like : Type1,Type2...
                curveProtections = new CurveProtectionDefaultTypeCollection();
                foreach (string type in ((string)tripUnitProtection).Split(",".ToCharArray()))
                {
                    curveProtections.Protections.Add((CurveProtectionDefaultType)Enum.Parse(typeof(CurveProtectionDefaultType), type));
                }

                curveProtectionsCache.Add(tripUnitId, curveProtections);
            }


            return curveProtections;
        }

        /// <summary>
        /// Recomputes the curve with the given explicit settings. The curveSolution argument is
        /// replaced, so its incoming content is ignored. Each fragment's min and max points are
        /// copied in their original order.
        /// </summary>
        public static DataArgosFragments GetOnlyPointCollectionForCurveArgos(CurveSolutionData curveSolution, 
                                                                    ArgosTripUnitDefinition argosDefinition, bool hasLongFragment, 
                                                                    double I1Rms, 
                                                                    double I0Rms, double IrFactorI0,
                                                                    double I2Rms, double I3Rms, double t1, double t2, bool isI2tOn)
        {
            ArgosLVTripUnitSetting argosSetting = new ArgosLVTripUnitSetting();
            argosSetting.HasLongFragment = hasLongFragment;
            argosSetting.I1 = I1Rms;
            argosSetting.I2 = I2Rms;
            argosSetting.I3 = I3Rms;
            argosSetting.I0Rms = I0Rms;
            argosSetting.IrFactorI0 = IrFactorI0;
            argosSetting.T1 = t1;
            argosSetting.T2 = t2;
            argosSetting.IsI2tOn = isI2tOn;

            curveSolution = FindCurveArgos(new ArgosCurveParameters(argosDefinition.TripUnitDesignation, argosDefinition.TripUnitRating,
                                                                    argosDefinition.setting, argosSetting));

            DataArgosFragments argosFragments = new DataArgosFragments();

            for (int i = 0; i < curveSolution.Fragments.Count; i++)
            {
                List<JaldeMex.CustomerSoftware.Kernel.Mathematics.Point> pointMin =
                    new List<JaldeMex.CustomerSoftware.Kernel.Mathematics.Point>();
                foreach (CurvePoint point in curveSolution.Fragments[i].PointsMin)
                {
                    pointMin.Add(new JaldeMex.CustomerSoftware.Kernel.Mathematics.Point(point.PointX, point.PointY));
                }

                List<JaldeMex.CustomerSoftware.Kernel.Mathematics.Point> pointMax =
                    new List<JaldeMex.CustomerSoftware.Kernel.Mathematics.Point>();
                foreach (CurvePoint point in curveSolution.Fragments[i].PointsMax)
                {
                    pointMax.Add(new JaldeMex.CustomerSoftware.Kernel.Mathematics.Point(point.PointX, point.PointY));
                }

                DataArgosFragmentPoints argosFragment = new DataArgosFragmentPoints(pointMin, pointMax);
                argosFragments.Add(argosFragment);
            }

            return argosFragments;
        }
        #endregion

        #region Private static fields
        //*****************************************************************************************************************
        //Private members
        //*****************************************************************************************************************
        static Dictionary<String, DeviceSettingCollection> deviceSettingsCache = new Dictionary<String, DeviceSettingCollection>();

        /// <summary>
        /// Not cleared by RegulationAreaChanged, unlike deviceSettingsCache.
        /// </summary>
        static Dictionary<int, CurveProtectionDefaultTypeCollection> curveProtectionsCache = new Dictionary<int, CurveProtectionDefaultTypeCollection>();
        #endregion
    }
}
