/*
 * Reads surge protective device offers from the runtime database by joining the SPD and SPDRange
 * tables with a link table, and turns each row into a SurgeArresterDataSolution through
 * ConvertDatabaseOffer. GetAllSurgeArresters filters by a set of sizing wishes, and
 * GetFullSpdCatalog returns the whole circuit-breaker-linked catalog. GetSpdDataTable returns the
 * raw rows for one exact product, and GetMaxIscList lists the distinct short-circuit ratings
 * available for a polarity, Imax and voltage. The ? markers are positional, so every method adds
 * its parameters in the same order as its markers appear in the SQL text. ConvertToPolarityString
 * supplies the polarity codes that the SPD.Polarity column is compared against.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using static JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.RuntimeDatabaseManager;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public sealed class SurgeArresterRuntimeDatabase : BaseRuntimeDatabase
    {
        /// <summary>
        /// Builds the query in three parts: the SPD and range join, a link join chosen by the fuse
        /// flag, then a WHERE clause with optional filters appended. It returns one solution per
        /// joined row.
        /// </summary>
        public static List<SurgeArresterDataSolution> GetAllSurgeArresters(SurgeArresterSizingWishes sizingWishes)
        {
            string sqlRequest =
                @"SELECT spd.* , range.*, link.*
                
                FROM 
                    ( 
                          SPD as spd INNER JOIN SPDRange as range ON 
                          (
                                spd.SPDRangeId = range.SPDRangeId
                          )
                    )";

            // The link table decides whether offers come with fuse or circuit-breaker pairing
            // data; the same flag is passed to ConvertDatabaseOffer so it reads the matching
            // link.* columns.
            if (sizingWishes.IsFuseCombinationUnit)
            {
                sqlRequest +=
                    @" INNER JOIN SPDTOFUSE as link ON 
                    (
                         spd.SPDId = link.SpdId
                    )";
            }
            else
            {
                sqlRequest +=
                    @" INNER JOIN SPDToCBLink as link ON 
                    (
                         spd.SPDId = link.SpdId
                    )";
            }

            // The wished voltage must lie inside the SPD's operating range, for example 230
            // matches a row with Min 200 and Max 250. Imax, polarity and the IT flag must match
            // exactly.
            sqlRequest += @" WHERE
                  spd.MinOperatingVoltage <= ? AND 
                  spd.MaxOperatingVoltage >= ? AND
                  spd.Imax = ? AND 
                  spd.Polarity = ? AND
                  spd.IsApplicableForIT = ?";

            // A StringBuilder is used from here because the optional clauses below are appended to
            // the request conditionally.
            StringBuilder Myrequest = new StringBuilder(sqlRequest);

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // The same voltage is bound twice, once for each voltage marker, in WHERE-clause
            // order.
            parameters.Add(KernelManager.CreateDBDataParameter("spd.MinOperatingVoltage", sizingWishes.Voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("spd.MaxOperatingVoltage", sizingWishes.Voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("spd.Imax", sizingWishes.Imax));
            // A polarity with no mapping becomes an empty string, which is then used as the filter
            // value.
            parameters.Add(KernelManager.CreateDBDataParameter("spd.Polarity", ConvertToPolarityString(sizingWishes.Polarity)));
            parameters.Add(KernelManager.CreateDBDataParameter("spd.IsApplicableForIT", sizingWishes.IsIT440Range));

            // The class filter and the risk filter are exclusive: the risk category is applied
            // only when the type is not Class1Or2. Class is compared to the enum member's name as
            // text.
            if (sizingWishes.TypeOrClass == SurgeArresterType.Class1Or2)
            {
                Myrequest.Append(@" AND spd.Class = ?");
                parameters.Add(KernelManager.CreateDBDataParameter("spd.Class", sizingWishes.TypeOrClass.ToString()));
            }
            else if (sizingWishes.RiskCategory != RiskCategoryEnumeration.None)
            {
                Myrequest.Append(@" AND spd.RiskType = ?");
                parameters.Add(KernelManager.CreateDBDataParameter("spd.RiskType", sizingWishes.RiskCategory.ToString()));
            }

            if (sizingWishes.DisconnectorType != DisconnectorType.None)
            {
                // The ORDER BY is part of this appended text and must stay last, so results are
                // sorted by range marketing order, then SPD marketing order, only when a
                // disconnector filter is present.
                Myrequest.Append(@" AND range.HasIntegratedDisconnector = ? ORDER BY range.MarketingOrder,spd.MarketingOrder");
                parameters.Add(KernelManager.CreateDBDataParameter("range.HasIntegratedDisconnector", sizingWishes.HasIntegratedDisconnecter));
            }

            DataTable dataBaseOffers = KernelManager.ExecuteQueryToDataTable(Myrequest.ToString(), parameters);
            List<SurgeArresterDataSolution> result = new List<SurgeArresterDataSolution>();

            foreach (DataRow row in dataBaseOffers.Rows)
            {
                result.Add(ConvertDatabaseOffer(row, sizingWishes.IsFuseCombinationUnit));
            }

            return result;
        }


        /// <summary>
        /// Returns every circuit-breaker-linked SPD, converted with the fuse flag set to false so
        /// the circuit-breaker link columns are read.
        /// </summary>
        public static List<SurgeArresterDataSolution> GetFullSpdCatalog()
        {
            string sqlRequest =
                @"SELECT spd.*, range.*, link.*
                FROM 
                    ( 
                          SPD as spd INNER JOIN SPDRange as range ON 
                          (
                                spd.SPDRangeId = range.SPDRangeId
                          )
                    ) 
                INNER JOIN SPDToCBLink as link ON 
                    (
                         spd.SPDId = link.SpdId
                    )
                WHERE
                    spd.Polarity <> ?";

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // The marker is bound to the four-letter text NULL, so rows holding that text are
            // excluded; under SQL rules, rows whose Polarity is a real NULL also fail the <> test.
            parameters.Add(KernelManager.CreateDBDataParameter("spd.Polarity", "NULL"));

            DataTable dataBaseOffers = KernelManager.ExecuteQueryToDataTable(sqlRequest, parameters);
            List<SurgeArresterDataSolution> result = new List<SurgeArresterDataSolution>();

            foreach (DataRow row in dataBaseOffers.Rows)
            {
                result.Add(ConvertDatabaseOffer(row, false));
            }

            return result;
        }

        /// <summary>
        /// Returns the unconverted joined rows for one product, identified by exact designation,
        /// Imax, polarity code, range name and link.maxIsc. Polarity here is already the stored
        /// text code, not the enumeration.
        /// </summary>
        public static DataTable GetSpdDataTable(string range, double imax, string designation, double isc, string polarity)
        {
            string sqlRequest =
                @"SELECT spd.*, range.*, link.*
                FROM 
                    ( 
                          SPD as spd INNER JOIN SPDRange as range ON 
                          (
                                spd.SPDRangeId = range.SPDRangeId
                          )
                    ) 
                INNER JOIN SPDToCBLink as link ON 
                    (
                         spd.SPDId = link.SpdId
                    )
                WHERE
                  spd.Designation = ? AND
                  spd.Imax = ? AND
                  spd.Polarity = ? AND
                  range.Range = ? AND
                  link.maxIsc = ?";

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(KernelManager.CreateDBDataParameter("spd.Designation", designation));
            parameters.Add(KernelManager.CreateDBDataParameter("spd.Imax", imax));
            parameters.Add(KernelManager.CreateDBDataParameter("spd.Polarity", polarity));
            parameters.Add(KernelManager.CreateDBDataParameter("range.Range", range));
            parameters.Add(KernelManager.CreateDBDataParameter("link.maxIsc", isc));

            return KernelManager.ExecuteQueryToDataTable(sqlRequest, parameters); ;
        }

        /// <summary>
        /// Returns the distinct maxIsc values, in ascending order, from circuit-breaker links of
        /// SPDs matching the polarity, Imax, voltage range and IT flag. Each DataRow holds a single
        /// maxIsc column.
        /// </summary>
        public static List<DataRow> GetMaxIscList(double imax, PolarityEnumeration polarity, double voltage,bool isIt440)
        {
            string sqlRequest =
                @"SELECT Distinct(maxIsc) from SPDToCBLink WHERE SpdId in 
                    (SELECT SPDId from SPD WHERE Polarity = ? AND Imax = ? AND MinOperatingVoltage <= ? AND MaxOperatingVoltage >= ? AND IsApplicableForIT = ?) 
                    Order By maxIsc ASC";

            // The order here follows the subquery markers (Polarity, Imax, Min, Max, IT), which
            // differs from the order used in GetAllSurgeArresters.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(KernelManager.CreateDBDataParameter("Polarity", ConvertToPolarityString(polarity)));
            parameters.Add(KernelManager.CreateDBDataParameter("Imax", imax));
            parameters.Add(KernelManager.CreateDBDataParameter("MinOperatingVoltage", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("MaxOperatingVoltage", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("IsApplicableForIT", isIt440));

            return KernelManager.ExecuteQueryToDataTable(sqlRequest, parameters).AsEnumerable().ToList();
        }

        /// <summary>
        /// Field mapping is left to UpdateFromDataRow; the flag tells it which kind of link columns
        /// the row carries.
        /// </summary>
        private static SurgeArresterDataSolution ConvertDatabaseOffer(DataRow rowSurgeArrester, bool IsFuseCombinationUnit)
        {
            SurgeArresterDataSolution spd = new SurgeArresterDataSolution();
            spd.UpdateFromDataRow(rowSurgeArrester, IsFuseCombinationUnit);
            return spd;
        }

        /// <summary>
        /// Maps each polarity to the text code stored in SPD.Polarity. Pairs of members share a
        /// code, for example OnePhasePlusNeutral and OnePhaseNeutral both give "1P+N".
        /// </summary>
        private static string ConvertToPolarityString(PolarityEnumeration polarityEnumeration)
        {
            switch (polarityEnumeration)
            {
                case PolarityEnumeration.OnePhasePlusNeutral:
                case PolarityEnumeration.OnePhaseNeutral:
                    return "1P+N";
                case PolarityEnumeration.SinglePhase:
                    return "1P";
                case PolarityEnumeration.ThreePhases:
                    return "3P";
                case PolarityEnumeration.ThreePhasesPlusNeutral:
                case PolarityEnumeration.ThreePhasesNeutral:
                    return "3P+N";
                case PolarityEnumeration.TwoPhases:
                    return "2P";
                default:
                    return string.Empty;
            }
        }
    }
}
