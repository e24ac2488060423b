#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Resources;
using System.Xml;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Properties;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities
{
    /// <summary>
    /// Singleton holding the settings that follow the selected regulation area: the calculation
    /// factory, the dictionary accessor, directories and comparison precision. Changing
    /// RegulationAreaSetting rebuilds the factory and dictionary for the new area.
    /// </summary>
    public class ElectricalResourcesResources : AbstractAssemblyResources
    {
        #region Attributes

        /// <summary>
        /// Built while the type is statically initialized, so the factory and dictionary for the
        /// configured regulation area already exist when Instance is first read.
        /// </summary>
        [NonSerialized] private static readonly ElectricalResourcesResources instanceItem = CreateElectricalResourcesResources();

        [NonSerialized]
        private ElectricalResourcesFactory electricalRessourcesFactoryItem;

        [NonSerialized]
        private int precisionValue;

        [NonSerialized]
        private string regulationAreaValue;

        [NonSerialized]
        private string parametersDirectoryValue;

        [NonSerialized]
        private string helpFilesDirectoryValue;

        [NonSerialized]
        private string eulaDirectoryValue;

        [NonSerialized]
        private string coefficientsFileNameValue;

        [NonSerialized]
        private string deviceSelectionNormativeElementDirectoryValue;

        [NonSerialized]
        private Dictionary<string, string> regulationSoftwareVersionDictionary;

        /// <summary>
        /// Handlers are held through WeakEvent, so a subscriber that never unsubscribes is not kept
        /// alive by this singleton.
        /// </summary>
        private WeakEvent<EventHandler, EventArgs> _regulationAreaChanged = new WeakEvent<EventHandler, EventArgs>();

        [NonSerialized]
        private string databasePath;

        #endregion

        #region Constructors

        /// <summary>
        /// Private constructor, even for derivated class.
        /// This class is a singleton.
        /// </summary>
        private ElectricalResourcesResources()
        {
            // Removing before adding keeps the handler from being attached twice, so one
            // regulation change rebuilds the factory only once.
            RegulationAreaChanged -= Settings_RegulationAreaChanged;
            RegulationAreaChanged += Settings_RegulationAreaChanged;
        }

        /// <summary>
        /// Instance factory.
        /// </summary>
        /// <returns></returns>
        private static ElectricalResourcesResources CreateElectricalResourcesResources()
        {
            // Directory settings are joined to BinariesDirectory by plain concatenation, so each
            // configured directory must already carry the separators the joined path needs; their
            // backslashes become this system's separator.
            ElectricalResourcesResources electricalRessources = new ElectricalResourcesResources
                                                                    {
                                                                        precisionValue =
                                                                            Settings.Default.Precision,
                                                                        regulationAreaValue =
                                                                            Settings.Default.RegulationArea,
                                                                        helpFilesDirectoryValue =
                                                                            (BinariesDirectory +
                                                                            Settings.Default.HelpFilesDirectory).Replace('\\', Path.DirectorySeparatorChar),
                                                                        eulaDirectoryValue =
                                                                            (BinariesDirectory +
                                                                            Settings.Default.EulaDirectory).Replace('\\', Path.DirectorySeparatorChar),
                                                                        parametersDirectoryValue =
                                                                            (BinariesDirectory +
                                                                            Settings.Default.ParametersDirectory).Replace('\\', Path.DirectorySeparatorChar),
                                                                        ReportTemplatesDirectory =
                                                                            (BinariesDirectory +
                                                                            Settings.Default.ReportTemplatesDirectory).Replace('\\', Path.DirectorySeparatorChar),
                                                                        coefficientsFileNameValue =
                                                                            Settings.Default.CoefficientsFileName,
                                                                        deviceSelectionNormativeElementDirectoryValue
                                                                            =
                                                                            Settings.Default.
                                                                            DeviceSelectionNormativeElementDirectory
                                                                    };

            // The factory is built after regulationAreaValue is set in the initializer above,
            // because the factory lookup reads RegulationArea.
            electricalRessources.electricalRessourcesFactoryItem = electricalRessources.BuildElectricalRessourcesFactoryInstance();
            electricalRessources.Dictionary = electricalRessources.BuildDictionaryAccessorInstance(Settings.Default.Dictionaries);

            // Maps a regulation area name to a short code. Several areas can share one code, as
            // InternationalIec and EuropeCenelec both do.
            electricalRessources.regulationSoftwareVersionDictionary = new Dictionary<string, string>
            {
                {"InternationalIec", "INT"},
                {"EuropeCenelec", "INT"},
                {"FranceNfc", "FRA"},
                {"BelgiumNfc", "BE"}
            };

            return electricalRessources;
        }

        #endregion

        #region Properties

        public Dictionary<string, string> RegulationSoftwareVersionDictionary
        {
            get
            {
                return regulationSoftwareVersionDictionary;
            }
        }

        /// <summary>
        /// Singleton accessor.
        /// </summary>
        [
            SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes",
                            Justification = "Singleton accessor is explicity on this class")]
        public static ElectricalResourcesResources Instance
        {
            get
            {
                return instanceItem;
            }
        }

        public ElectricalResourcesFactory ElectricalRessourcesFactory
        {
            get
            {
                return electricalRessourcesFactoryItem;
            }
        }

        /// <summary>
        /// Gets or sets the number of digit precision when comparing double values.
        /// The default value is 2.
        /// </summary>
        public int Precision
        {
            get
            {
                return precisionValue;
            }

            set
            {
                precisionValue = value;
            }
        }

        /// <summary>
        /// Gets the Epsilon value for comparing double values.
        /// </summary>
        public double Epsilon
        {
            get
            {
                // Derived from Precision. For example, a Precision of 2 gives 10^-2 = 0.01, and a
                // Precision of 0 gives 1.
                return Math.Pow(10, -precisionValue);
            }
        }

        /// <summary>
        /// Gets the regulation area of the software.
        /// </summary>
        /// <value>The regulation area.</value>
        protected override string RegulationArea
        {
            get
            {
                return regulationAreaValue;
            }
        }

        /// <summary>
        /// Gets the regulation area installation norme.
        /// </summary>
        /// <value>The regulation area installation norme.</value>
        public string RegulationAreaInstallationNorme
        {
            get
            {
                // The factory can still be null while the singleton is being built, so an empty
                // string is returned instead of throwing.
                if (electricalRessourcesFactoryItem == null)
                {
                    return string.Empty;
                }

                return electricalRessourcesFactoryItem.RegulationAreaInstallationNorme;
            }
        }

        /// <summary>
        /// Gets the regulation area computing norme.
        /// </summary>
        /// <value>The regulation area computing norme.</value>
        public string RegulationAreaComputingNorme
        {
            get
            {
                if (electricalRessourcesFactoryItem == null)
                {
                    return string.Empty;
                }

                return electricalRessourcesFactoryItem.RegulationAreaComputingNorme;
            }
        }

        public event EventHandler RegulationAreaChanged
        {
            add
            {
                _regulationAreaChanged.AddHandler(value);
            }

            remove
            {
                _regulationAreaChanged.RemoveHandler(value);
            }
        }

        /// <summary>
        /// Manually sets the regulation area.
        /// </summary>
        /// <value>The regulation area.</value>
        public string RegulationAreaSetting
        {
            get
            {
                return regulationAreaValue;
            }

            set
            {
                // Assigning the same value does nothing. A different value first clears the
                // normative table cache, so no table from the old area is served, and then raises
                // the event that rebuilds the factory and dictionary.
                if (value != regulationAreaValue)
                {
                    regulationAreaValue = value;
                    NormativeElementCache.ClearCache();
                    OnRegulationAreaChanged();
                }
            }
        }

        public string CoefficientsFileName
        {
            get
            {
                return coefficientsFileNameValue;
            }

            set
            {
                coefficientsFileNameValue = value;
            }
        }

        public static string ParametersDirectory
        {
            get
            {
                // Computed again from settings on each read, unlike the instance directories. It
                // is static, so NormativeElementCache and RegulationAreaManager can call it while
                // the singleton is still being built.
                return (BinariesDirectory + Settings.Default.ParametersDirectory).Replace('\\', Path.DirectorySeparatorChar);
            }
        }

        public string HelpFilesDirectory
        {
            get
            {
                return helpFilesDirectoryValue;
            }

            set
            {
                helpFilesDirectoryValue = value;
            }
        }

        public string EulaDirectory
        {
            get
            {
                return eulaDirectoryValue;
            }

            set
            {
                eulaDirectoryValue = value;
            }
        }

        public string ReportTemplatesDirectory
        {
            get;
            set;
        }

        public string DeviceSelectionNormativeElementDirectory
        {
            get
            {
                return deviceSelectionNormativeElementDirectoryValue;
            }

            set
            {
                deviceSelectionNormativeElementDirectoryValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the device catalog database path.
        /// </summary>
        /// <value>The database path.</value>
        public string DatabasePath
        {
            get
            {
                return databasePath;
            }

            set
            {
                databasePath = value;
            }
        }

        /// <summary>
        /// Gets or sets the device catalog database user ID.
        /// </summary>
        /// <value>The database user ID.</value>
        [NonSerialized]
        private string databaseUserID = @"Admin";

        public string DatabaseUserID
        {
            get
            {
                return databaseUserID;
            }
            set
            {
                databaseUserID = value;
            }
        }

        /// <summary>
        /// Gets or sets the device catalog database password.
        /// </summary>
        /// <value>The database password.</value>
        [NonSerialized]
        private string databasePassword = @"<database-password>";

        public string DatabasePassword
        {
            get
            {
                return databasePassword;
            }
            set
            {
                databasePassword = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is regulation area supported by installation software.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is regulation area supported by installation software; otherwise, <c>false</c>.
        /// </value>
        [NonSerialized]
        private bool isRegulationAreaSupported = true;

        public bool IsRegulationAreaSupported
        {
            get
            {
                return isRegulationAreaSupported;
            }
            set
            {
                isRegulationAreaSupported = value;
            }
        }

        #endregion

        #region Procedures

        /// <summary>
        /// Runs after regulationAreaValue has changed. It rebuilds the factory and dictionary for
        /// the new area.
        /// </summary>
        private void Settings_RegulationAreaChanged(object sender, EventArgs e)
        {
            Logger.WriteInfoLogEntry(ModuleEnum.KernelElectricalResources, "Regulation changed to " + RegulationArea + " => create factory and dictionary");

            // Recreate ElectricalRESource factory
            electricalRessourcesFactoryItem = BuildElectricalRessourcesFactoryInstance();

            // Recreate Dictionary accessor
            Dictionary = null;
            // Dictionary is set to null before it is rebuilt, so a failure in
            // BuildDictionaryAccessorInstance leaves no accessor for the old area in place.
            Dictionary = BuildDictionaryAccessorInstance(Settings.Default.Dictionaries);
        }

        /// <summary>
        /// Finds the factory class name for the current area in the factories XML. When the area
        /// has no entry, the search moves up to its parent area until it finds one. The type is
        /// looked up in this assembly and created, which can use a non-public constructor.
        /// </summary>
        private ElectricalResourcesFactory BuildElectricalRessourcesFactoryInstance()
        {
            string electricalRessourcesFactoryClassName = string.Empty;
            string regulationArea = RegulationArea;

            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops external entities or DTDs from being resolved while the
            // settings XML is loaded.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(Settings.Default.ElectricalRessourcesFactories);

            // The loop relies on some ancestor of the area having a factory entry. When the top of
            // the chain is reached, GetParentRegulationArea returns null and the next lookup uses
            // an empty area name.
            while (string.IsNullOrEmpty(electricalRessourcesFactoryClassName))
            {
                XmlNode node = xmlDoc.SelectSingleNode("//ElectricalRessourcesFactory[@RegulationArea='" +
                                                       regulationArea + "']/@Class");
                if (node != null)
                    electricalRessourcesFactoryClassName = node.Value;
                else
                    regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }
            Type electricalRessourcesFactoryClass = Assembly.GetExecutingAssembly().GetType(electricalRessourcesFactoryClassName);
            return (ElectricalResourcesFactory)Activator.CreateInstance(electricalRessourcesFactoryClass, true);
        }

        private void OnRegulationAreaChanged()
        {
            if (_regulationAreaChanged != null)
            {
                _regulationAreaChanged.Raise(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
