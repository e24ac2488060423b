namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// Normative element strategy
    /// </summary>
    public abstract class CableSizingNormativeElement
    {
        /// <summary>
        /// Gets the cable normative element
        /// </summary>
        public static JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.CableNormativeElement
            CableNormativeElement
        {
            // Every read goes back to the factory singleton, so this always returns the element
            // the factory holds at the time of the call.
            get
            {
                return JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesFactory.
                    Instance.CableNormativeElement;
            }
        }

        /// <summary>
        /// Read correction factors.
        /// </summary>
        /// <param name="conductorResult">The conductorResult to modify.</param>
        /// <param name="cableSizingWishes">The cableSizingWishes for user specification.</param>
        /// <param name="iSize">Current to set.</param>
        /// <param name="numberOfTotalConductorInParallel">Number of total conductor in parallel.</param>
        public virtual void ReadCorrectionFactors(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult conductorResult,
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes.CableSizingWishes
            cableSizingWishes, double iSize, int numberOfTotalConductorInParallel)
        {
            // Indent and Unindent bracket the four reads so their log lines nest under the caller.
            // An exception thrown by a read skips the Unindent and leaves the logger indented.
            Logging.Logger.Indent();

            // F1, F2, F3 and K3 are read in this order, each into the same conductorResult. A
            // subclass that overrides this method and leaves one out gets no value for that
            // factor.
            ReadF1CorrectionFactor(conductorResult, cableSizingWishes.CableToSize);
            // Only F2 depends on how many conductors run in parallel, so only F2 receives that
            // count.
            ReadF2CorrectionFactor(conductorResult, cableSizingWishes.CableToSize, numberOfTotalConductorInParallel);
            // F3 takes the whole wishes object rather than just the cable, so it can read more of
            // the user's choices.
            ReadF3CorrectionFactor(conductorResult, cableSizingWishes);
            // Only K3 depends on the protection type and the sizing current, so only K3 receives
            // them.
            ReadK3CorrectionFactor(conductorResult, cableSizingWishes.CableToSize, cableSizingWishes.ProtectionType, iSize);

            Logging.Logger.Unindent();
        }

        /// <summary>
        /// Calculate activeConductorF
        /// </summary>
        /// <param name="conductorResult">The conductorResult to modify.</param>
        /// <param name="cableSizingWishes">The cableSizingWishes for user specification.</param>
        /// <param name="iSize">Current to set.</param>
        /// <param name="numberOfTotalConductorInParallel">Number of total conductor in parallel.</param>
        public abstract void CalculateActiveConductorF(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult conductorResult,
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes.CableSizingWishes
            cableSizingWishes, double iSize, int numberOfTotalConductorInParallel);

        /// <summary>
        /// Calculate F
        /// </summary>
        /// <param name="conductorResult">The conductorResult to modify.</param>
        /// <param name="cableSizingWishes">The cableSizingWishes for user specification.</param>
        /// <param name="iSize">Current to set.</param>
        /// <param name="numberOfTotalConductorInParallel">Number of total conductor in parallel.</param>
        public abstract void CalculateF(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult conductorResult,
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes.CableSizingWishes
            cableSizingWishes, double iSize, int numberOfTotalConductorInParallel);

        /// <summary>
        /// Read F1 correction factor.
        /// </summary>
        /// <param name="conductorResult">The conductorResult to modify.</param>
        /// <param name="cableToSize">The cable to size.</param>
        public abstract void ReadF1CorrectionFactor(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult conductorResult, JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable cableToSize);

        /// <summary>
        /// Read F2 correction factor.
        /// </summary>
        /// <param name="conductorResult">The conductorResult to modify.</param>
        /// <param name="cableToSize">The cable to size.</param>
        /// <param name="NumberOfTotalConductorInParallel">Number of total conductor in parallel.</param>
        public abstract void ReadF2CorrectionFactor(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult conductorResult,
            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable
            cableToSize, int NumberOfTotalConductorInParallel);

        /// <summary>
        /// Gets the F2 correction factor
        /// </summary>
        /// <param name="cableToSize">The cable to size.</param>
        /// <param name="NumberOfTotalConductorInParallel">Number of total conductor in parallel.</param>
        protected abstract double GetF2CorrectionFactor(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable
            cableToSize, int NumberOfTotalConductorInParallel);

        /// <summary>
        /// Read F3 correction factor.
        /// </summary>
        /// <param name="conductorResult">The conductorResult to modify.</param>
        /// <param name="cableSizingWishes">The cableSizingWishes for user specification.</param>
        public abstract void ReadF3CorrectionFactor(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult conductorResult, JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes.CableSizingWishes
            cableSizingWishes);

        /// <summary>
        /// Read K3 correction factor.
        /// </summary>
        /// <param name="conductorResult">The conductorResult to modify.</param>
        /// <param name="cableToSize">The cable to size.</param>
        /// <param name="protectionTypeOf">The protection to size.</param>
        /// <param name="iSize">Current to set.</param>
        public abstract void ReadK3CorrectionFactor(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult conductorResult, JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable
            cableToSize, JaldeMex.CustomerSoftware.Kernel.ElectricalResources.IBreakProtectionTypeOf protectionTypeOf, double iSize);
    }
}
