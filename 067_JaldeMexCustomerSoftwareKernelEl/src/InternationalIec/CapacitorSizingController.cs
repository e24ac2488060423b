using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// Sizing controller for capacitors.
    /// </summary>
    public class CapacitorSizingController : ElectricalEquipmentSizing.CapacitorSizingController
    {
        private List<CapacitorSolution> capacitorSolutions;

        #region Constructors

        /// <summary>
        /// Constructor with no parameter.
        /// </summary>
        protected internal CapacitorSizingController() : base()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds one or more Capacitor(s) that match the given sizing wishes.
        /// If several results are found, the collection CapacitorSolutions contains the list of solutions.
        /// </summary>
        /// <param name="wishes">The sizing wishes.</param>
        /// <returns>Result of the sizing.</returns>
        public override CapacitorSizingResult Sizing(SizingWishes wishes)
        {
            // Any wishes that are not CapacitorSizingWishes become null here and are rejected by
            // CheckWishes.
            CapacitorSizingWishes electricalEquipmentSizingWishes =
                // ReSharper disable once AssignNullToNotNullAttribute
                wishes as CapacitorSizingWishes;

            if (CheckWishes(electricalEquipmentSizingWishes))
            {
                if (CapacitorSolutions != null)
                {
                    CapacitorSolutions.Clear();
                }
                else
                {
                    CapacitorSolutions = new SolutionCollection();
                }

                // Reset before any early return, so a NoSizingRequired or NoSolution… result
                // leaves an empty collection and no selected solution.
                this.CapacitorSolution = null;
                if (this.capacitorSolutions == null)
                {
                    // Loaded once per controller instance and reused by later Sizing calls, so
                    // catalogue changes after the first call are not seen here.
                    this.capacitorSolutions = CapacitorRuntimeDatabase.GetAllCapacitors;
                }

                // Copy of the cached list; every later Count() re-runs the whole deferred Where
                // chain over it.
                IEnumerable<CapacitorSolution> filteredCapacitors = this.capacitorSolutions.ToList();

                // No sizing is required if there is no reactive power to compensate.
                if (electricalEquipmentSizingWishes.TotalReactivePowerToCompensateFilter <= 0 || electricalEquipmentSizingWishes.DownstreamReactivePower <= 0)
                {
                    // Zero or negative power on either side means nothing to compensate; this is
                    // tested before the catalogue is checked.
                    return CapacitorSizingResult.NoSizingRequired;
                }

                // If no capacitor is found => return CapacitorSizingResult.NoCapacitorFetchedFromDatabase.
                if (filteredCapacitors.Count() == 0)
                {
                    return CapacitorSizingResult.NoCapacitorFetchedFromDatabase;
                }

                // Filter on the voltage.
                filteredCapacitors = filteredCapacitors.Where(capacitorSolution => capacitorSolution.VoltageMin <= electricalEquipmentSizingWishes.VoltageFilter && electricalEquipmentSizingWishes.VoltageFilter <= capacitorSolution.VoltageMax);

                // If no solution found => return CapacitorSizingResult.NoSolutionForVoltage.
                if (filteredCapacitors.Count() == 0)
                {
                    return CapacitorSizingResult.NoSolutionForVoltage;
                }

                // Filter on the frequency.
                filteredCapacitors = filteredCapacitors.Where(capacitorSolution => capacitorSolution.CapacitorFrequency == electricalEquipmentSizingWishes.NetworkFrequencyFilter);

                // If no solution found => return CapacitorSizingResult.NoSolutionForFrequency.
                if (filteredCapacitors.Count() == 0)
                {
                    return CapacitorSizingResult.NoSolutionForFrequency;
                }

                // Filter on the capacitor nature.
                if (electricalEquipmentSizingWishes.CalculatedNatureFilter == CapacitorNature.Fixed)
                {
                    // A Fixed request also accepts Automatic banks; any other nature accepts
                    // Automatic only.
                    filteredCapacitors = filteredCapacitors.Where(capacitorSolution => capacitorSolution.Nature == CapacitorNature.Fixed || capacitorSolution.Nature == CapacitorNature.Automatic);
                }
                else
                {
                    filteredCapacitors = filteredCapacitors.Where(capacitorSolution => capacitorSolution.Nature == CapacitorNature.Automatic);
                }

                // If no solution found => return CapacitorSizingResult.NoSolutionForNature.
                if (filteredCapacitors.Count() == 0)
                {
                    return CapacitorSizingResult.NoSolutionForNature;
                }

                // Returns NoSolutionForType if the capacitor type filter isn't a valid value
                if (electricalEquipmentSizingWishes.Type == CapacitorType.NA)
                {
                    // NA is rejected before any type filtering, so it never reaches the fallbacks.
                    return CapacitorSizingResult.NoSolutionForType;
                }

                // Materialized so each type fallback restarts from the nature-filtered set rather
                // than from the type-filtered query that just came back empty.
                IEnumerable<CapacitorSolution> filteredCapacitorsByNature = filteredCapacitors.ToList();

                // Apply smart logic on the capacitor type.
                if (electricalEquipmentSizingWishes.Type == CapacitorType.Classic)
                {
                    filteredCapacitors = filteredCapacitors.Where(capacitorSolution => capacitorSolution.Type == CapacitorType.Classic);

                    if (filteredCapacitors.Count() == 0)
                    {
                        // Fallback when no Classic capacitor exists: accept every other type.
                        filteredCapacitors = filteredCapacitorsByNature.Where(capacitorSolution => capacitorSolution.Type != CapacitorType.Classic);
                    }
                }
                else if (electricalEquipmentSizingWishes.Type == CapacitorType.Comfort)
                {
                    filteredCapacitors = filteredCapacitors.Where(capacitorSolution => capacitorSolution.Type == CapacitorType.Comfort);

                    if (filteredCapacitors.Count() == 0)
                    {
                        // Fallback when no Comfort capacitor exists: accept any type other than
                        // Classic and Comfort.
                        filteredCapacitors = filteredCapacitorsByNature.Where(capacitorSolution => capacitorSolution.Type != CapacitorType.Classic && capacitorSolution.Type != CapacitorType.Comfort);
                    }
                }
                else if (electricalEquipmentSizingWishes.Type == CapacitorType.Harmony)
                {
                    filteredCapacitors = filteredCapacitors.Where(capacitorSolution => capacitorSolution.Type == CapacitorType.Harmony);

                    if (filteredCapacitors.Count() == 0)
                    {
                        // Fallback when no Harmony capacitor exists: accept only types other than
                        // Classic, Comfort and Harmony.
                        filteredCapacitors = filteredCapacitorsByNature.Where(capacitorSolution => capacitorSolution.Type != CapacitorType.Classic && capacitorSolution.Type != CapacitorType.Comfort && capacitorSolution.Type != CapacitorType.Harmony);
                    }
                }

                // If no solution found => return CapacitorSizingResult.NoSolutionForType.
                if (filteredCapacitors.Count() == 0)
                {
                    return CapacitorSizingResult.NoSolutionForType;
                }

                // Filter on the reactive power range.
                filteredCapacitors = filteredCapacitors.Where(capacitorSolution => capacitorSolution.ReactivePowerInstalled * electricalEquipmentSizingWishes.VoltageFilter / 400 >= electricalEquipmentSizingWishes.TotalReactivePowerToCompensateFilter
                                                                                && capacitorSolution.ReactivePowerInstalled * electricalEquipmentSizingWishes.VoltageFilter / 400 < 3 * electricalEquipmentSizingWishes.TotalReactivePowerToCompensateFilter);

                // Filter on the installation type
                if (electricalEquipmentSizingWishes.InstallationTypeFilter != CapacitorInstallationType.NotApply)
                {
                    // NotApply means no installation type constraint.
                    filteredCapacitors = filteredCapacitors.Where(capacitorSolution => capacitorSolution.InstallationType == electricalEquipmentSizingWishes.InstallationTypeFilter);
                }

                // Sort by nature, installationType, range name, power and the accord type, then by marketing order
                filteredCapacitors = filteredCapacitors.OrderBy(capacitorSolution => capacitorSolution.Nature).ThenBy(capacitorSolution => capacitorSolution.InstallationType).ThenBy(capacitorSolution => capacitorSolution.RangeName).ThenBy(capacitorSolution => capacitorSolution.ReactivePowerInstalled).ThenBy(capacitorSolution => capacitorSolution.Accord);
                // OrderBy is stable, so sorting again by MarketingOrder makes it the primary key;
                // the nature/installation/range/power/accord order from the line above only breaks
                // ties between equal MarketingOrder values.
                filteredCapacitors = filteredCapacitors.OrderBy(capacitorSolution => capacitorSolution.MarketingOrder);

                // There is a solution
                if (filteredCapacitors.Count() != 0)
                {
                    // Creates the solution list and stores it in the sizing controller
                    CapacitorSolutions = new SolutionCollection(filteredCapacitors);

                    // Returns the first solution of the filtered list.
                    CapacitorSolution = CapacitorSolutions.ElementAt(0) as CapacitorSolution;

                    // Compute finalCosFi and pollution for the solutions
                    this.ComputeFinalCosPhiAndPollution(electricalEquipmentSizingWishes.UpstreamReactivePower, electricalEquipmentSizingWishes.DownstreamReactivePower, electricalEquipmentSizingWishes.ActivePower, electricalEquipmentSizingWishes.PollutionFilter);
                }
                else
                {
                    // The reactive power window (installed power scaled by voltage/400, from 1x up
                    // to but excluding 3x the power to compensate) and the installation type
                    // filter have no result code of their own and end here when they empty the
                    // list.
                    return CapacitorSizingResult.NoSolutionFound;
                }

                return CapacitorSizingResult.Ok;
            }

            // Reached only for null or wrongly typed wishes.
            return CapacitorSizingResult.NoSolutionFound;
        }

        #endregion

        /// <summary>
        /// Used to check that the sizing wishes are not null.
        /// </summary>
        /// <param name="capacitorWishes">Capacitor sizing wishes to check.</param>
        /// <returns>True if the sizing wishes are valid.</returns>
        private static bool CheckWishes(CapacitorSizingWishes capacitorWishes)
        {
            return capacitorWishes != null;
        }
        private void ComputeFinalCosPhiAndPollution(double upstreamReactivePower, double downstreamReactivePower, double activePower, double pollutionFilter)
        {
            // The solutions share instances with the cached catalogue list, so Pollution and
            // FinalCosPhi set here stay on those objects for later calls.
            foreach (CapacitorSolution capacitorSolution in this.CapacitorSolutions)
            {
                // Every solution gets the same requested pollution value.
                capacitorSolution.Pollution = pollutionFilter;
                // Reactive power left after compensation, e.g. upstream 30 + downstream 50 -
                // installed 60 = 20. Overcompensation gives a negative value, which the squaring
                // below makes give the same result as the positive one.
                double deltaReactivePower = upstreamReactivePower + downstreamReactivePower - capacitorSolution.ReactivePowerInstalled;
                var apparentPower = Math.Sqrt(Math.Pow(activePower, 2) + Math.Pow(deltaReactivePower, 2));
                // With active power 100 and delta 20: S = sqrt(10000 + 400) ≈ 101.98, cos phi ≈
                // 0.98. If both active power and delta are 0, this is 0/0 and yields NaN.
                capacitorSolution.FinalCosPhi = activePower / apparentPower;
            }
        }
    }
}
