namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

    /// <summary>
    /// Accepts a busbar option only if it supports the requested phase system and its
    /// earth-conductor type matches the requested one, or no type was requested.
    /// </summary>
    public class Bts11LightingPeTypeFilterFor : BtsFilter
    {
        #region Public Methods

        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            // Phase support is checked first, so a polarity other than one-phase, three-phase star
            // or three-phase triangle throws even when the earth type would match.
            if ( PolaritySupported( btsSolution ) == false )
            {
                return false;
            }

            if ( btsSolution.PeTypeOf == Wishes.RequestedPeType )
            {
                return true;
            }

            // A mismatch is tolerated only when the request is None; any explicit type must match
            // exactly.
            if ( Wishes.RequestedPeType != BtsPeType.None )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Star and triangle both map to ThreePhaseSupported; any other polarity throws
        /// NotSupportedException rather than rejecting the option.
        /// </summary>
        private bool PolaritySupported(BtsSolution btsSolution)
        {
            if ( Wishes.Polarity == PolarityEnumeration.OnePhase )
            {
                return btsSolution.OnePhaseSupported;
            }

            if ( Wishes.Polarity == PolarityEnumeration.ThreePhaseStar || Wishes.Polarity == PolarityEnumeration.ThreePhaseTriangle )
            {
                return btsSolution.ThreePhaseSupported;
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Free sizing reports the full set of requested values, while fixed sizing reports only
        /// the requested designation and earth type, because only those could have excluded the
        /// fixed choice.
        /// </summary>
        public override SizingMessage ReturnErrorMessage()
        {
            if ( IsFixedSizing == false )
            {
                return BuildBtsErrorMessage("Sizing.Bts.Error.NoBtsForLightingPeType",
                                            ElectricalPropertyBuilder.Build( Wishes.RequestedPeType ),
                                            ElectricalPropertyBuilder.Build(Wishes.Conductore),
                                            ElectricalPropertyBuilder.Build( Wishes.GetMaxFeederCurrent(),
                                                                             Power10Ratio.None,
                                                                             MksaUnit.Ampere ),
                                            ElectricalPropertyBuilder.Build( Wishes.ISize,
                                                                             Power10Ratio.None,
                                                                             MksaUnit.Ampere ),
                                            ElectricalPropertyBuilder.Build(Wishes.SizedBtsWhishes.MaxDeltaU, Power10Ratio.One, MksaUnit.Percent),
                                            ElectricalPropertyBuilder.Build( Wishes.Ik3Max,
                                                                             Power10Ratio.None,
                                                                             MksaUnit.Ampere ),
                                            ElectricalPropertyBuilder.Build( Wishes.UpstreamCircuitBreakerMaximumIcc1second,
                                                                             Power10Ratio.None,
                                                                             MksaUnit.Ampere )
                        );
            }

            return BuildBtsErrorMessage("Sizing.Bts.Error.CheckNoBtsForLightingPeType",
                                        ElectricalPropertyBuilder.Build( Wishes.RequestedDesignation ),
                                        ElectricalPropertyBuilder.Build( Wishes.RequestedPeType )
                       );
        }

        #endregion
    }
}
