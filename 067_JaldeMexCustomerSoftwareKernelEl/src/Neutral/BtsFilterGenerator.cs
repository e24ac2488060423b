using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    /// <summary>
    /// Produces the ordered check list for one busbar trunking sizing request; the list order is
    /// the order in which the checks are run.
    /// </summary>
    public class BtsFilterGenerator
    {
        #region Methods

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "For IF on IsFixedSizing")]
        public virtual List<BtsFilter> GenerateFilters(BtsSizingWishes sizingWishes, bool isFixedSizing)
        {
            List<BtsFilter> btsFilters = new List<BtsFilter>();
            // A null range or designation means nothing was requested, so that check is left out.
            if (sizingWishes.RequestedRangeDesignation != null)
            {
                btsFilters.Add(new BtsRangeFilter());
            }

            if (sizingWishes.RequestedDesignation != null)
            {
                btsFilters.Add(new BtsDesignationFilter());
            }

            // The distribution-line range restriction applies only when neither a range nor a
            // designation was requested, and only with a non-empty allowed list.
            if (sizingWishes.RequestedRangeDesignation == null && sizingWishes.RequestedDesignation == null &&
                sizingWishes.IsConnectedToDL && sizingWishes.AllowedRangesforDL != null &&
                sizingWishes.AllowedRangesforDL.Count > 0)
            {
                btsFilters.Add(new BtsRangeFilterForDl());
            }

            btsFilters.Add(new BtsApplicationFilter());

            // Any feeder in the coordination list counts as lighting, so a mixed list gets these
            // checks and the lighting PE check.
            if (
                sizingWishes.BtsSizingWhishesCoordinationList.Any(
                    whishe => whishe.Application == BtsApplicationTypeOf.Feeder))
            {
                btsFilters.Add(new Bts02CanHoldLightningFilter());
                btsFilters.Add(new Bts03FixingDistanceFilter());
            }

            // The automatic-choice check is added only for automatic sizing; fixed sizing skips
            // it.
            if (!isFixedSizing)
            {
                btsFilters.Add(new Bts04AutomaticChoiceFilter());
            }

            btsFilters.Add(new Bts05VoltageFilter());
            btsFilters.Add(new Bts06ConductorFilter());
            btsFilters.Add(new Bts06BisConductorFilter());
            btsFilters.Add(new Bts07MaxFeedingCurrent());
            btsFilters.Add(new Bts08CurrentFilter());
            // Runs only when at least one entry is not a feeder, so a mixed list gets both this
            // reduction and the lighting checks.
            if (
                sizingWishes.BtsSizingWhishesCoordinationList.Any(
                    whishe => whishe.Application != BtsApplicationTypeOf.Feeder))
            {
                btsFilters.Add(new Bts16ReduceSolutionsNumberByRange());
            }

            btsFilters.Add(new Bts09VoltageDropFilter());
            btsFilters.Add(new Bts10Ik3MaxFilter());
            btsFilters.Add(new Bts10IcwFilter());
            // Exactly one PE-type check is added, chosen by whether any feeder is present.
            if (
                sizingWishes.BtsSizingWhishesCoordinationList.Any(
                    whishe => whishe.Application == BtsApplicationTypeOf.Feeder))
            {
                btsFilters.Add(new Bts11LightingPeTypeFilterFor());
            }
            else
            {
                btsFilters.Add(new Bts11TransmissionDistributionPeTypeFilter());
            }

            btsFilters.Add(new Bts12IpFilter());
            btsFilters.Add(new Bts13IKFilter());
            btsFilters.Add(new Bts15CentralSupplyFilter());

            return btsFilters;
        }

        #endregion
    }
}
