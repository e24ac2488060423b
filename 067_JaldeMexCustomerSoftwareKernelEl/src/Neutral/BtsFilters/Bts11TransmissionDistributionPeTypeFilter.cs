namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    using System;
    using ElectricalEquipment.ElectricalProperties;
    using ElectricalSolution.Solutions;
    using Notifying;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

    /// <summary>
    /// This is class Bts11TransmissionDistributionPeTypeFilter
    /// </summary>
    public class Bts11TransmissionDistributionPeTypeFilter : BtsFilter
    {
        /// <summary>
        /// Checks whether the Bts solution supports the requested polarity.
        /// </summary>
        /// <param name="btsSolution">The Bts Solution.</param>
        /// <returns><c>true</c> if the solution is valid; otherwise, <c>false</c>.</returns>
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            bool valid = false;

            PolarityEnumeration polarity;

            polarity = this.Wishes.Polarity;

            // Distribution accepts only the two TransmissionDistribution polarities. Any other
            // polarity throws and names the value.
            if(this.Wishes.IsDistribution && 
                polarity != PolarityEnumeration.TransmissionDistribution_3P_N &&
                polarity != PolarityEnumeration.TransmissionDistribution_3P)
            {
                throw new NotSupportedException(polarity.ToString());
            }

            // Both 3P_N polarities need a neutral. Every other polarity needs only three-phase
            // support.
            if (polarity == PolarityEnumeration.TransmissionDistribution_3P_N ||
                polarity == PolarityEnumeration.SubDistribution_3P_N)
            {
                valid = btsSolution.HasNeutral && btsSolution.ThreePhaseSupported;
            }
            else
            {
                valid = btsSolution.ThreePhaseSupported;
            }

            if (valid)
            {
                // A SubDistribution polarity still passes, but it gets a warning that some phase
                // conductors go unused.
                if (polarity == PolarityEnumeration.SubDistribution_3P_N ||
                polarity == PolarityEnumeration.SubDistribution_3P)
                {
                    // This is always true once valid is set, because every valid path requires
                    // ThreePhaseSupported.
                    if (btsSolution.ThreePhaseSupported)
                    {
                        SizingMessage message;
                        if (this.IsFixedSizing == false)
                        {
                        message = this.BuildBtsErrorMessage(
                       "Sizing.Bts.Warning.PolarityUnusedPhaseConductors",
                       ElectricalPropertyBuilder.Build(btsSolution.Designation));
                        }
                        else
                        {
                             message = this.BuildBtsErrorMessage(
                                "Sizing.Bts.Warning.CheckPolarityUnusedPhaseConductors",
                                 ElectricalPropertyBuilder.Build(btsSolution.Designation));
                        }

                        // The warning stays on the solution even if a later filter rejects it. A
                        // solution checked twice gets the warning twice.
                        btsSolution.SizingMessageList.Add(message);
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// This method return the error message to build
        /// </summary>
        /// <returns>Return an error message</returns>
        public override SizingMessage ReturnErrorMessage()
        {
            // Fixed sizing reports only the requested designation and the polarity.
            if (this.IsFixedSizing == false)
            {
                return this.BuildBtsErrorMessage(
                    "Sizing.Bts.Error.NoBtsForTransmissionDistributionPolarity",
                    ElectricalPropertyBuilder.Build(this.Wishes.Polarity),
                    ElectricalPropertyBuilder.Build(this.Wishes.Conductore),
                    ElectricalPropertyBuilder.Build(this.Wishes.GetMaxFeederCurrent(), Power10Ratio.Unit, MksaUnit.Ampere),
                    ElectricalPropertyBuilder.Build(this.Wishes.ISize, Power10Ratio.Unit, MksaUnit.Ampere),
                    ElectricalPropertyBuilder.Build(this.Wishes.SizedBtsWhishes.MaxDeltaU, Power10Ratio.One, MksaUnit.Percent),
                    ElectricalPropertyBuilder.Build(this.Wishes.Ik3Max, Power10Ratio.Unit, MksaUnit.Ampere),
                    ElectricalPropertyBuilder.Build(this.Wishes.UpstreamCircuitBreakerMaximumIcc1second, Power10Ratio.Unit, MksaUnit.Ampere));
            }
            else
            {
                return this.BuildBtsErrorMessage(
                     "Sizing.Bts.Error.CheckNoBtsForTransmissionDistributionPolarity",
                     ElectricalPropertyBuilder.Build(this.Wishes.RequestedDesignation),
                     ElectricalPropertyBuilder.Build(this.Wishes.Polarity));
            }
        }
    }
}
