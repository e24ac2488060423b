namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public int Precision {
            get {
                return ((int)(this["Precision"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("EuropeCenelec")]
        public string RegulationArea {
            get {
                return ((string)(this["RegulationArea"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("..\\param\\")]
        public string ParametersDirectory {
            get {
                return ((string)(this["ParametersDirectory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<Node>
          <ElectricalRessourcesFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.NetherlandsNen.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.SaudiArabiaCenelec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.BelgiumNfc.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.AustraliaCenelec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.BrazilCenelec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.Utilities.ElectricalResourcesFactory"" />
          <ElectricalRessourcesFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory"" />
        </Node>")]
        public string ElectricalRessourcesFactories {
            get {
                return ((string)(this["ElectricalRessourcesFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<Node>
          <Dictionary RegulationArea=""InternationalIec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.Utilities.InternationalIecDictionaryAccessor"" />
          <Dictionary RegulationArea=""EuropeCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""FranceNfc"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.Utilities.FranceNfcDictionaryAccessor"" />
          <Dictionary RegulationArea=""NetherlandsNen"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.NetherlandsNen.Utilities.NetherlandsNenDictionaryAccessor"" />
          <Dictionary RegulationArea=""SaudiArabiaCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""BelgiumNfc"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.Utilities.FranceNfcDictionaryAccessor"" />
          <Dictionary RegulationArea=""NordicCountriesCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""FinlandCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""AustraliaCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""PortugalIec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""RomaniaCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""IrelandCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""EgyptCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""BrazilCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.BrazilCenelec.Utilities.BrazilCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""CzechCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""SpainCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""China"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.Utilities.InternationalIecDictionaryAccessor"" />
          <Dictionary RegulationArea=""SwedenCenelec"" Assembly=""JaldeMex.Kernel.ElectricalResources"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
        </Node>")]
        public string Dictionaries {
            get {
                return ((string)(this["Dictionaries"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<Node>
          <NormativeElementFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.NetherlandsNen.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.NormativeElementFactory"" />
          <NormativeElementFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.NormativeElementFactory"" />
        </Node>")]
        public string NormativeElementFactories {
            get {
                return ((string)(this["NormativeElementFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Coefficients.param")]
        public string CoefficientsFileName {
            get {
                return ((string)(this["CoefficientsFileName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DeviceSelection\\")]
        public string DeviceSelectionNormativeElementDirectory {
            get {
                return ((string)(this["DeviceSelectionNormativeElementDirectory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("..\\ReportTemplates\\")]
        public string ReportTemplatesDirectory {
            get {
                return ((string)(this["ReportTemplatesDirectory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("..\\HelpFiles\\")]
        public string HelpFilesDirectory {
            get {
                return ((string)(this["HelpFilesDirectory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("..\\Eula\\")]
        public string EulaDirectory {
            get {
                return ((string)(this["EulaDirectory"]));
            }
        }
    }
}
