/*
 * Searches the transformer catalogue in the kernel database and turns matching rows into solution
 * objects. Each search method first asks TransformerSearch for the no-load voltage tied to the
 * requested rated output voltage. It then has TransformerSearch build a parameterised WHERE
 * clause, adds a fixed ordering and runs the query through RuntimeDatabaseManager.KernelManager.
 * HV/LV rows are converted by FillSolutionCollection and LV/LV rows by FillLVLVSolutionCollection.
 * Two static caches hold the unfiltered HV/LV table and its converted list; both are loaded on
 * first read and nothing here refreshes them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Only static members, and the constructor is private, so the class is used purely as a holder
    /// of lookups and caches.
    /// </summary>
    public sealed class TransformerRuntimeDatabase
    {
        /// <summary>
        /// Cached result of GetAllPowerTransformersFromBase; stays null until Transformers is first
        /// read.
        /// </summary>
        static DataTable _transformers = null;
        /// <summary>
        /// Converted form of the cached table; reading TransformerSolutionList also fills
        /// _transformers if needed.
        /// </summary>
        static List<TransformerSolution> _transformerSolutions;

        private TransformerRuntimeDatabase()
        {
        }

        public static DataTable Transformers
        {
            get
            {
                // If the query result is null the field stays null, so the query runs again on the
                // next read.
                if (_transformers == null)
                {
                    _transformers = GetAllPowerTransformersFromBase();
                }
                return _transformers;
            }
        }

        public static List<TransformerSolution> TransformerSolutionList
        {
            get
            {
                if (_transformerSolutions == null)
                {
                    // Goes through the Transformers property rather than the field, so the table
                    // is loaded first. FillSolutionCollection turns a null table into an empty
                    // list, so this field is never null after the first read.
                    _transformerSolutions = FillSolutionCollection(Transformers);
                }
                return _transformerSolutions;
            }
        }

        /// <summary>
        /// Returns an empty list when no request is given or no no-load voltage matches; otherwise
        /// returns the matching LV/LV entries, smallest rated power first.
        /// </summary>
        public static List<LVLVTransformerSolution> GetLVLVTransformers(LVLVPowerTransformer lvPowerTransformer, double? powerDemand)
        {
            QueryFilters filters = new QueryFilters();
            List<LVLVTransformerSolution> powerTransformers = new List<LVLVTransformerSolution>();

            if (lvPowerTransformer != null)
            {
                // The true flag selects the LV/LV lookup; the HV/LV methods pass false.
                double? no = TransformerSearch.ReadNoLoadVoltageAssociatedToVrOfTransformer(lvPowerTransformer.Vr.Value, true);

                // Without a no-load voltage there is nothing to filter on, so no query is run.
                if (!no.HasValue) return powerTransformers;

                // Rated power, demand and the Sr lock flag are all handed to the filter builder,
                // which decides how they restrict the rows; the LV/LV variant also passes the
                // autotransformer and three-phase flags.
                filters = TransformerSearch.GenerateLVLVTransformerQueryFilters(lvPowerTransformer.Sr.Value, powerDemand, lvPowerTransformer.Sr.IsLocked, lvPowerTransformer.Frequency.Value,
                  lvPowerTransformer.Insulation.Value, lvPowerTransformer.VrInput.Value, no.Value, lvPowerTransformer.LossesType.Value,
                   lvPowerTransformer.ConnectionInput.Value, lvPowerTransformer.ConnectionOutput.Value, lvPowerTransformer.IsAutoTransformer, lvPowerTransformer.Is3PhasesTransformers);
            }
            else
            {
                return powerTransformers;
            }

            // DISTINCT drops repeated joined rows. Only InputInsulationVoltage is taken from the
            // input list, which is the one input column FillLVLVSolutionCollection reads.
            string query = "SELECT distinct TransformerLVLV.*, TransformerLVLVOutputVoltageList.*, TransformerLVLVInputVoltageList.InputInsulationVoltage FROM\r\n                (TransformerLVLV inner join TransformerLVLVOutputVoltageList on (TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.LVLVOutputVoltageListId) ) \r\n                INNER JOIN TransformerLVLVInputVoltageList on (TransformerLVLVInputVoltageList.LVLVInputVoltageListId = TransformerLVLV.LVLVInputVoltageListId)";
            // Filter values travel separately in filters.Parameters; an empty filter leaves the
            // query unrestricted.
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                query += " WHERE " + filters.Filter;
            }
            // Sorts by rated power, then by no-load voltage, so for example Sr 100 rows come
            // before Sr 160 rows, and within Sr 100 lower output voltages come first.
            query += " ORDER BY Sr, OutputTransformerNoLoadVoltage";

            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, filters.Parameters);

            // The request is passed along because frequency, voltages, insulation and losses type
            // are copied from it, not from the rows.
            powerTransformers = FillLVLVSolutionCollection(lvPowerTransformer, table);

            return powerTransformers;
        }

        /// <summary>
        /// HV/LV counterpart of GetLVLVTransformers, with the same early empty returns and the same
        /// ordering.
        /// </summary>
        public static List<TransformerSolution> GetTransformers(PowerTransformer powerTransformer, double? powerDemand)
        {
            QueryFilters filters = new QueryFilters();
            List<TransformerSolution> powerTransformers = new List<TransformerSolution>();

            if (powerTransformer != null)
            {
                double? no = TransformerSearch.ReadNoLoadVoltageAssociatedToVrOfTransformer(powerTransformer.Vr.Value, false);

                if (!no.HasValue) return powerTransformers;
                
                // Unlike the LV/LV call there are no autotransformer or three-phase flags; the
                // final argument is fixed to false.
                filters = TransformerSearch.GenerateTransformerQueryFilters(powerTransformer.Sr.Value, powerDemand, powerTransformer.Sr.IsLocked, powerTransformer.Frequency.Value,
                  powerTransformer.Insulation.Value, powerTransformer.VrInput.Value, no.Value, powerTransformer.LossesType.Value,
                   powerTransformer.ConnectionInput.Value, powerTransformer.ConnectionOutput.Value, false);
            }
            else
            {
                return powerTransformers;
            }

            // Selects every column of the input voltage list, whereas the LV/LV query takes only
            // the insulation voltage.
            string query = "SELECT distinct TransformerHVLV.*, TransformerHVLVOutputVoltageList.*, TransformerHVLVInputVoltageList.* FROM\r\n                (TransformerHVLV inner join TransformerHVLVOutputVoltageList on (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) ) \r\n                INNER JOIN TransformerHVLVInputVoltageList on (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId)";
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                query += " WHERE " + filters.Filter;
            }
            query += " ORDER BY Sr, OutputTransformerNoLoadVoltage";

            powerTransformers = FillSolutionCollection(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, filters.Parameters));

            return powerTransformers;
        }

        /// <summary>
        /// Finds the single highest-rated HV/LV entry that matches the request on everything except
        /// rated power and demand. It expects a non-null request, because it reads
        /// powerTransformer.Vr without a null check.
        /// </summary>
        public static List<TransformerSolution> GetBiggestTransformer(PowerTransformer powerTransformer)
        {
            QueryFilters filters = new QueryFilters();
            List<TransformerSolution> powerTransformers = new List<TransformerSolution>();

            double? noLoadVoltage = TransformerSearch.ReadNoLoadVoltageAssociatedToVrOfTransformer(powerTransformer.Vr.Value, false);

            if (!noLoadVoltage.HasValue) return powerTransformers;

            // Neither Sr nor a power demand is passed, so rated power does not narrow the rows
            // here.
            filters = TransformerSearch.GenerateBiggestTransformerQueryFilters(powerTransformer.Frequency.Value,
                powerTransformer.Insulation.Value, powerTransformer.VrInput.Value, noLoadVoltage.Value, powerTransformer.LossesType.Value,
                    powerTransformer.ConnectionInput.Value,
                        powerTransformer.ConnectionOutput.Value);

            // TOP 1 combined with ORDER BY Sr DESC keeps only the row with the largest Sr, so the
            // returned list has zero or one element.
            string query = "SELECT TOP 1\r\nTransformerHVLV.*, TransformerHVLVOutputVoltageList.*, TransformerHVLVInputVoltageList.* \r\nFROM\r\n                (TransformerHVLV inner join TransformerHVLVOutputVoltageList \r\n                    on (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) ) \r\n                INNER JOIN TransformerHVLVInputVoltageList \r\n                    on (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId)";
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                query += " WHERE " + filters.Filter;
            }
            query += " ORDER BY Sr DESC";
            powerTransformers = FillSolutionCollection(RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, filters.Parameters));

            return powerTransformers;
        }
        /// <summary>
        /// LV/LV counterpart of GetBiggestTransformer; the filter also takes the three-phase and
        /// autotransformer flags, and the request must not be null.
        /// </summary>
        public static List<LVLVTransformerSolution> GetBiggestLVLVTransformer(LVLVPowerTransformer powerTransformer)
        {
            QueryFilters filters = new QueryFilters();
            List<LVLVTransformerSolution> powerTransformers = new List<LVLVTransformerSolution>();

            double? noLoadVoltage = TransformerSearch.ReadNoLoadVoltageAssociatedToVrOfTransformer(powerTransformer.Vr.Value, true);

            if (!noLoadVoltage.HasValue) return powerTransformers;

            filters = TransformerSearch.GenerateBiggestLVTransformerQueryFilters(
                powerTransformer.Frequency.Value,
                powerTransformer.Insulation.Value, powerTransformer.VrInput.Value, noLoadVoltage.Value, powerTransformer.LossesType.Value,
                    powerTransformer.Is3PhasesTransformers,
                        powerTransformer.ConnectionInput.Value,
                        powerTransformer.ConnectionOutput.Value,
                        powerTransformer.IsAutoTransformer
                        );

            string query = "SELECT TOP 1\r\nTransformerLVLV.*, TransformerLVLVOutputVoltageList.*, TransformerLVLVInputVoltageList.InputInsulationVoltage \r\nFROM\r\n                (TransformerLVLV inner join TransformerLVLVOutputVoltageList \r\n                    on (TransformerLVLVOutputVoltageList.LVLVOutputVoltageListId = TransformerLVLV.LVLVOutputVoltageListId) ) \r\n                INNER JOIN TransformerLVLVInputVoltageList \r\n                    on (TransformerLVLVInputVoltageList.LVLVInputVoltageListId = TransformerLVLV.LVLVInputVoltageListId)";
            if (!string.IsNullOrEmpty(filters.Filter))
            {
                query += " WHERE " + filters.Filter;
            }
            query += " ORDER BY Sr DESC";
            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, filters.Parameters);
            powerTransformers = FillLVLVSolutionCollection(powerTransformer, table);

            return powerTransformers;
        }

        /// <summary>
        /// Loads every joined HV/LV row with no filter or ordering. A fresh QueryFilters supplies
        /// the parameter set the executor expects. It is reached only through the Transformers
        /// property.
        /// </summary>
        static DataTable GetAllPowerTransformersFromBase()
        {
            string query = "SELECT\r\n            TransformerHVLV.*, TransformerHVLVOutputVoltageList.*, TransformerHVLVInputVoltageList.* \r\n            FROM\r\n                (TransformerHVLV inner join TransformerHVLVOutputVoltageList \r\n                    on (TransformerHVLVOutputVoltageList.HVLVOutputVoltageListId = TransformerHVLV.HVLVOutputVoltageListId) ) \r\n                INNER JOIN TransformerHVLVInputVoltageList \r\n                    on (TransformerHVLVInputVoltageList.HVLVInputVoltageListId = TransformerHVLV.HVLVInputVoltageListId)";
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, new QueryFilters().Parameters);
        }

        /// <summary>
        /// Maps each row to a TransformerSolution, keeping the row order. A null table yields an
        /// empty list. The casts unbox directly, so a column holding DBNull or a value of another
        /// numeric type throws InvalidCastException.
        /// </summary>
        static List<TransformerSolution> FillSolutionCollection(DataTable tableTransformer)
        {
            List<TransformerSolution> TransformersSolution = new List<TransformerSolution>();

            if (tableTransformer != null)
            {
                foreach (DataRow trafoRow in tableTransformer.Rows)
                {
                    TransformerSolution t = new TransformerSolution();
                    t.Sr = (int)trafoRow["Sr"];
                    t.Range = (string)trafoRow["Range"];
                    t.PkrT = (double)trafoRow["Pkrt"];
                    // In HV/LV rows the short-circuit value comes from the Usc column, while LV/LV
                    // rows use Ukrt.
                    t.UkrT = (double)trafoRow["Usc"];
                    t.Qtr0 = (double)trafoRow["Qrt0"];
                    t.UrOutputNoLoad = (int)trafoRow["OutputTransformerNoLoadVoltage"];
                    t.Uit0 = (int)trafoRow["InputInsulationVoltage"];
                    t.Frequency = (int)trafoRow["Frequency"];
                    t.VrInput = (int)trafoRow["InputVoltage"];
                    t.Vr = (int)trafoRow["OutputVoltage"];
                    t.Insulation = (string)trafoRow["Insulation"];
                    t.LossesType = (string)trafoRow["LossesType"];
                    t.ConnectionInputSolution = (string)trafoRow["PrimaryConnection"];
                    t.ConnectionOutputSolution = (string)trafoRow["SecondaryConnection"];

                    TransformersSolution.Add(t);
                }
            }

            return TransformersSolution;
        }
        /// <summary>
        /// Unlike FillSolutionCollection, this method has no null check on the table, so it needs a
        /// non-null table and a non-null request.
        /// </summary>
        static List<LVLVTransformerSolution> FillLVLVSolutionCollection(LVLVPowerTransformer powerTransformer, DataTable tableTransformer)
        {
            List<LVLVTransformerSolution> TransformersSolution = new List<LVLVTransformerSolution>();

            foreach (DataRow trafoRow in tableTransformer.Rows)
            {
                LVLVTransformerSolution t = new LVLVTransformerSolution();
                t.Sr = (int)trafoRow["Sr"];
                t.PkrT = (double)trafoRow["Pkrt"];
                t.UkrT = (double)trafoRow["Ukrt"];
                t.UrOutputNoLoad = (int)trafoRow["OutputTransformerNoLoadVoltage"];
                t.Uit0 = (int)trafoRow["InputInsulationVoltage"];


                // Connection columns may be empty in LV/LV rows; DBNull becomes an empty string
                // here instead of failing the cast.
                t.ConnectionInputSolution = (trafoRow["PrimaryConnection"] == DBNull.Value ? string.Empty : (string)trafoRow["PrimaryConnection"]);
                t.ConnectionOutputSolution = (trafoRow["SecondaryConnection"] == DBNull.Value ? string.Empty : (string)trafoRow["SecondaryConnection"]);

                // Only LV/LV solutions record the catalogue row id.
                t.DataBaseId = (int)trafoRow["TransformerId"];


                // These values are copied from the request, so every returned solution carries the
                // requested frequency, voltages, insulation and losses type.
                t.Frequency = powerTransformer.Frequency.Value;
                t.VrInput = powerTransformer.VrInput.Value;
                t.Vr = powerTransformer.Vr.Value;
                t.Insulation = powerTransformer.Insulation.Value;
                t.LossesType = powerTransformer.LossesType.Value;

                TransformersSolution.Add(t);
            }

            return TransformersSolution;
        }
    }
}
