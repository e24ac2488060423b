using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Holds a trip unit's designation and rating together with the curve setting it applies to;
    /// marked serializable so instances can be persisted.
    /// </summary>
    [Serializable]
    public class ArgosTripUnitDefinition
    {
        public ArgosTripUnitDefinition(string designation, double rating, CurveSetting setting)
        {
            TripUnitDesignation = designation;
            TripUnitRating = rating;
            this.setting = setting;
        }

        public string TripUnitDesignation { get; private set; }

        public double TripUnitRating { get; private set; }

        /// <summary>
        /// Mutable, unlike the designation and rating, which are fixed at construction.
        /// </summary>
        public CurveSetting setting { get; set; }
    }
}
