#region Using

using System.Collections.ObjectModel;

#endregion

namespace JaldeMex.CustomerSoftware.LANVELIN.XmlToEacConverterWrapper
{
    /// <summary>
    /// Correspondance between version under test and languages .
    /// </summary>
    public class VersionLanguages
    {
        #region Attributes

        private string version;
        private Collection<string> languages;

        /// <summary>
        /// Version of Ecodial conversion engine to be used
        /// </summary>
        private string engineVersion;

        /// <summary>
        /// Regulation Area to be used by the XmlToConverterEngine
        /// </summary>
        private string regulationArea;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Languages starts empty and is filled by the caller after construction.
        /// </summary>
        public VersionLanguages(string version, string engineVersion, string regulationArea)
        {
            this.version = version;
            this.engineVersion = engineVersion;
            this.regulationArea = regulationArea;
            this.languages = new Collection<string>();
        }

        #endregion Constructor

        #region Properties

        #region Version

        /// <summary>
        /// Version under test
        /// </summary>
        public string Version
        {
            get { return this.version; }
        }

        #endregion Version

        #region EngineVersion

        /// <summary>
        /// Version of the Ecodial conversion engine to be used in the XmlToEacConverter
        /// </summary>
        internal string EngineVersion
        {
            // Internal, because it only serves to build the converter path, as the folder name
            // between VersionDirectory and ConverterPath.
            get { return this.engineVersion; }
        }

        #endregion EngineVersion

        #region Languages

        /// <summary>
        /// Languages to be used in the conversion to test the version
        /// </summary>
        public Collection<string> Languages
        {
            // Returns the live collection, so changes by a caller modify this instance.
            get { return this.languages; }
        }

        #endregion Languages

        #region RegulationArea
        /// <summary>
        /// Regulation area to be used by the Converter
        /// </summary>
        internal string RegulationArea
        {
            // Passed to the converter as -regulationArea, for example "FranceNfc" in the default
            // settings.
            get { return this.regulationArea; }
        }
        #endregion RegulationArea

        #endregion Properties
    }
}
