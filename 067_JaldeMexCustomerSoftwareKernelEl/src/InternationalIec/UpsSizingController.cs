using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// Class that handle UPS sizing.
    /// </summary>
    public class UpsSizingController : Kernel.ElectricalEquipmentSizing.UpsSizingController
    {
        /// <summary>
        /// Catalogue list loaded once and kept for later calls; NbUps and NbUpsForRedundancy are
        /// written onto these same objects, because ToList below copies the list but not the
        /// solutions.
        /// </summary>
        private List<UpsSolution> upsSolutions;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpsSizingController"/> class.
        /// </summary>
        protected internal UpsSizingController()
        {
        }

        /// <summary>
        /// Sizes the specified wishes.
        /// </summary>
        /// <param name="wishes">The wishes.</param>
        /// <returns></returns>
        public override UpsSizingResult Sizing(SizingWishes wishes)
        {
            // Any wishes that are not UPS wishes leave the solution state untouched and still
            // report Ok.
            UpsSizingWishes upsWishes = wishes as UpsSizingWishes;
            UpsSizingResult result = UpsSizingResult.Ok;

            if (upsWishes == null)
            {
                return result;
            }

            if (UpsSolutions != null)
            {
                UpsSolutions.Clear();
            }
            else
            {
                UpsSolutions = new SolutionCollection();
            }

            UpsSolutions = null;

            if (upsSolutions == null)
            {
                upsSolutions = UpsRuntimeDatabase.GetAllUps;
            }

            // Each filter below stays lazy, so every Count() call runs the whole chain again over
            // the catalogue.
            IEnumerable<UpsSolution> availableSolutions = upsSolutions.ToList();

            // filter the solutions regarding the frequency
            availableSolutions = availableSolutions.Where(upsSolution => upsSolution.UpsFrequency.Contains(upsWishes.NetworkFrequencyFilter));

            // First check if one of available UPS match, if not return resut NoSolutionFound
            if (availableSolutions.Count() == 0)
            {
                // Any frequency mismatch stops sizing before power or redundancy are looked at.
                return UpsSizingResult.NoSolutionFound;
            }

            // filter the solutions regarding the Output Voltage defined by user
            availableSolutions = availableSolutions.Where(upsSolution => upsWishes.OutVoltage == 0 || upsSolution.OutputVoltage == upsWishes.OutVoltage);

            // Check if one of available UPS match, if not return result NoSolutionFound
            if (availableSolutions.Count() == 0)
            {
                return UpsSizingResult.NoSolutionFound;
            }

            // calculate the needed number of Ups depending on the max parralel.
            double upsSdim = Math.Round(upsWishes.SDim, 3);

            // Entries are gathered here and removed after the loop, because the sequence being
            // enumerated must not change during the loop.
            List<UpsSolution> solutionsToRemove = new List<UpsSolution>();

            foreach (UpsSolution upsSolution in availableSolutions)
            {
                bool find = true;
                bool found = false;
                // NbUps grows one unit at a time until NbUps * Sr covers SDim, e.g. SDim 100, Sr
                // 30: 90 < 100, so 4 units giving 120. If the count passes MaxParallel first, e.g.
                // MaxParallel 3, the model is dropped. The counts restart for every call, so the
                // values left on the kept objects by an earlier call are not reused.
                upsSolution.NbUps = 1;
                upsSolution.NbUpsForRedundancy = 0;
                while (find && !found)
                {
                    if (upsSolution.NbUps * upsSolution.Sr < upsSdim)
                    {
                        upsSolution.NbUps++;
                    }
                    else
                    {
                        found = true;
                    }

                    if (upsSolution.NbUps > upsSolution.MaxParallel)
                    {
                        find = false;
                    }
                }

                if (!find)
                {
                    solutionsToRemove.Add(upsSolution);
                }
                else
                {
                    upsSolution.NbR1 = upsSolution.NbUps + upsSolution.NbUpsForRedundancy;
                }
            }

            availableSolutions = availableSolutions.Except(solutionsToRemove);

            if (upsWishes.Redundancy > 0)
            {
                // Redundant power is a percentage of SDim, e.g. SDim 100 at 50 % gives 50, so with
                // Sr 30 two extra units are needed.
                double upsWishRedundancySdim = upsWishes.SDim * upsWishes.Redundancy / 100;
                List<UpsSolution> solutionsToRemoveForRedundancy = new List<UpsSolution>();

                foreach (UpsSolution upsSolution in availableSolutions)
                {
                    // The redundant count restarts at one unit for every model, so earlier values
                    // are not reused.
                    upsSolution.NbUpsForRedundancy = 1;
                    bool find = true;
                    bool found = false;
                    while (find && !found)
                    {
                        if (upsSolution.NbUpsForRedundancy * upsSolution.Sr < upsWishRedundancySdim)
                        {
                            upsSolution.NbUpsForRedundancy++;
                        }
                        else
                        {
                            found = true;
                        }

                        // Main plus redundant units together must stay within MaxParallel,
                        // otherwise the model is dropped.
                        if (upsSolution.NbUpsForRedundancy + upsSolution.NbUps > upsSolution.MaxParallel)
                        {
                            find = false;
                        }
                    }

                    if (!find)
                    {
                        solutionsToRemoveForRedundancy.Add(upsSolution);
                    }
                    else
                    {
                        upsSolution.NbR1 = upsSolution.NbUps + upsSolution.NbUpsForRedundancy;
                    }
                }

                availableSolutions = availableSolutions.Except(solutionsToRemoveForRedundancy);
            }

            // check if one of available UPS match, if not return result NoSolutionFound
            if (availableSolutions.Count() == 0)
            {
                // Both the power check and the redundancy check can empty the list, so it is
                // tested again before ranking.
                return UpsSizingResult.NoSolutionFound;
            }

            // First: sort solutions by user preference to not have additional transfo
            // Second: By Total Rating, Which have the total rating power the closest to Dim.
            // Third: By marketing order
            if (!upsWishes.R1SEA.Equals(upsWishes.RoutSEA) || !upsWishes.R1SEA.Equals(upsWishes.R2SEA) || upsWishes.IsTransfoRequested == true)
            {
                // HasInternalTransfo is only a key when any SEA value differs or a transformer is
                // requested; false sorts before true, so models without an internal transformer
                // come first.
                if (upsWishes.Redundancy == 0)
                {
                    availableSolutions = availableSolutions.OrderBy(upsSolution => upsSolution.HasInternalTransfo).ThenBy(upsSolution => upsSolution.NbUps).ThenBy(upsSolution => upsSolution.SrTotal).ThenBy(upsSolution => upsSolution.MarketingOrder);
                }
                else
                {
                    // With redundancy the unit count is not a ranking key, only total rating and
                    // then marketing order.
                    availableSolutions = availableSolutions.OrderBy(upsSolution => upsSolution.HasInternalTransfo).ThenBy(upsSolution => upsSolution.SrTotal).ThenBy(upsSolution => upsSolution.MarketingOrder);
                }
            }
            else
            {
                if (upsWishes.Redundancy == 0)
                {
                    availableSolutions = availableSolutions.OrderBy(upsSolution => upsSolution.NbUps).ThenBy(upsSolution => upsSolution.SrTotal).ThenBy(upsSolution => upsSolution.MarketingOrder);
                }
                else
                {
                    availableSolutions = availableSolutions.OrderBy(upsSolution => upsSolution.SrTotal).ThenBy(upsSolution => upsSolution.MarketingOrder);
                }
            }

            UpsSolutions = new SolutionCollection(availableSolutions);

            // The list holds at least one entry after the check above, and the first entry is the
            // best-ranked model.
            UpsSolution = UpsSolutions.ElementAt(0) as UpsSolution;

            // Solution Found.
            return result;
        }
    }
}
