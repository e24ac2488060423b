namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Properties {
    
    // The settings of this assembly: the component factory and dictionary per regulation area (an area
    // without an entry takes its parent's) and the number of points per decade of a generated curve.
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
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int CurvePointsPerDecade {
            get {
                return ((int)(this["CurvePointsPerDecade"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<Node>
          <ElectricalComponentFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities.ElectricalComponentFactory"" />
          <ElectricalComponentFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities.ElectricalComponentFactory"" />
          <ElectricalComponentFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Utilities.ElectricalComponentFactory"" />
          <ElectricalComponentFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.BelgiumNfc.Utilities.ElectricalComponentFactory"" />
          <ElectricalComponentFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.NetherlandsNen.Utilities.ElectricalComponentFactory"" />
          <ElectricalComponentFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.SaudiArabiaCenelec.Utilities.ElectricalComponentFactory"" />
          <ElectricalComponentFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AustraliaCenelec.Utilities.ElectricalComponentFactory"" />
          <ElectricalComponentFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.Utilities.ElectricalComponentFactory"" />
        </Node>")]
        public string ElectricalComponentFactories {
            get {
                return ((string)(this["ElectricalComponentFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<Node>
          <Dictionary RegulationArea=""InternationalIec"" Assembly=""JaldeMex.Kernel.ElectricalEquipment"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities.InternationalIecDictionaryAccessor"" />
          <Dictionary RegulationArea=""EuropeCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipment"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""FranceNfc"" Assembly=""JaldeMex.Kernel.ElectricalEquipment"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Utilities.FranceNfcDictionaryAccessor"" />
          <Dictionary RegulationArea=""BelgiumNfc"" Assembly=""JaldeMex.Kernel.ElectricalEquipment"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.BelgiumNfc.Utilities.BelgiumNfcDictionaryAccessor"" />
          <Dictionary RegulationArea=""NetherlandsNen"" Assembly=""JaldeMex.Kernel.ElectricalEquipment"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.NetherlandsNen.Utilities.NetherlandsNenDictionaryAccessor"" />
          <Dictionary RegulationArea=""AustraliaCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipment"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AustraliaCenelec.Utilities.AustraliaCenelecDictionaryAccessor"" />
          <Dictionary RegulationArea=""PortugalIec"" Assembly=""JaldeMex.Kernel.ElectricalEquipment"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.Utilities.PortugalIecDictionaryAccessor"" />
          <Dictionary RegulationArea=""BrazilCenelec"" Assembly=""JaldeMex.Kernel.ElectricalEquipment"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.BrazilCenelec.Utilities.BrazilCenelecDictionaryAccessor"" />
        </Node>")]
        public string Dictionaries {
            get {
                return ((string)(this["Dictionaries"]));
            }
        }
    }
}
