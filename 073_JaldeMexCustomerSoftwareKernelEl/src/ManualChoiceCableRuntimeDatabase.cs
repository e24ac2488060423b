using System.Collections.Generic;
using System.Data;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Static-only entry points for the manual LV cable picker. Each Read method narrows the Cable
    /// table by the choices made in the steps before it: conductor constitution, then insulation,
    /// conductor cores and cross-sections. PE and PEN conductors are read from the earth columns.
    /// </summary>
    public sealed class ManualChoiceCableRuntimeDatabase
    {
        private ManualChoiceCableRuntimeDatabase()
        {
        }

        /// <summary>
        /// The conductor constitutions the catalogue holds for multi-conductor cables or for
        /// single conductors: one row per distinct combination.
        /// </summary>
        public static DataTable ReadManualChoiceConductorConstitution(bool isMultiConductor)
        {
            var parameters = new List<IDbDataParameter>();
            var query = @"SELECT DISTINCT PhasesNumber, HasNeutral, HasPE, HasPEN, HasReducedNeutral, IsMultiConductor FROM Cable WHERE
                    IsMultiConductor=?";
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_isMultiConductor", isMultiConductor));
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);
        }

        /// <summary>
        /// The insulations, as <see cref="CableInsulation"/> names, of the cables of the chosen
        /// constitution.
        /// </summary>
        public static List<string> ReadManualChoiceInsulation(bool isMultiConductor, bool hasSeparatedPE, bool hasNeutral, bool hasPE, bool hasPEN, bool hasReducedNeutral, bool isSingleConductor)
        {
            var parameters = new List<IDbDataParameter>();
            var query = "SELECT DISTINCT InsulationType FROM Cable WHERE " + ConstitutionFilter(parameters, isMultiConductor, hasNeutral, hasPE, hasPEN, hasReducedNeutral, isSingleConductor);
            return ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters), "InsulationType")
                       .Select(code => CableRuntimeDatabase.ConvertInsulationDabataseCodeToCableInsulationEnumeration(code).ToString())
                       .Distinct()
                       .ToList();
        }

        /// <summary>
        /// The cores, as <see cref="DistributedConstantConductorCore"/> names, of the given conductor
        /// of the cables of the chosen constitution and insulation.
        /// </summary>
        public static List<string> ReadManualChoiceConductorCore(CableInsulation insulation, CableConductors conductor, bool isMultiConductor, bool hasSeparatedPE, bool hasNeutral, bool hasPE, bool hasPEN, bool hasReducedNeutral, bool isSingleConductor)
        {
            var parameters = new List<IDbDataParameter>();
            string column = "ConductorType_" + ColumnSuffix(conductor);
            var query = "SELECT DISTINCT " + column + " FROM Cable WHERE " + ConstitutionFilter(parameters, isMultiConductor, hasNeutral, hasPE, hasPEN, hasReducedNeutral, isSingleConductor) + " AND InsulationType=?";
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_insulation", CableRuntimeDatabase.ConvertCodeInsulationToDabataseInsulation(insulation)));
            return ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters), column)
                       .Select(code => ConvertDatabaseConductorCoreCodeToEnumeration(code))
                       .Where(core => core != DistributedConstantConductorCore.None)
                       .Select(core => core.ToString())
                       .Distinct()
                       .ToList();
        }

        /// <summary>
        /// The cross-sections, smallest first, of the given conductor of the cables of the chosen
        /// constitution, insulation and cores. The neutral, PE and PEN sections go with the chosen
        /// phase section; the PE and PEN sections also go with the chosen neutral section when the
        /// cable has a neutral. A section of 0 or less leaves that size open. Single conductors are
        /// each their own row, read by their own core alone.
        /// </summary>
        public static List<string> ReadManualChoiceCrossSection(CableInsulation insulation, CableConductors conductor, bool isMultiConductor, bool hasSeparatedPE, bool hasNeutral, bool hasPE, bool hasPEN, bool hasReducedNeutral,
                                                                 DistributedConstantConductorCore phaseConductorCore, DistributedConstantConductorCore neutralConductorCore, DistributedConstantConductorCore peConductorCore,
                                                                 double phaseCrossSectionArea, double neutralCrossSectionArea, bool isSingleConductor)
        {
            var parameters = new List<IDbDataParameter>();
            string suffix = ColumnSuffix(conductor);
            var query = "SELECT DISTINCT Size_" + suffix + " FROM Cable WHERE " + ConstitutionFilter(parameters, isMultiConductor, hasNeutral, hasPE, hasPEN, hasReducedNeutral, isSingleConductor) + " AND InsulationType=?";
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_insulation", CableRuntimeDatabase.ConvertCodeInsulationToDabataseInsulation(insulation)));
            string coreColumn = isSingleConductor ? suffix : "Phase";
            query += " AND ConductorType_" + coreColumn + "=?";
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_core", ConvertConductorCoreEnumerationToDatabaseCode(coreColumn == "Phase" ? phaseConductorCore : coreColumn == "Neutral" ? neutralConductorCore : peConductorCore)));

            if (suffix != "Phase" && !isSingleConductor)
            {
                query += " AND ConductorType_" + suffix + "=?";
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_conductorCore", ConvertConductorCoreEnumerationToDatabaseCode(suffix == "Neutral" ? neutralConductorCore : peConductorCore)));

                if (phaseCrossSectionArea > 0)
                {
                    query += " AND Size_Phase=?";
                    parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_phaseSize", phaseCrossSectionArea));
                }

                if (suffix == "Earth" && hasNeutral && neutralCrossSectionArea > 0)
                {
                    query += " AND Size_Neutral=?";
                    parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_neutralSize", neutralCrossSectionArea));
                }
            }

            query += " ORDER BY Size_" + suffix;
            return ComponentRuntimeDatabase.ConvertDatableToStringList(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters), "Size_" + suffix);
        }

        /// <summary>
        /// The one-pole breaking capacity of a circuit breaker at the network voltage, -1 when the
        /// catalogue gives none.
        /// </summary>
        public static double GetCircuitBreakerOnePoleBreakingCapacity(string circuitBreakerId, double networkVoltage)
        {
            double breakingCapacity;
            return double.TryParse(CircuitBreakerRuntimeDatabase.GetSinglePoleBreakingCapacityValue(circuitBreakerId, networkVoltage), out breakingCapacity) ? breakingCapacity : -1;
        }

        /// <summary>
        /// The WHERE conditions of a conductor constitution; single conductors must be supported as
        /// insulated conductors.
        /// </summary>
        private static string ConstitutionFilter(List<IDbDataParameter> parameters, bool isMultiConductor, bool hasNeutral, bool hasPE, bool hasPEN, bool hasReducedNeutral, bool isSingleConductor)
        {
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_isMultiConductor", isMultiConductor));
            if (isSingleConductor)
            {
                // The catalogue holds single conductors one a row (1P, N, PE, PEN): the constitution is the set's, not a row's.
                parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_isolatedConductorSupported", true));
                return "IsMultiConductor=? AND IsolatedConductorSupported=?";
            }

            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_hasNeutral", hasNeutral));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_hasPE", hasPE));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_hasPEN", hasPEN));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_hasReducedNeutral", hasReducedNeutral));
            return "IsMultiConductor=? AND HasNeutral=? AND HasPE=? AND HasPEN=? AND HasReducedNeutral=?";
        }

        private static string ColumnSuffix(CableConductors conductor)
        {
            switch (conductor)
            {
                case CableConductors.Neutral:
                    return "Neutral";
                case CableConductors.PE:
                case CableConductors.PEN:
                case CableConductors.Penmax:
                    return "Earth";
                default:
                    return "Phase";
            }
        }

        private static DistributedConstantConductorCore ConvertDatabaseConductorCoreCodeToEnumeration(string databaseConductorType)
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

        private static string ConvertConductorCoreEnumerationToDatabaseCode(DistributedConstantConductorCore conductorType)
        {
            switch (conductorType)
            {
                case DistributedConstantConductorCore.Aluminium:
                    return "Alu";
                case DistributedConstantConductorCore.Copper:
                    return "Copper";
                default:
                    return string.Empty;
            }
        }
    }
}
