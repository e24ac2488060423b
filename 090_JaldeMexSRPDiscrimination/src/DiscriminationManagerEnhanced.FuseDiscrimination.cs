using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JaldeMex.SRP.Discrimination
{
    public partial class DiscriminationManagerEnhanced : DiscriminationManager
    {

        public List<DiscriminationFuse> GetDiscriminationFuseWithUpStreamCB(String upStreamCB, String upTripUnit, int voltage, double rating)
        {
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // Both voltage bounds receive the same value, so a row matches when its range contains
            // that voltage. The same holds for the rating bounds.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPRATINGMIN", rating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPRATINGMAX", rating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker1", upStreamCB + "|%"));
            // The four LIKE patterns match the designation as the first, last, middle or only
            // entry of a '|'-separated list, so "A" matches "A|B", "B|A", "B|A|C" and "A" but not
            // "AB|C". The order of these parameters must follow the '?' placeholders in the query
            // text, because they are bound by position.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker2", "%|" + upStreamCB));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker3", "%|" + upStreamCB + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpBreaker4", upStreamCB));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit1", upTripUnit + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit2", "%|" + upTripUnit));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit3", "%|" + upTripUnit + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpTripUnit4", upTripUnit));

            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
                        @"SELECT DISTINCT DownFuseTechnology, DownFuseType, Limit, DownRatingMin, DownRatingMax
                FROM DiscriminationCBFuse
                WHERE
                    VoltageMin <= ? AND
                    VoltageMax >= ? AND
                    UpRatingMin <= ? AND
                    UpRatingMax >= ? AND
                    (UpBreakers like ? or UpBreakers like ? or UpBreakers like ? or UpBreakers like ?) AND
                    (UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ? or UpTripUnits like ?)"
                , parameters);

            List<DiscriminationFuse> discriminationFuses = new List<DiscriminationFuse>();

            DiscriminationFuse discriminationFuse = new DiscriminationFuse();
            foreach (DataRow row in table.AsEnumerable())
            {
                string technology = row["DownFuseTechnology"].ToString();
                string type = row["DownFuseType"].ToString();
                string limit = row["Limit"].ToString();
                // A null field gives an empty string, so a missing bound still yields text such as
                // " - 63".
                string rangeLimit = row["DownRatingMin"]?.ToString() + " - " + row["DownRatingMax"]?.ToString();

                discriminationFuse = new DiscriminationFuse()
                {
                    Technology = technology,
                    Type = type,
                    Limit = limit,
                    RatingRange = rangeLimit
                };

                // DISTINCT in the query already removes duplicate rows. This check only removes
                // further entries if DiscriminationFuse defines equality over its values, because
                // otherwise Contains compares references and never finds a new object.
                if (!discriminationFuses.Contains(discriminationFuse))
                {
                    discriminationFuses.Add(discriminationFuse);
                }
            }
            return discriminationFuses;
        }

        public List<DiscriminationFuse> GetDiscriminationFuseWithDownStreamCB(string downStreamCB, string downTripUnit, int voltage, double rating)
        {
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNRATINGMIN", rating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNRATINGMAX", rating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker1", downStreamCB + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker2", "%|" + downStreamCB));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker3", "%|" + downStreamCB + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownBreaker4", downStreamCB));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit1", downTripUnit + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit2", "%|" + downTripUnit));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit3", "%|" + downTripUnit + "|%"));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownTripUnit4", downTripUnit));

            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
                        @"SELECT DISTINCT UpFuseType, UpFuseTechnology, Limit, UpRatingMin, UpRatingMax
                FROM DiscriminationFuseCB
                WHERE
                    VoltageMin <= ? AND
                    VoltageMax >= ? AND
                    DownRatingMin <= ? AND
                    DownRatingMax >= ? AND
                    (DownBreakers like ? or DownBreakers like ? or DownBreakers like ? or DownBreakers like ?) AND
                    (DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ? or DownTripUnits like ?)"
                , parameters);

            List<DiscriminationFuse> discriminationFuses = new List<DiscriminationFuse>();

            DiscriminationFuse discriminationFuse = new DiscriminationFuse();
            foreach (DataRow row in table.AsEnumerable())
            {
                // This query returns type before technology, unlike the upstream queries. Columns
                // are read by name, so the column order does not matter here.
                string type = row["UpFuseType"].ToString();
                string technology = row["UpFuseTechnology"].ToString();
                string limit = row["Limit"].ToString();
                string rangeLimit = row["UpRatingMin"]?.ToString() + " - " + row["UpRatingMax"]?.ToString();

                discriminationFuse = new DiscriminationFuse()
                {
                    Technology = technology,
                    Type = type,
                    Limit = limit,
                    RatingRange = rangeLimit
                };
                if (!discriminationFuses.Contains(discriminationFuse))
                {
                    discriminationFuses.Add(discriminationFuse);
                }
            }
            return discriminationFuses;
        }

        public List<DiscriminationFuse> GetDiscriminationFuseWithUpStreamFuse(string upStreamFuseType, string upStreamFuseTechnology,
            int voltage, double rating, double? dividingfactor = 1.6)
        {
            // A null factor makes this comparison false, so null passes the check and the 1.6
            // default is used below.
            if (dividingfactor <= 0)
                throw new System.ArgumentException("dividingfactor cannot be less than or equal to 0, provide a proper value. If you are not sure pass a null instead");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPRATINGMIN", rating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPRATINGMAX", rating));
            // The downstream maximum rating is the upstream rating divided by the factor and
            // rounded up, e.g. 100 / 1.6 = 62.5 gives 63. A null factor falls back to 1.6.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNRATINGMAX", Math.Ceiling(rating / (dividingfactor.HasValue ? dividingfactor.Value : 1.6))));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpFuseType", upStreamFuseType));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("UpFuseTechnology", upStreamFuseTechnology));

            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
                        @"SELECT DISTINCT DownFuseType, DownFuseTechnology, Limit, DownRatingMin, DownRatingMax
                FROM DiscriminationFuseFuse
                WHERE
                    VoltageMin <= ? AND
                    VoltageMax >= ? AND
                    UpRatingMin <= ? AND
                    UpRatingMax >= ? AND
                    DownRatingMax <= ? AND
                    UpFuseType = ? AND
                    UpFuseTechnology = ?;"
                , parameters);

            List<DiscriminationFuse> discriminationFuses = new List<DiscriminationFuse>();

            DiscriminationFuse discriminationFuse = new DiscriminationFuse();
            foreach (DataRow row in table.AsEnumerable())
            {
                string technology = row["DownFuseTechnology"].ToString();
                string type = row["DownFuseType"].ToString();
                string limit = row["Limit"].ToString();
                string rangeLimit = row["DownRatingMin"]?.ToString() + " - " + row["DownRatingMax"]?.ToString();

                discriminationFuse = new DiscriminationFuse()
                {
                    Technology = technology,
                    Type = type,
                    Limit = limit,
                    RatingRange = rangeLimit
                };

                if (!discriminationFuses.Contains(discriminationFuse))
                {
                    discriminationFuses.Add(discriminationFuse);
                }
            }
            return discriminationFuses;
        }

        public List<DiscriminationFuse> GetDiscriminationFuseWithDownStreamFuse(string downStreamFuseType, string downStreamFuseTechnology,
            int voltage, double rating, double? multiplyfactor = 1.6)
        {
            // A null factor makes this comparison false, so null passes the check and the 1.6
            // default is used below.
            if (multiplyfactor <= 0)
                throw new System.ArgumentException("multiplyfactor cannot be less than or equal to 0, provide a proper value. If you are not sure pass a null instead");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNRATINGMIN", rating));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DOWNRATINGMAX", rating));
            // The upstream minimum rating is the downstream rating times the factor and rounded
            // up, e.g. 40 * 1.6 = 64. A null factor falls back to 1.6.
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPRATINGMIN", Math.Ceiling(rating * (multiplyfactor.HasValue ? multiplyfactor.Value : 1.6))));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownFuseType", downStreamFuseType));
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("DownFuseTechnology", downStreamFuseTechnology));

            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
                       @"SELECT DISTINCT UpFuseType, UpFuseTechnology, Limit, UpRatingMin, UpRatingMax
                FROM DiscriminationFuseFuse
                WHERE
                    VoltageMin <= ? AND
                    VoltageMax >= ? AND
                    DownRatingMin <= ? AND
                    DownRatingMax >= ? AND
                    UPRatingMin >= ? AND
                    DownFuseType = ? AND
                    DownFuseTechnology = ?;
                    "
                , parameters);

            List<DiscriminationFuse> discriminationFuses = new List<DiscriminationFuse>();

            DiscriminationFuse discriminationFuse = new DiscriminationFuse();
            foreach (DataRow row in table.AsEnumerable())
            {
                string type = row["UpFuseType"].ToString();
                string technology = row["UpFuseTechnology"].ToString();
                string limit = row["Limit"].ToString();
                string rangeLimit = row["UpRatingMin"]?.ToString() + " - " + row["UpRatingMax"]?.ToString();

                discriminationFuse = new DiscriminationFuse()
                {
                    Technology = technology,
                    Type = type,
                    Limit = limit,
                    RatingRange = rangeLimit
                };
                if (!discriminationFuses.Contains(discriminationFuse))
                {
                    discriminationFuses.Add(discriminationFuse);
                }
            }
            return discriminationFuses;
        }

        /// <summary>
        /// Returns the range of the first row found, or an empty string when the designation is not
        /// known. If a designation appears in more than one range, the row chosen depends on the
        /// database.
        /// </summary>
        public String GetRangeWithDesignation(String designation)
        {
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DESIGNATION", designation));

            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
                       @"SELECT DISTINCT Range
                FROM CBBreakerRange cbr, CBBreaker cb
                WHERE
                    Designation = ? AND
                    cbr.CBBreakerRangeId = cb.CBBreakerRangeId"
                , parameters);
            if (table.Rows.Count > 0)
            {
                return table.Rows[0]["Range"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns an empty list when the table has no rows, never null. The parameter list is
        /// empty because the query has no placeholders.
        /// </summary>
        public List<String> GetAllDesignation()
        {
            List<String> designations = new List<string>();
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(
                       @"SELECT DISTINCT Designation
                FROM CBBreaker"

                , parameters);
            if (table.Rows.Count > 0)
            {
                foreach (DataRow row in table.AsEnumerable())
                {
                    designations.Add(row["Designation"].ToString());
                }
            }
            return designations;
        }
        /// <summary>
        /// Both devices are resolved against IEC at the given voltage. Curves must be updated
        /// before the settings are applied, so the settings act on the loaded curves.
        /// </summary>
        public void LoadSolutions(IProtectionChoiceSettings aUpstreamDevice, IProtectionChoiceSettings aDownstreamDevice,int voltage)
        {
            this.downstreamDevice = aDownstreamDevice;
            this.upstreamDevice = aUpstreamDevice;

            // The 'as' cast yields null if the built solution is not a SwitchgearSolution, and the
            // curve update then receives null.
            this.upstreamDeviceSolution = SwitchgearManualChoiceController.BuildDbSolutionFromUserSelection(this.upstreamDevice, SwitchgearStandardTypeOf.IEC,voltage) as SwitchgearSolution;
            this.downstreamDeviceSolution = SwitchgearManualChoiceController.BuildDbSolutionFromUserSelection(this.downstreamDevice, SwitchgearStandardTypeOf.IEC, voltage) as SwitchgearSolution;

            CurveController.UpdateSolutionCurve(this.upstreamDeviceSolution, false);
            CurveController.UpdateSolutionCurve(this.downstreamDeviceSolution, false);

            ApplySettings(this.upstreamDevice, this.upstreamDeviceSolution);
            ApplySettings(this.downstreamDevice, this.downstreamDeviceSolution);
        }
        /// <summary>
        /// Writes the sensitivity and time-delay values to both the curve and the solution so the
        /// two stay the same. Each setting's Value is read directly, so these settings must be
        /// present.
        /// </summary>
        public void ApplyRcdSettings(RcdFunctionSetting settings, RcdSolution solution)
        {
            solution.RcdCurve.UpdateSensitivityParameter(settings.SensitivitySettings.SensitivitySetting.Value);
            solution.RcdCurve.UpdateTempoParameter(settings.TempoSettings.TempoSetting.Value);
            solution.UpdateTempoSetting(settings.TempoSettings.TempoSetting.Value);
            solution.Sensivity = settings.SensitivitySettings.SensitivitySetting.Value;
        }
    }
}
