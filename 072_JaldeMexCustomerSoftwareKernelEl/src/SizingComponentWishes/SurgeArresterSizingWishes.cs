/*
 * Gathers surge arrester sizing inputs as auto-properties, derives two flags from them, and uses
 * the base key unchanged for caching.
 */
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    public class SurgeArresterSizingWishes : SizingWishes
    {
        public DisconnectorType DisconnectorType { get; set; }
        public Double Voltage { get; set; }
        public PolarityEnumeration Polarity { get; set; }
        public SystemEarthingArrangementEnumeration SystemEarthingArrangement { get; set; }
        public Double Imax { get; set; }
        public Double Isc { get; set; }

        public SurgeArresterType TypeOrClass { get; set; }
        public RiskCategoryEnumeration RiskCategory { get; set; }

        /// <summary>
        /// Exact double comparison: true only for Voltage 440 with IT earthing; 400 with IT, or 440
        /// with another arrangement, gives false.
        /// </summary>
        public bool IsIT440Range
        {
            get
            {
                return Voltage == 440 && SystemEarthingArrangement == SystemEarthingArrangementEnumeration.IT;
            }
        }

        /// <summary>
        /// Recomputed from DisconnectorType on each read, so it has no setter of its own.
        /// </summary>
        public bool HasIntegratedDisconnecter
        {
            get { return DisconnectorType == DisconnectorType.Integrated; }
        }

        public bool IsFuseCombinationUnit { get; set; }

        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            return this.GenerateKey();
        }
    }
}
