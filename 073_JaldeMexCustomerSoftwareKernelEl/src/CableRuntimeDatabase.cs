/*
 * Turns a CableSolutionWishes object into a parameterized query on the Cable table and returns
 * either the matching conductor sizes or the largest earth or phase size.
 * GenerateCableQueryFilters builds the WHERE text and its parameter list, and
 * GetCableParamCabletypeFromKernelWish supplies the cable type code it filters on. Each of the
 * three public query methods builds a cache key from the query text and parameters. It looks that
 * key up under the class name and the name of its caller, and goes to the database only on a miss,
 * storing what it reads. The two insulation converters map between CableInsulation values and the
 * insulation codes stored in the database.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;

    /// <summary>
    /// Runtime database access for cables.
    /// </summary>
    public sealed class CableRuntimeDatabase
    {
        /// <summary>
        /// Prevents a default instance of the <see cref="CableRuntimeDatabase"/> class from being created.
        /// </summary>
        private CableRuntimeDatabase()
        {
        }

        /// <summary>
        /// Gets the cables according to the specified wishes. No constraint on cable selection.
        /// </summary>
        /// <param name="wishes">The wishes.</param>
        /// <returns>
        /// A collection of <see cref="CableConductorDBParameter"/>.
        /// </returns>
        public static List<CableConductorDBParameter> GetCables(CableSolutionWishes wishes)
        {
            // This check runs before any query text is built; GenerateCableQueryFilters repeats it
            // for its own callers.
            if (wishes == null)
            {
                throw new ArgumentNullException("wishes");
            }

            string filter = string.Empty;
            List<System.Data.IDbDataParameter> parameters = null;
            // The filter names each parameter by its ParameterName, and the list holds the
            // matching parameter objects, so both must always go to the same query call together.
            GenerateCableQueryFilters(wishes, out filter, out parameters);

            string query = @"SELECT";
            // A SolutionLimit of zero or less adds no TOP clause, so every matching row is read;
            // for example, a limit of 5 gives "SELECT TOP 5 * FROM Cable WHERE ...".
            if (wishes.SolutionLimit > 0)
            {
                query += " TOP " + wishes.SolutionLimit.ToString();
            }

            query += " * FROM Cable";

            // GenerateCableQueryFilters always appends the insulation condition and three
            // conductor-type conditions, so in practice a WHERE clause is always added.
            if (!string.IsNullOrEmpty(filter))
            {
                query += " WHERE " + filter;
            }

            // Sorting by phase, then neutral, then earth size puts the smallest cables first, so
            // the TOP limit and the loop break below keep the smallest matches.
            query += " ORDER BY Size_Phase, Size_Neutral, Size_Earth";
            DataTable result = null;

            var method = System.Reflection.MethodBase.GetCurrentMethod();
            // Frame 1 of the stack trace is the method that called GetCables; its name is part of
            // the cache lookup, so the same query issued from different callers is cached under
            // separate entries.
            var caller = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;
            // The key joins the method's parameter metadata with the full query text and a key
            // derived from the parameter values, so wishes that produce the same SQL and values
            // share one cached table.
            var key = BaseCacheManager.BuildParameterKey(method.GetParameters(), query + DataExtensionManager.BuildUniqueKey(parameters));

            // A hit returns the stored DataTable and skips the database entirely; the meaning of
            // the true argument is not shown here.
            result = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("CableRuntimeDatabase", caller, true, key);

            if (result == null)
            {
                // On a miss, the query runs and its table is stored under the same class name,
                // caller and key, so the next identical call is served from the cache.
                result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);
                RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("CableRuntimeDatabase", caller, result, key);
            }

            List<CableConductorDBParameter> results = new List<CableConductorDBParameter>();

            foreach (DataRow row in result.Rows)
            {                
                CableConductorDBParameter cableConductorDbParameter = new CableConductorDBParameter();

                // Each size column is unboxed directly to Double, so a NULL (DBNull) value or a
                // column of another numeric type raises InvalidCastException.
                cableConductorDbParameter.PhaseCsa = (Double)row["Size_Phase"];
                cableConductorDbParameter.NeutralCsa = (Double)row["Size_Neutral"];
                cableConductorDbParameter.PeCsa = (Double)row["Size_Earth"];
                // The Cable table as read here has no separate PEN size, so the earth size stands
                // in for the PEN size as well.
                cableConductorDbParameter.PenCsa = cableConductorDbParameter.PeCsa;
                
                results.Add(cableConductorDbParameter);
                // The count is at least 1 after each Add, so a SolutionLimit of zero or less never
                // triggers the break and every row is returned; with a limit of 3 and 10 rows,
                // three entries come back.
                if (results.Count == wishes.SolutionLimit)
                {
                    break;
                }
            }

            return results;
        }

        /// <summary>
        /// Gets the max PE CSA.
        /// </summary>
        /// <param name="wishes">The wishes.</param>
        /// <returns>The max PE CSA.</returns>
        public static double GetMaxPECsa(CableSolutionWishes wishes)
        {
            if (wishes == null)
            {
                throw new ArgumentNullException("wishes");
            }

            string filter = string.Empty;
            List<System.Data.IDbDataParameter> parameters = null;
            GenerateCableQueryFilters(wishes, out filter, out parameters);

            object result = null;
            
            // Only Size_Earth is selected, with descending order and top 1, so the single value
            // returned is the largest earth size among the rows GetCables would match with the
            // same filters.
            string query = @"SELECT top 1 Size_Earth from Cable ";

            if (!string.IsNullOrEmpty(filter))
            {
                query += " WHERE " + filter;
            }

            query += " ORDER BY Size_Earth desc";

            var method = System.Reflection.MethodBase.GetCurrentMethod();
            var caller = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;
            var key = BaseCacheManager.BuildParameterKey(method.GetParameters(), query + DataExtensionManager.BuildUniqueKey(parameters));

            // Scalars go to ObjectDataCatchManager rather than the DataTable cache, but are keyed
            // the same way by class name, caller and key.
            result = RuntimeDatabaseManager.ObjectDataCatchManager.RetrieveCachedObject("CableRuntimeDatabase", caller, true, key);

            if (result == null)
            {
                result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToScalar(query, parameters);
                // A null scalar is stored too, but a later lookup returning null cannot be told
                // apart from a miss, so in that case the query runs again on every call.
                RuntimeDatabaseManager.ObjectDataCatchManager.AddCachedObject("CableRuntimeDatabase", caller, result, key);
            }

            if (result == null)
            {
                // A null result is reported as -1, so callers must treat a negative value as "no
                // size found".
                return -1;
            }

            // This is an unboxing cast, so it succeeds only if the boxed value is exactly a
            // double; DBNull.Value or a value of another numeric type throws InvalidCastException.
            return (double)result;
        }

        /// <summary>
        /// Gets the max phase CSA.
        /// </summary>
        /// <param name="wishes">The wishes.</param>
        /// <returns>The max phase CSA.</returns>
        public static double GetMaxPhaseCsa(CableSolutionWishes wishes)
        {
            if (wishes == null)
            {
                throw new ArgumentNullException("wishes");
            }

            string filter = string.Empty;
            List<System.Data.IDbDataParameter> parameters = null;
            GenerateCableQueryFilters(wishes, out filter, out parameters);

            // Mirrors GetMaxPECsa but selects Size_Phase, returning the largest phase size under
            // the same filters, or -1 when the result is null.
            string query = @"SELECT top 1 Size_Phase from Cable ";

            if (!string.IsNullOrEmpty(filter))
            {
                query += " WHERE " + filter;
            }

            query += " ORDER BY Size_Phase desc";

            object result = null;

            var method = System.Reflection.MethodBase.GetCurrentMethod();
            // The caller name and key are built exactly as in the other queries, so this scalar
            // shares the ObjectDataCatchManager with GetMaxPECsa but never collides with it,
            // because the query text differs.
            var caller = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;
            var key = BaseCacheManager.BuildParameterKey(method.GetParameters(), query + DataExtensionManager.BuildUniqueKey(parameters));

            result = RuntimeDatabaseManager.ObjectDataCatchManager.RetrieveCachedObject("CableRuntimeDatabase", caller, true, key);

            if (result == null)
            {
                result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToScalar(query, parameters);
                RuntimeDatabaseManager.ObjectDataCatchManager.AddCachedObject("CableRuntimeDatabase", caller, result, key);
            }

            if (result == null)
            {
                return -1;
            }

            return (double)result;
        }

        /// <summary>
        /// Gets the cable param cabletype from kernel wish.
        /// </summary>
        /// <param name="wishes">The wishes.</param>
        /// <returns>The cable parameter cable type from kernel wish. </returns>
        private static string GetCableParamCabletypeFromKernelWish(CableSolutionWishes wishes)
        {
            // A conductor is treated as requested only when its CSA is zero or more; a negative
            // CSA leaves that part of the code empty.
            string phaseCabletype = string.Empty;
            string neutralCabletype = string.Empty;
            string earthCabletype = string.Empty;
            string penCabletype = string.Empty;
            string result = string.Empty;

            PolarityEnumeration polarity = wishes.Polarity;

            // For three-live cables, the code is assembled from up to four parts joined by "+" in
            // the fixed order phase, neutral, earth, PEN; for example, TwoPhaseThreeWire with
            // PhaseCsa 10, NeutralCsa 10, PeCsa 10 and PenCsa -1 gives "2P+N+PE".
            if (wishes.LiveConductorType == CableLiveConductorType.ThreeLive)
            {
                if (wishes.PhaseCsa >= 0.0)
                {
                    // The polarity chooses the phase-count digit placed before "P"; any polarity
                    // not listed throws ArgumentOutOfRangeException.
                    switch (polarity)
                    {
                        case PolarityEnumeration.ThreePhaseMidpointTransformer:
                            phaseCabletype = "3";
                            break;
                        case PolarityEnumeration.TwoPhaseThreeWire:
                            phaseCabletype = "2";
                            break;
                        case PolarityEnumeration.SinglePhaseTwoWire:
                        case PolarityEnumeration.SinglePhaseCenterTapTransformer:
                            phaseCabletype = "1";
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("wishes", ElectricalResourcesResources.Instance.Dictionary.GetString("ArgumentOutOfRangeException.UnavailableValue.Message"));
                    }

                    phaseCabletype += "P";
                }
                else
                {
                    phaseCabletype = string.Empty;
                }

                if (wishes.NeutralCsa >= 0.0)
                {
                    // "Nr" is used only when a reduced neutral is wished and the neutral is
                    // strictly smaller than the phase; equal sizes still give "N".
                    if (wishes.IsReducedNeutral && wishes.NeutralCsa < wishes.PhaseCsa)
                    {
                        neutralCabletype = "Nr";
                    }
                    else
                    {
                        neutralCabletype = "N";
                    }
                }

                if (wishes.PeCsa >= 0.0)
                {
                    earthCabletype = "PE";
                }

                // A requested PEN conductor replaces both neutral and PE, clearing them whatever
                // their own CSAs are; for example, ThreePhaseMidpointTransformer with PhaseCsa 16,
                // PenCsa 10 and IsReducedNeutral gives "3P+PENr".
                if (wishes.PenCsa >= 0.0)
                {
                    neutralCabletype = string.Empty;
                    if (wishes.IsReducedNeutral && wishes.PenCsa < wishes.PhaseCsa)
                    {
                        earthCabletype = string.Empty;
                        penCabletype = "PENr";
                    }
                    else
                    {
                        earthCabletype = string.Empty;
                        penCabletype = "PEN";
                    }
                }

                if (phaseCabletype.Length != 0)
                {
                    result = phaseCabletype;
                }

                // Each later part is prefixed with "+" only when something already precedes it, so
                // with no phase requested the result starts directly at the next part, for example
                // "N+PE".
                if (neutralCabletype.Length != 0)
                {
                    if (result.Length > 0)
                    {
                        result = result + "+" + neutralCabletype;
                    }
                    else
                    {
                        result = neutralCabletype;
                    }
                }

                if (earthCabletype.Length != 0)
                {
                    if (result.Length > 0)
                    {
                        result = result + "+" + earthCabletype;
                    }
                    else
                    {
                        result = earthCabletype;
                    }
                }

                if (penCabletype.Length != 0)
                {
                    if (result.Length > 0)
                    {
                        result = result + "+" + penCabletype;
                    }
                    else
                    {
                        result = penCabletype;
                    }
                }

                return result;
            }
            
            // Outside the three-live case, each matching check overwrites the result rather than
            // appending. The last match wins, in rising priority: "1P", "PE", "PEN", then "N". For
            // example, PhaseCsa 25 with PeCsa 16 and negative PEN and neutral sizes gives "PE".
            if (wishes.PhaseCsa >= 0.0)
            {
                result = "1P";
            }
            else
            {
                result = string.Empty;
            }

            if (wishes.PeCsa >= 0.0)
            {
                result = "PE";
            }

            if (wishes.PenCsa >= 0.0)
            {
                result = "PEN";
            }

            if (wishes.NeutralCsa >= 0.0)
            {
                // The neutral code wins only for these two polarities, and only when the earthing
                // arrangement is not IT; otherwise the result of the earlier checks is kept.
                if (polarity == PolarityEnumeration.ThreePhaseMidpointTransformer
                     || polarity == PolarityEnumeration.SinglePhaseCenterTapTransformer)
                {
                    if (wishes.SystemEarthingArrangement != SystemEarthingArrangementEnumeration.IT)
                    {
                        result = "N";
                    }
                }
            }

            // The result may be empty when every CSA is negative, and GenerateCableQueryFilters
            // then adds no CableType condition.
            return result;
        }

        /// <summary>
        /// Generates the query filters.
        /// </summary>
        /// <param name="wishes">The wishes.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="parameters">The filter parameters (parameterized query).</param>
        private static void GenerateCableQueryFilters(CableSolutionWishes wishes, out string filter, out List<IDbDataParameter> parameters)
        {
            if (wishes == null)
            {
                throw new ArgumentNullException("wishes");
            }
           
            // Create the parameters of the request 
            parameters = new List<IDbDataParameter>();
            // Conditions are appended one by one, and each is preceded by " AND " only if the
            // filter already holds text, so the first condition never starts with a separator.
            filter = string.Empty;

            string currentType = GetCableParamCabletypeFromKernelWish(wishes);

            // With an empty type code, rows of any CableType can match.
            if (!string.IsNullOrEmpty(currentType))
            {
                IDbDataParameter parameterType = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("type", currentType);
                parameters.Add(parameterType);

                if (!string.IsNullOrEmpty(filter))
                {
                    filter += " AND ";
                }

                filter += "CableType = " + parameterType.ParameterName;
            }

            // The insulation condition is always added; an insulation value the converter does not
            // list throws before any query is run.
            string insulation = ConvertCodeInsulationToDabataseInsulation(wishes.Insulation);
            IDbDataParameter parameterIsulation = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("insulation", insulation);
            parameters.Add(parameterIsulation);

            if (!string.IsNullOrEmpty(filter))
            {
                filter += " AND ";
            }

            filter += "InsulationType = " + parameterIsulation.ParameterName;

            string phaseConductorType = string.Empty;
            double phaseMinSize = 0.0;

            // Aluminium or Copper sets the column value and uses the wished phase CSA as a minimum
            // size. None or NotDefined leaves both unset, which matches rows whose phase conductor
            // type is an empty string and sets no size bound.
            switch (wishes.PhaseCore) 
            {
                case DistributedConstantConductorCore.Aluminium:
                    phaseConductorType = "Alu";
                    phaseMinSize = wishes.PhaseCsa;
                    break;
                case DistributedConstantConductorCore.Copper:
                    phaseConductorType = "Copper";
                    phaseMinSize = wishes.PhaseCsa;
                    break;
                case DistributedConstantConductorCore.None:
                case DistributedConstantConductorCore.NotDefined:
                    phaseConductorType = string.Empty;
                    phaseMinSize = 0.0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("wishes", ElectricalResourcesResources.Instance.Dictionary.GetString("ArgumentOutOfRangeException.UnavailableValue.Message"));
            }

            if (!string.IsNullOrEmpty(filter))
            {
                filter += " AND ";
            }

            if (string.IsNullOrEmpty(phaseConductorType))
            {
                // The empty string is written as a literal rather than a parameter; a SQL equality
                // with '' does not match NULL columns.
                filter += "ConductorType_Phase = ''";
            }
            else
            {
                IDbDataParameter phaseConductorTypeParam = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("phaseConductorTypeParam", phaseConductorType);
                parameters.Add(phaseConductorTypeParam);
                filter += "ConductorType_Phase = " + phaseConductorTypeParam.ParameterName;
            }
    
            // The lower bound is added only for a positive size, so a CSA of 0 or below sets no
            // limit; for example, Copper with PhaseCsa 35 gives "ConductorType_Phase = <param> AND
            // Size_Phase >= <param>".
            if (phaseMinSize > 0)
            {
                IDbDataParameter phaseMinSizeParam = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("phaseMinSizeParam", phaseMinSize);
                parameters.Add(phaseMinSizeParam);

                if (!string.IsNullOrEmpty(filter))
                {
                    filter += " AND ";
                }

                filter += "Size_Phase >= " + phaseMinSizeParam.ParameterName;
            }

            string neutralConductorType = string.Empty;
            double neutralMinSize = 0.0;

            // The neutral columns follow the same rules as the phase columns, using NeutralCore
            // and NeutralCsa.
            switch (wishes.NeutralCore) 
            {
                case DistributedConstantConductorCore.Aluminium:
                    neutralConductorType = "Alu";
                    neutralMinSize = wishes.NeutralCsa;
                    break;
                case DistributedConstantConductorCore.Copper:
                    neutralConductorType = "Copper";
                    neutralMinSize = wishes.NeutralCsa;
                    break;
                case DistributedConstantConductorCore.None:
                case DistributedConstantConductorCore.NotDefined:
                    neutralConductorType = string.Empty;
                    neutralMinSize = 0.0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("wishes", ElectricalResourcesResources.Instance.Dictionary.GetString("ArgumentOutOfRangeException.UnavailableValue.Message"));
            }

            if (!string.IsNullOrEmpty(filter))
            {
                filter += " AND ";
            }

            if (string.IsNullOrEmpty(neutralConductorType))
            {
                filter += "ConductorType_Neutral = ''";
            }
            else
            {
                IDbDataParameter neutralConductorTypeParam = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("neutralConductorTypeParam", neutralConductorType);
                parameters.Add(neutralConductorTypeParam);
                filter += "ConductorType_Neutral = " + neutralConductorTypeParam.ParameterName;
            }

            if (neutralMinSize > 0)
            {
                IDbDataParameter neutralMinSizeParam = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("neutralMinSizeParam", neutralMinSize);
                parameters.Add(neutralMinSizeParam);

                if (!string.IsNullOrEmpty(filter))
                {
                    filter += " AND ";
                }

                filter += "Size_Neutral >= " + neutralMinSizeParam.ParameterName;
            }

            string earthConductorType = string.Empty;
            double earthMinSize = 0.0;

            // The earth columns take the PEN core and size first; only when PenCore is None or
            // NotDefined do PeCore and PeCsa decide them. Both cases filter ConductorType_Earth
            // and Size_Earth, matching the way GetCables copies the earth size into PenCsa.
            switch (wishes.PenCore)
            {
                case DistributedConstantConductorCore.Aluminium:
                    earthConductorType = "Alu";
                    earthMinSize = wishes.PenCsa;
                    break;
                case DistributedConstantConductorCore.Copper:
                    earthConductorType = "Copper";
                    earthMinSize = wishes.PenCsa;
                    break;
                case DistributedConstantConductorCore.None:
                case DistributedConstantConductorCore.NotDefined:
                    switch (wishes.PeCore) 
                    {
                        case DistributedConstantConductorCore.Aluminium:
                            earthConductorType = "Alu";
                            earthMinSize = wishes.PeCsa;
                            break;
                        case DistributedConstantConductorCore.Copper:
                            earthConductorType = "Copper";
                            earthMinSize = wishes.PeCsa;
                            break;
                        case DistributedConstantConductorCore.None:
                        case DistributedConstantConductorCore.NotDefined:
                            earthConductorType = string.Empty;
                            earthMinSize = 0.0;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("wishes", ElectricalResourcesResources.Instance.Dictionary.GetString("ArgumentOutOfRangeException.UnavailableValue.Message"));
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException("wishes", ElectricalResourcesResources.Instance.Dictionary.GetString("ArgumentOutOfRangeException.UnavailableValue.Message"));
            }

            if (!string.IsNullOrEmpty(filter))
            {
                filter += " AND ";
            }

            if (string.IsNullOrEmpty(earthConductorType))
            {
                filter += "ConductorType_Earth = ''";
            }
            else
            {
                IDbDataParameter earthConductorTypeParam = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("earthConductorTypeParam", earthConductorType);
                parameters.Add(earthConductorTypeParam);
                filter += "ConductorType_Earth = " + earthConductorTypeParam.ParameterName;
            }

            if (earthMinSize > 0)
            {
                IDbDataParameter earthMinSizeParam = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("earthMinSizeParam", earthMinSize);
                parameters.Add(earthMinSizeParam);

                if (!string.IsNullOrEmpty(filter))
                {
                    filter += " AND ";
                }

                filter += "Size_Earth >= " + earthMinSizeParam.ParameterName;
            }

            // Single-live cables are limited to rows flagged as supporting isolated conductors,
            // through a parameter set to true; other live conductor types add no such condition.
            if (wishes.LiveConductorType == CableLiveConductorType.OneLive)
            {
                IDbDataParameter isolatedConductorParam = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("IsolatedConductorSupported", true);
                parameters.Add(isolatedConductorParam);

                if (!string.IsNullOrEmpty(filter))
                {
                    filter += " AND ";
                }

                filter += "IsolatedConductorSupported = " + isolatedConductorParam.ParameterName;
            }            
        }

        /// <summary>
        /// Converts the code insulation to database insulation.
        /// </summary>
        /// <param name="theCableInsulation">Cable insulation</param>
        /// <returns>Insulation</returns>
        public static string ConvertCodeInsulationToDabataseInsulation(CableInsulation theCableInsulation)
        {
            // Each listed CableInsulation value maps to exactly one database code; any other value
            // throws ArgumentOutOfRangeException with a localized message.
            string result = null;

            switch (theCableInsulation)
            {
                case CableInsulation.HepR70:
                    result = "hal70";
                    break;

                case CableInsulation.HepR90:
                    result = "hal90";
                    break;

                case CableInsulation.MineralWithPvc:
                    result = "MineralWithPvc";
                    break;

                case CableInsulation.NakedMineral:
                    result = "NakedMineral";
                    break;

                case CableInsulation.PR:
                // PR and Pr share the code "PR", so converting back always yields
                // CableInsulation.PR, never Pr.
                case CableInsulation.Pr:
                    result = "PR";
                    break;

                case CableInsulation.Pvc:
                    result = "Pvc";
                    break;

                case CableInsulation.Rubber70:
                    result = "Rubber70";
                    break;

                case CableInsulation.Rubber85:
                    result = "Rubber85";
                    break;
                    
                default:
                    throw new ArgumentOutOfRangeException("theCableInsulation", ElectricalResourcesResources.Instance.Dictionary.GetString("ArgumentOutOfRangeException.UnavailableValue.Message"));
            }

            return result;
        }

        /// <summary>
        /// Converts the insulation dabatase code to cable insulation enumeration.
        /// </summary>
        /// <param name="theDatabaseCableInsulationCode">The cable insulation code.</param>
        /// <returns>cable insulation</returns>
        public static CableInsulation ConvertInsulationDabataseCodeToCableInsulationEnumeration(string theDatabaseCableInsulationCode)
        {   
            // The string switch is an ordinal, case-sensitive match, so "pvc" or a null code falls
            // to the default branch and throws ArgumentOutOfRangeException.
            switch (theDatabaseCableInsulationCode)
            {
                case "hal70":
                    return CableInsulation.HepR70;

                case "hal90":
                    return CableInsulation.HepR90;

                case "MineralWithPvc":
                    return CableInsulation.MineralWithPvc;

                case "NakedMineral":
                    return CableInsulation.NakedMineral;

                case "PR":
                    return CableInsulation.PR;

                case "Pvc":
                    return CableInsulation.Pvc;

                case "Rubber70":
                    return CableInsulation.Rubber70;

                case "Rubber85":
                    return CableInsulation.Rubber85;

                default:
                    throw new ArgumentOutOfRangeException("theDatabaseCableInsulationCode", ElectricalResourcesResources.Instance.Dictionary.GetString("ArgumentOutOfRangeException.UnavailableValue.Message"));
            }
        }
    }
} 
