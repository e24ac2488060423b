namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation
{
    /// <summary>
    /// Container for MethodOfInstallation wishes
    /// </summary>
    [System.Serializable]
    public class MethodOfInstallationWishes :
        Kernel.ElectricalEquipment.Neutral.MethodOfInstallation.MethodOfInstallationWishes
    {
        /// <summary>
        /// ConductorArrangementTrefoilOrFlat Property
        /// </summary>
        private string conductorArrangementTrefoilOrFlatProperty;

        /// <summary>
        /// Gets or sets ConductorArrangementTrefoilOrFlatProperty 
        /// </summary>
        public string ConductorArrangementTrefoilOrFlatProperty
        {
            // Holds the chosen trefoil-or-flat arrangement as a plain string. It may be null when
            // no wish has been set.
            get { return conductorArrangementTrefoilOrFlatProperty; }
            set { conductorArrangementTrefoilOrFlatProperty = value; }
        }
    }
}
