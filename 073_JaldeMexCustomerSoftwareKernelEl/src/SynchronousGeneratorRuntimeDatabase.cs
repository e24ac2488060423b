using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Neutral methods to access Runtime database for gathering solutions for Load Flow
    /// </summary>
    public sealed class SynchronousGeneratorRuntimeDatabase
    {
        private SynchronousGeneratorRuntimeDatabase()
        {
        }

        #region Synchronous Generator

        public static List<SynchronousGeneratorSolution> GetSynchronousGenerators(SynchronousGenerator generator, double? powerDemand)
        {
            //If there is no synchronous generator with a rated power greater than or equal to power demand result will return empty.
            //Get the synchronous generator solutions list
            var solutions = new List<SynchronousGeneratorSolution>();

            var parameters = new List<IDbDataParameter>();
            var powerParameter = RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("powerParameter", powerDemand);
            // The demand is rounded to a whole number before comparison, with Math.Round's default
            // ties-to-even rule: 12.5 becomes 12 and 13.5 becomes 14. A demand of 12.4 therefore
            // matches a 12 rating.
            if (powerDemand != null)
            {
                // Project the powerParameter value to its nearest integer value.
                powerParameter.Value = Math.Round((double)powerDemand);
            }
            else
            {
                // With no demand given, the design's own rated power Sr is the lower bound.
                powerParameter.Value = generator.Sr.Value;
            }

            parameters.Add(powerParameter);

            // Ascending Sn puts the smallest rating that covers the demand first.
            string query = "SELECT" + " * FROM Generator WHERE Sn >=" + powerParameter.ParameterName + " ORDER BY Sn";
            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);

            //Datatable rows count.
            if (table.Rows.Count == 0)
            {
                // An empty list means no catalogue rating reaches the demand.
                return solutions;
            }

            solutions = CreateGeneratorSolutions(generator, table);

            return solutions;
        }

        /// <summary>
        /// Method for getting highest Sn Value Generator solutions
        /// </summary>
        /// <param name="generator"></param>
        /// <returns></returns>
        public static List<SynchronousGeneratorSolution> GetBiggestSynchronousGenerators(SynchronousGenerator generator)
        {
            var parameters = new List<IDbDataParameter>();

            // TOP 1 with descending Sn yields at most one offer; an empty catalogue gives an empty
            // list.
            string query = "Select TOP 1 * FROM Generator ORDER BY Sn DESC";
            DataTable table = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameters);

            return CreateGeneratorSolutions(generator, table);
        }

        /// <summary>
        /// Creation of generator solutions
        /// </summary>
        /// <param name="generator"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        private static List<SynchronousGeneratorSolution> CreateGeneratorSolutions(SynchronousGenerator generator, DataTable table)
        {
            var solutions = new List<SynchronousGeneratorSolution>();
            // Row order is kept, so offers follow the query's Sn ordering.
            foreach (DataRow dataRow in table.Rows)
            {
                var source = new SynchronousGeneratorSolution();

                // The invariant culture keeps text-to-number conversion independent of the
                // machine's regional settings.
                source.Sr = Convert.ToDouble(dataRow["Sn"], CultureInfo.InvariantCulture);
                source.Range = Convert.ToString(dataRow["Range"], CultureInfo.InvariantCulture);
                // Only Sn and Range come from the catalogue; every offer gets the same reactance
                // and resistance values from the design.
                source.XpdPercent = generator.XpdPercent.Value;
                source.Xsubdpercent = generator.XsubdPercent.Value;
                source.X0percent = generator.X0Percent.Value;
                source.RbValue = generator.Rb.Value;

                solutions.Add(source);
            }

            return solutions;
        }
        #endregion
    }
}
