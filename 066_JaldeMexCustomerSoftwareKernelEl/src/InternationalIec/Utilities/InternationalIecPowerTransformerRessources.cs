namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities
{
    /// <summary>
    /// Provides PowerTransformer resources for the IEC standard 
    /// </summary>
    public sealed class InternationalIecPowerTransformerRessources
    {
        /// <summary>
        /// Avoid the default constructor
        /// </summary>
        private InternationalIecPowerTransformerRessources() { }

        /// <summary>
        /// PowerTransformer coherence mode list for international.iec version
        /// </summary>
        public enum PowerTransformerInternationalIecCoherenceMode
        {
            // Specific coherence mode for other regulation areas
            CoherenceModeSpecificForOtherRegulationArea,
            /// <summary>Method 1</summary>
            Method1,
            Collection,
            Db,
            LVPowerOnly,
        };
    }
}
