using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    /// <summary>
    /// Keeps only solutions whose rating is at least the sizing current, gathered range by range.
    /// </summary>
    public class Bts16ReduceSolutionsNumberByRange : BtsFilter
    {
        /// <summary>
        /// Groups the valid solutions by Bts range and keeps those whose rating covers the sizing current.
        /// </summary>
        public override List<BtsSolution> Filter(List<BtsSolution> solutions)
        {
            // Rebuilt on each call, so grouping from a previous call never leaks into this one.
            solutionByRanges = new Dictionary<string, List<BtsSolution>>();
            foreach (BtsSolution bts in solutions)
            {

                if (IsBtsSolutionValid(bts))
                {
                    //Create dictionary entry if it doesn't exist 
                    if (!solutionByRanges.ContainsKey(bts.RangeDesignation))
                        solutionByRanges.Add(bts.RangeDesignation, new List<BtsSolution>());
                    solutionByRanges[bts.RangeDesignation].Add(bts);
                }
            }

            List<BtsSolution> returnedSol = new List<BtsSolution>();
            
            // Output follows dictionary value order, so solutions come out grouped by range rather
            // than in input order.
            foreach(List<BtsSolution> btsSol in solutionByRanges.Values)
            {
                foreach (BtsSolution sol in btsSol)
                {
                    // Equal rating passes; e.g. a 630 A rating with ISize 630 A is kept.
                    if (sol.Rating >= Wishes.ISize)
                        returnedSol.Add(sol);
                }
            }
            
            return returnedSol;
        }
        //Dictionary that store solutions by range
        private Dictionary<string, List<BtsSolution>> solutionByRanges;
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            // Every candidate is grouped; the rating test is done in Filter instead.
            return true;
        }

        public override SizingMessage ReturnErrorMessage()
        {
            if (!IsFixedSizing)
                return BuildBtsErrorMessage("Sizing.Bts.Error.NoBtsForISize", ElectricalPropertyBuilder.Build(Wishes.ISize, Power10Ratio.One, MksaUnit.Ampere), ElectricalPropertyBuilder.Build(Wishes.Conductore), ElectricalPropertyBuilder.Build(Wishes.GetMaxFeederCurrent(), Power10Ratio.One, MksaUnit.Ampere), ElectricalPropertyBuilder.Build(Wishes.KUser));
            return BuildBtsErrorMessage("Sizing.Bts.Error.CheckNoBtsForISize", ElectricalPropertyBuilder.Build(Wishes.RequestedDesignation), ElectricalPropertyBuilder.Build(Wishes.ISize, Power10Ratio.One, MksaUnit.Ampere));
        }
    }
}
