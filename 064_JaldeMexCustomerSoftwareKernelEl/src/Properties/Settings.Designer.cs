namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("<ElectricalCalculationFactories>\r\n        <Node>\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"InternationalIec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.InternationalIec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"EuropeCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"FranceNfc\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.FranceNfc.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"NetherlandsNen\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.NetherlandsNen.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"SaudiArabiaCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"NordicCountriesCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"FinlandCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"AustraliaCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"BelgiumNfc\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.FranceNfc.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"BrazilCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"RomaniaCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"IrelandCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"PortugalIec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"EgyptCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"CzechCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"SpainCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"China\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.InternationalIec.ElectricalCalculationFactory\" />\r\n" +
            "          <ElectricalCalculationFactory RegulationArea=\"SwedenCenelec\" Class=\"JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory\" />\r\n" +
            "        </Node>\r\n      </ElectricalCalculationFactories>")]
        public string ElectricalCalculationSettings {
            get {
                return ((string)(this["ElectricalCalculationSettings"]));
            }
        }
    }
}
