namespace JaldeMex.SutService
{
    using System;

    /// <summary>
    /// Class containing product value info.
    /// </summary>
    [Serializable]
    public sealed class ApplicationInfo
    {
        /// <summary>
        /// Dictionary with key=ValueOwnerName and value=ValueNumeric.
        /// </summary>
        private SerializableDictionary<string, double> value;

        /// <summary>
        /// Dictionary with key=AttributeOwnerName and value=AttributeString.
        /// </summary>
        private SerializableDictionary<string, string> characteristic;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ApplicationInfo()
        {
            // Both dictionaries are created up front because GroupInfo calls ContainsKey on them
            // for a new ApplicationInfo without null checks.
            this.ApplicationValues = new SerializableDictionary<string, double>();
            this.ApplicationCharacteristics = new SerializableDictionary<string, string>();
        }

        /// <summary>
        /// Gets or sets application values.
        /// </summary>
        public SerializableDictionary<string, double> ApplicationValues
        {
            get
            {
                return this.value;
            }

            // Replaces the whole dictionary. A null assigned here would make the lookups in
            // GroupInfo throw.
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets or sets the characteristics of the application.
        /// </summary>
        public SerializableDictionary<string, string> ApplicationCharacteristics
        {
            get
            {
                return this.characteristic;
            }

            // Same rule as ApplicationValues: the characteristic dictionary must not be null when
            // GroupInfo reads it.
            set
            {
                this.characteristic = value;
            }
        }
    }
}
