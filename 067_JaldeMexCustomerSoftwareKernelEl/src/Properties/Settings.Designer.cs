namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<Node>
          <ElectricalEquipmentSizingFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.NetherlandsNen.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.SaudiArabiaCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FinlandCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.AustraliaCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.BelgiumNfc.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PortugalIec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.BrazilCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities.ElectricalEquipmentSizingFactory"" />
          <ElectricalEquipmentSizingFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory"" />
        </Node>")]
        public string ElectricalEquipmentSizingFactories {
            get {
                return ((string)(this["ElectricalEquipmentSizingFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<Node>
          <Dictionary RegulationArea=""InternationalIec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities.InternationalIecDictionaryAccessor"" />
          <Dictionary RegulationArea=""EuropeCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""FranceNfc"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc.Utilities.FranceNfcDictionaryAccessor"" />
          <Dictionary RegulationArea=""NetherlandsNen"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.NetherlandsNen.Utilities.NetherlandsNenDictionaryAccessor"" />
          <Dictionary RegulationArea=""SaudiArabiaCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""NordicCountriesCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""FinlandCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""AustraliaCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""BelgiumNfc"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc.Utilities.FranceNfcDictionaryAccessor"" />
          <Dictionary RegulationArea=""PortugalIec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PortugalIec.Utilities.PortugalIecDictionaryAccessor"" />
          <Dictionary RegulationArea=""RomaniaCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""IrelandCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""EgyptCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""BrazilCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""CzechCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""SpainCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""China"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities.InternationalIecDictionaryAccessor"" />
          <Dictionary RegulationArea=""SwedenCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipmentSizing"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
        </Node>")]
        public string Dictionaries {
            get {
                return ((string)(this["Dictionaries"]));
            }
        }
    }
}
