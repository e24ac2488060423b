#pragma warning disable 1591

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.4.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"
          <Node>
          <CircuitBreakerSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          <CircuitBreakerSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CircuitBreakerSolutionFactory"" />
          </Node>
        ")]
        public string CircuitBreakerSolutionFactories {
            get {
                return ((string)(this["CircuitBreakerSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"          <Node>
          <DisplayResultFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          <DisplayResultFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory"" />
          </Node>")]
        public string DisplayResultFactories {
            get {
                return ((string)(this["DisplayResultFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"          <Node>
          <Dictionary RegulationArea=""InternationalIec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""EuropeCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""FranceNfc"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""NetherlandsNen"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""SaudiArabiaCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""BelgiumNfc"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""NordicCountriesCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""FinlandCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""AustraliaCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""PortugalIec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""RomaniaCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""IrelandCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""EgyptCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""BrazilCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""CzechCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""SpainCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""China"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          <Dictionary RegulationArea=""SwedenCenelec"" Assembly=""JaldeMex.Kernel.ElectricalSolution"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor"" />
          </Node>")]
        public string DisplayResultDictionaries {
            get {
                return ((string)(this["DisplayResultDictionaries"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"
          <Node>
          <BusbarSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          <BusbarSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.BusbarSolutionFactory"" />
          </Node>
        ")]
        public string BusbarSolutionFactories {
            get {
                return ((string)(this["BusbarSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"
          <Node>
          <SwitchSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          <SwitchSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SwitchSolutionFactory"" />
          </Node>
        ")]
        public string SwitchSolutionFactories {
            get {
                return ((string)(this["SwitchSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"
          <Node>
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
          </Node>
        ")]
        public string Dictionaries {
            get {
                return ((string)(this["Dictionaries"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"
          <Node>
          <CableSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.FranceNfc.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SaudiArabiaCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.AustraliaCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.FranceNfc.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.PortugalIec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.CableSolutionFactory"" />
          <CableSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec.CableSolutionFactory"" />
          </Node>
        ")]
        public string CableSolutionFactories {
            get {
                return ((string)(this["CableSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"     <Node>
          <FuseCombinationUnitSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          <FuseCombinationUnitSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.FuseCombinationUnitSolutionFactory"" />
          </Node>
        ")]
        public string FuseCombinationUnitSolutionFactories {
            get {
                return ((string)(this["FuseCombinationUnitSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"
              <Node>
              <ContactorSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              <ContactorSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ContactorSolutionFactory"" />
              </Node>
            ")]
        public string ContactorSolutionFactories {
            get {
                return ((string)(this["ContactorSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"              <Node>
              <ThermalRelaySolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              <ThermalRelaySolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ThermalRelaySolutionFactory"" />
              </Node>
")]
        public string ThermalRelaySolutionFactories {
            get {
                return ((string)(this["ThermalRelaySolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"              <Node>
              <SoftStarterSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              <SoftStarterSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SoftStarterSolutionFactory"" />
              </Node>
")]
        public string SoftStarterSolutionFactories {
            get {
                return ((string)(this["SoftStarterSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"              <Node>
              <VariableSpeedDriveSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              <VariableSpeedDriveSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.VariableSpeedDriveSolutionFactory"" />
              </Node>
")]
        public string VariableSpeedDriveSolutionFactories {
            get {
                return ((string)(this["VariableSpeedDriveSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"          <Node>
          <MVCableSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          <MVCableSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVCableSolutionFactory"" />
          </Node>")]
        public string MVCableSolutionFactories {
            get {
                return ((string)(this["MVCableSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<Node>
          <UpsSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          <UpsSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.UpsSolutionFactory"" />
          </Node>")]
        public string UpsSolutionFactories {
            get {
                return ((string)(this["UpsSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"          <Node>
          <MVProtectionSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          <MVProtectionSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.MVProtectionSolutionFactory"" />
          </Node>")]
        public string MVProtectionSolutionFactories {
            get {
                return ((string)(this["MVProtectionSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<Node>
          <SurgeArresterSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
          <SurgeArresterSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.SurgeArresterSolutionFactory"" />
</Node>")]
        public string SurgeArresterSolutionFactories {
            get {
                return ((string)(this["SurgeArresterSolutionFactories"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"
              <Node>
              <ModularContactorSolutionFactory RegulationArea=""InternationalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""EuropeCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""FranceNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""NetherlandsNen"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""SaudiArabiaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""NordicCountriesCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""FinlandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""AustraliaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""BelgiumNfc"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""PortugalIec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""RomaniaCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""IrelandCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""EgyptCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""BrazilCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""CzechCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""SpainCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""China"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              <ModularContactorSolutionFactory RegulationArea=""SwedenCenelec"" Class=""JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec.ModularContactorSolutionFactory"" />
              </Node>
            ")]
        public string ModularContactorSolutionFactories {
            get {
                return ((string)(this["ModularContactorSolutionFactories"]));
            }
        }
    }
}

#pragma warning restore 1591
