namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Kernel project context : RegulationAreaSetting setting property value serialization information
    /// </summary>
    [System.Serializable]
    public class KernelProjectContext
    {
        /// <summary>
        /// Serializable context saved with a project: regulation area, loaded version, save date
        /// and the application version that saved it.
        /// </summary>
        private string regulationAreaSettingProperty;
        private double loadedVersionProperty;
        /// <summary>
        /// OptionalField lets projects saved before this field existed still deserialize; SaveDate
        /// then keeps DateTime's default value.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private System.DateTime saveDate;
        /// <summary>
        /// Also optional, so it reads as 0.0 from streams that lack it; a zero here can mean the
        /// saving version was not recorded.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private double usedApplicationVersion;

        /// <summary>
        /// Gets or sets the used application version.
        /// </summary>
        public double UsedApplicationVersion
        {
            get { return usedApplicationVersion; }
            set { usedApplicationVersion = value; }
        }
        /// <summary>
        /// Gets or sets the save date.
        /// </summary>
        public System.DateTime SaveDate
        {
            get { return saveDate; }
            set { saveDate = value; }
        }
        /// <summary>
        /// Gets or sets the regulation area setting.
        /// </summary>
        /// <value>The regulation area setting.</value>
        public string RegulationAreaSetting
        {
            get
            {
                return this.regulationAreaSettingProperty;
            }

            set
            {
                this.regulationAreaSettingProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets the loaded version.
        /// </summary>
        /// <value>The loaded version.</value>
        public double LoadedVersion
        {
            get
            {
                return this.loadedVersionProperty;
            }

            set
            {
                this.loadedVersionProperty = value;
            }
        }
    }
}
