/*
 * Loads capacitor battery offers joined with their range's marketing order and turns each row into
 * a CapacitorSolution. The GetAllCapacitors getter builds a fixed query and first looks for an
 * earlier result table in the shared DatabaseDataCatchManager. It runs the query through
 * KernelManager only when nothing is cached, then stores the table. Every row is converted by
 * convertDatabaseOffer, which maps the compensation and battery type codes to enums through two
 * small helpers. A new list and new solution objects are built on every read, even when the table
 * comes from the cache.
 */
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Capacitor Runtime Database
    /// </summary>
    public sealed class CapacitorRuntimeDatabase : BaseRuntimeDatabase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CapacitorRuntimeDatabase" /> class.
        /// </summary>
        private CapacitorRuntimeDatabase()
        {
        }

        /// <summary>
        /// Capacitors come back in CR.MarketingOrder order, because rows are converted in the order
        /// the query sorts them.
        /// </summary>
        public static List<CapacitorSolution> GetAllCapacitors
        {
            get
            {
                string query = "SELECT DISTINCT";
                // The join on both Range and Frequency keeps a battery only where a range row with
                // the same pair exists; DISTINCT drops repeated result rows.
                query += @" CB.CapacitorBatteryId,
                    CB.Range,
                    CB.Frequency,
                    CB.VoltageMin,
                    CB.VoltageMax,
                    CB.BatteryType,
                    CB.Accord,
                    CB.Qr,
                    CB.QrDecomposed,
                    CB.Step,
                    CB.CompensationType,
                    CB.SeparatedEnclosure,
                    CB.CommRefWithoutCB,
                    CB.CommRefWithCB,
                    CR.MarketingOrder 
                    FROM CapacitorBattery CB, CapacitorRange CR
                    WHERE (CB.Range = CR.Range and  CB.Frequency =  CR.Frequency) ";
                
                query += " ORDER BY CR.MarketingOrder";

                DataTable table = null;
                // Frame 0 is this getter, so frame 1 names the method that read the property; the
                // cache entry is keyed by that caller's name, and two different callers each fill
                // their own entry with the same result.
                string theCurrentMethodName = new StackTrace().GetFrame(1).GetMethod().Name;
                table = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("CapacitorRuntimeDatabase",
                    theCurrentMethodName, true, new string[] { });

                if (table == null)
                {
                    // The query has no parameters; the table is stored under the same key so the
                    // next read from the same caller skips the database.
                    table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, new List<IDbDataParameter>());
                    RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("CapacitorRuntimeDatabase",
                    theCurrentMethodName, table, new string[] { });
                }

                List<CapacitorSolution> capacitors = new List<CapacitorSolution>();
                foreach (DataRow rowCapacitor in table.Rows)
                {
                    capacitors.Add(convertDatabaseOffer(rowCapacitor));
                }
                return capacitors;
            }
        }

        private static CapacitorSolution convertDatabaseOffer(DataRow rowCapacitor)
        {
            CapacitorSolution capacitor = new CapacitorSolution();
            // Accord may be null and then becomes 0; columns read with a plain cast, such as
            // CapacitorBatteryId or Qr, throw InvalidCastException if they hold DBNull.
            capacitor.Accord = (rowCapacitor[RuntimeDatabaseManager.CAPACITOR_ACCORD] == System.DBNull.Value ? 0 : (int)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_ACCORD]);
            capacitor.CapacitorId = (int)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_CAPACITORBATTERYID];
            capacitor.CapacitorFrequency = (int)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_FREQUENCY];
            capacitor.Nature = ConvertDbNatureToCapacitorNature((string)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_COMPENSATION_TYPE]);
            // Qr and MarketingOrder are read by the literal column names used in the query rather
            // than through RuntimeDatabaseManager constants.
            capacitor.ReactivePowerInstalled = (double)rowCapacitor["Qr"];
            capacitor.RangeName = (string)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_RANGE];
            // A null Step means a single step, so Gradins falls back to IntegerConstant.ONE.
            if (rowCapacitor[RuntimeDatabaseManager.CAPACITOR_STEP] == System.DBNull.Value)
                capacitor.Gradins = IntegerConstant.ONE ;
            else
                capacitor.Gradins = (int)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_STEP];
            capacitor.ReactivePowerDecomposed = (string)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_QR_DECOMPOSED];
            capacitor.Type = ConvertDbTypeToCapacitorType((string)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_BATTERY_TYPE]);
            capacitor.VoltageMax = (int)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_VOLTAGE_MAX];
            capacitor.VoltageMin = (int)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_VOLTAGE_MIN];
            // SeparatedEnclosure true gives NotIntegrated and false gives Integrated; that choice
            // decides which commercial reference column supplies the designation below.
            capacitor.InstallationType = (bool)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_SEPARATED_ENCLOSURE] == true ?
                CapacitorInstallationType.NotIntegrated : CapacitorInstallationType.Integrated;
            capacitor.MarketingOrder = (int)rowCapacitor["MarketingOrder"];
            // Example: an integrated battery whose CommRefWithoutCB is null gets designation "NA";
            // a not-integrated one reads CommRefWithCB instead, with the same "NA" fallback.
            if (capacitor.InstallationType == CapacitorInstallationType.Integrated)
            {
                if (rowCapacitor[RuntimeDatabaseManager.CAPACITOR_COMM_REF_WITHOUT_CB] != System.DBNull.Value)
                    capacitor.CapacitorDesignation = (string)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_COMM_REF_WITHOUT_CB];
                else
                    capacitor.CapacitorDesignation = "NA";
            }
            else
            {
                if (rowCapacitor[RuntimeDatabaseManager.CAPACITOR_COMM_REF_WITH_CB] != System.DBNull.Value)
                    capacitor.CapacitorDesignation = (string)rowCapacitor[RuntimeDatabaseManager.CAPACITOR_COMM_REF_WITH_CB];
                else
                    capacitor.CapacitorDesignation = "NA";
            }

            return capacitor;
        }

        /// <summary>
        /// Only the exact, case-sensitive code "F" means fixed; every other string, including an
        /// empty one, is treated as automatic.
        /// </summary>
        private static CapacitorNature ConvertDbNatureToCapacitorNature(string nature)
        {
            if (nature == "F")
                return CapacitorNature.Fixed;
            return CapacitorNature.Automatic;
        }

        /// <summary>
        /// The three known codes must match exactly; any other code, such as lower-case "std",
        /// yields CapacitorType.NA.
        /// </summary>
        private static CapacitorType ConvertDbTypeToCapacitorType(string type)
        {
            if (type == "STD")
                return CapacitorType.Classic;
            if (type == "H")
                return CapacitorType.Comfort;
            if (type == "SAH")
                return CapacitorType.Harmony;
            return CapacitorType.NA;
        }

    }
}
