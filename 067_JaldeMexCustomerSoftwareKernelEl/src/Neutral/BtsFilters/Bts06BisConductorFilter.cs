namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    using ElectricalSolution.Solutions;
    using Notifying;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

    /// <summary>
    ///  This is class Bts06BisConductorFilter ...
    /// </summary>
    public class Bts06BisConductorFilter : BtsFilter
    {
        #region Public methods

        /// <summary>
        /// Checks whether the Bts solution provides PEN data for a TN-C arrangement.
        /// </summary>
        /// <param name="btsSolution">The Bts solution.</param>
        /// <returns><c>true</c> if the solution is valid; otherwise, <c>false</c>.</returns>
        public override bool IsBtsSolutionValid(Kernel.ElectricalSolution.Solutions.BtsSolution btsSolution)
        {
            // PEN data is required only for a TN-C earthing arrangement. Every other arrangement
            // passes.
            if (this.Wishes.Sea == SystemEarthingArrangementEnumeration.TNC)
            {
                // The checks are written as !(x >= 0), so a negative or NaN value rejects the
                // solution. Zero passes.
                if (!(btsSolution.Impedances.Rb0PhPEN >= 0)
                    || !(btsSolution.Impedances.Rb1PhPEN >= 0)
                    || !(btsSolution.Impedances.Rb2PhPEN >= 0)
                    || !(btsSolution.Impedances.XbPhPEN >= 0)
                        || !(btsSolution.I2tPn >= 0))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This method return the error message to build
        /// </summary>
        /// <returns>Return an error message<br />
        /// </returns>
        public override SizingMessage ReturnErrorMessage()
        {
            // Fixed sizing adds the requested designation ahead of the conductor in the message.
            if (!IsFixedSizing)
            {
                return this.BuildBtsErrorMessage(
                  "Sizing.Bts.Error.NoBtsWithPENForTNC",
                   ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(this.Wishes.Conductore));
            }

            return this.BuildBtsErrorMessage(
                 "Sizing.Bts.Error.CheckNoBtsWithPENForTNC",
                 ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(this.Wishes.RequestedDesignation),
                 ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(this.Wishes.Conductore));
        }

        #endregion
    }
}
