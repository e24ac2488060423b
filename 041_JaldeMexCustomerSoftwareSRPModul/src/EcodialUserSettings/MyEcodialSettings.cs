using System;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;
using Xceed.Wpf.DataGrid.Settings;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Tools.EcodialUserSettings
{
    /// <summary>
    /// Contains settings specific for MyEcodial Module
    /// </summary>
    [Serializable]
    public class MyEcodialSettings : IEcodialSettings
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public MyEcodialSettings()
        {
            // The constructor fills every section, so a fresh instance never has a null section.
            // XmlSerializer runs this constructor before reading elements, so a section missing
            // from the file keeps this empty default.
            Alarms = new AlarmSettings();
            // GridSettings starts with every repository null; callers must treat a null repository
            // as "no saved layout" for that grid.
            Grids = new GridSettings();
            Modules = new ModuleSettings();
        }
        /// <summary>
        /// The loaded <see cref="AlarmSettings"/>.
        /// </summary>
        [XmlElement("JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.AlarmSettings")]
        public AlarmSettings Alarms { get; set; }

        /// <summary>
        /// The loaded <see cref="ModuleSettings"/>.
        /// </summary>
        [XmlElement("JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleSettings")]
        public ModuleSettings Modules { get; set; }

        /// <summary>
        /// The loaded <see cref="GridSettings"/>.
        /// </summary>
        [XmlElement("JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.GridSettings")]
        public GridSettings Grids { get; set; }
    }

    /// <summary>
    /// Holds the alarm-log grid layout and the two visibility switches. Both switches default to
    /// false, so a file without them hides discrimination and cascading alarms.
    /// </summary>
    [Serializable]
    public class AlarmSettings
    {
        /// <summary>
        /// Needed for xml serialization
        /// </summary>
        public AlarmSettings() { }

        /// <summary>
        /// AlarmGridSettings of the Alarmlog panel
        /// </summary>
        public SettingsRepository AlarmGridSettings { get; set; }

        /// <summary>
        /// Setting that determines if the discrimination alarms should be shown
        /// </summary>
        public bool IsDiscrimination { get; set; }

        /// <summary>
        /// Setting that determines if the cascading alarms should be shown
        /// </summary>
        public bool IsCascading { get; set; }
    }

    /// <summary>
    /// One Xceed SettingsRepository per equipment grid. Each property name becomes its XML element
    /// name, so renaming one orphans layouts already saved under the old name.
    /// </summary>
    [Serializable]
    public class GridSettings
    {
        /// <summary>
        /// Needed for xml serialization
        /// </summary>
        public GridSettings() { }

        /// <summary>
        /// GridSettings for HV network feeder grid
        /// </summary>
        public SettingsRepository HVNetworkFeederGridSettings { get; set; }

        /// <summary>
        /// GridSettings for lv network feeder grid
        /// </summary>
        public SettingsRepository LVNetworkFeederGridSettings { get; set; }

        /// <summary>
        /// GridSettings for MV switchgear grid
        /// </summary>
        public SettingsRepository MVSwitchgearGridSettings { get; set; }

        /// <summary>
        /// GridSettings for Power Transformer grid
        /// </summary>
        public SettingsRepository PowerTransformerGridSettings { get; set; }

        /// <summary>
        /// GridSettings for LV LV Power transformer grid
        /// </summary>
        public SettingsRepository LVLVPowerTransformerGridSettings { get; set; }

        /// <summary>
        /// GridSettings for cable grid
        /// </summary>
        public SettingsRepository CableGridSettings { get; set; }

        /// <summary>
        /// GridSettings for busbar grid
        /// </summary>
        public SettingsRepository BusbarGridSettings { get; set; }

        /// <summary>
        /// GridSettings for Net LV Switchboards grid
        /// </summary>
        public SettingsRepository NetLVSwitchboardGridSettings { get; set; }

        /// <summary>
        /// GridSettings for circuit breaker node grid
        /// </summary>
        public SettingsRepository CircuitBreakerGridSettings { get; set; }

        /// <summary>
        /// GridSettings for fuse combination unit grid
        /// </summary>
        public SettingsRepository FuseCombinationUnitGridSettings { get; set; }

        /// <summary>
        /// GridSettings for switch node grid
        /// </summary>
        public SettingsRepository SwitchGridSettings { get; set; }

        /// <summary>
        /// GridSettings for Lightings grid
        /// </summary>
        public SettingsRepository LightingSettings { get; set; }

        /// <summary>
        /// GridSettings for PassiveLoad grid
        /// </summary>
        public SettingsRepository PassiveLoadGridSettings { get; set; }
        
        /// <summary>
        /// GridSettings for SynchronousGenerator grid
        /// </summary>
        public SettingsRepository SynchronousGeneratorGridSettings { get; set; }

        /// <summary>
        /// GridSettings for Socket grid
        /// </summary>
        public SettingsRepository SocketGridSettings { get; set; }

        /// <summary>
        /// GridSettings for BtsDistribution grid
        /// </summary>
        public SettingsRepository BtsDistributionGridSettings { get; set; }

        /// <summary>
        /// GridSettings for BtsLighting grid
        /// </summary>
        public SettingsRepository BtsLightingGridSettings { get; set; }

        /// <summary>
        /// GridSettings for BtsLink grid
        /// </summary>
        public SettingsRepository BtsLinkGridSettings { get; set; }

        /// <summary>
        /// GridSettings for Motor grid
        /// </summary>
        public SettingsRepository MotorGridSettings { get; set; }

        /// <summary>
        /// GridSettings for VSD grid
        /// </summary>
        public SettingsRepository VSDGridSettings { get; set; }
    }

    /// <summary>
    /// Carries no stored data; the only member is read-only and XmlSerializer skips read-only
    /// properties, so nothing in this section is written to or read from the file.
    /// </summary>
    [Serializable]
    public class ModuleSettings
    {
        /// <summary>
        /// Needed for xml serialization
        /// </summary>
        public ModuleSettings() { }
        
        /// <summary>
        /// Name of the directory containing ressources used by a HMI
        /// </summary>
        public string HMIResourcesDirectoryName
        {
            get
            {
                // ParameterFilesManager joins this name under each regulation-area folder, so the
                // folder on disk must be named exactly this.
                return "HMIResources";
            }
        }
    }
}
