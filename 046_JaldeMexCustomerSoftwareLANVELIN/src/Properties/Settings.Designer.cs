namespace JaldeMex.CustomerSoftware.LANVELIN.XmlToEacConverterWrapper.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "" +
        "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("c:\\_EcodialConverters\\")]
        public string VersionDirectory {
            get {
                return ((string)(this["VersionDirectory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\bin\\JaldeMex.LANVELIN.XmlToEacConverter.exe")]
        public string ConverterPath {
            get {
                return ((string)(this["ConverterPath"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool StubMode {
            get {
                return ((bool)(this["StubMode"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<Settings>
  <Version version=""Ecodial Advance Calculation 4.0 FRA"" regulationArea=""FranceNfc"" engine=""4.0"">
    <Language>fr-CA</Language>
    <Language>en-GB</Language>
  </Version>
  <Version version=""Ecodial Advance Calculation 4.0 BE"" regulationArea=""BelgiumNfc"" engine=""4.0"">
    <Language>fr-CA</Language>
    <Language>en-GB</Language>
  </Version>
  <Version version=""Ecodial Advance Calculation 4.1 FRA"" regulationArea=""FranceNfc"" engine=""4.1"">
    <Language>fr-CA</Language>
    <Language>en-GB</Language>
  </Version>
</Settings>")]
        public global::System.Xml.XmlDocument VersionLanguagesAndRegulationAreas {
            get {
                return ((global::System.Xml.XmlDocument)(this["VersionLanguagesAndRegulationAreas"]));
            }
        }
    }
}
