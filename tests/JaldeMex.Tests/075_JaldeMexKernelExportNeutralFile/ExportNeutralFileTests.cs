using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using JaldeMex.Kernel.ExportNeutralFile;
using JaldeMex.Kernel.ExportNeutralFile.Data;
using JaldeMex.Kernel.ExportNeutralFile.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ProjectUseCases;
using FunctionalBlock = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlock;
using FunctionalBlockTypeEnumeration = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlockTypeEnumeration;
using AbstractLoad = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AbstractLoad;
using LoadBlock = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks.LoadBlock;
using Switchgear = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Switchgear;
using FuseCombinationUnitSolution = JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.FuseCombinationUnitSolution;
using NetUps = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetUps;
using ExploitationComponentWihtKs = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ExploitationComponentWihtKs;
using ExploitationNetLoad = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ExploitationNetLoad;
using IExploitationModeSwitch = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.IExploitationModeSwitch;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ExportNeutralFile
{
    [Collection("RegulationArea")]
    public class ExportNeutralFileExporterTests
    {
        [Fact]
        public void ExportFile_WritesTheCataloguesFusesRcdAndTransformerAndTheModesKsAndKu()
        {
            string path = Path.Combine(Path.GetTempPath(), "enf_" + Guid.NewGuid().ToString("N") + ".xml");
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                // Ks 0.8 and Ku 0.5 typed as the grid types them, in the operating mode.
                ((ExploitationComponentWihtKs)busbar.ElectricalComponents.Values.Single().ExploitationElectricalComponentDictionary.Values.Single()).Ks.DisplayedValue = "0.8";
                ((ExploitationNetLoad)load.LoadItem.ExploitationElectricalComponentDictionary.Values.Single()).Ku.DisplayedValue = "0.5";
                var fuse = (Switchgear)load.SwitchgearItem.ElectricalComponent;
                Assert.True(((UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyFuseCombinationUnit)).LaunchUseCase(fuse, fuse.HasRcd, true, fuse.HasRcd.LocalizeValue(true)));
                // Fuses have no curve step: the calculation sizes the DIN gG fuses of the source and the load, and the load's RCD.
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                Assert.True(((UseCaseExportNeutralFile)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile)).LaunchUseCase(path, new ElectricalProject()));

                // It was written BS: the conversion read technology names added since and set by none; each
                // size was written A1, the catalogue's sizes not being those the file's conversion reads.
                XNamespace ns = "http://www.jaldemex.com/electrical-distribution/exchange-format/commercial-taxonomy";
                var fuses = XDocument.Load(path).Descendants(ns + "Fuse").Select(f => (string)f.Element(ns + "FuseTechnology") + " " + (string)f.Element(ns + "FuseType") + " " + (string)f.Element(ns + "FuseSize")).ToList();
                // The catalogue's oil transformer, in the source's entries and as a product (it was
                // written cast resin: the catalogue named its insulation Oil, a name the export does not read).
                var insulations = XDocument.Load(path).Descendants().Where(e => e.Name.LocalName == "Insulation" && (e.Parent.Name.LocalName == "Transformer" || e.Parent.Parent.Name.LocalName == "MvLvTransformer")).Select(e => e.Value).ToList();
                // The load's separate RCD is of class A (its class, the kernel's RCD_A, was read as A… and left out).
                var rcdClass = XDocument.Load(path).Descendants(ns + "ResidualCurrentDevice").Elements(ns + "Class").Select(c => c.Value);
                // The busbar's Ks and the load's Ku are those the calculation used (they were written 1, the component's own, which no screen sets).
                var ksKu = XDocument.Load(path).Descendants().Where(e => e.Name.LocalName == "Ks" || e.Name.LocalName == "Ku").Select(e => e.Value).ToList();
                File.Delete(path);
                Assert.Equal(new[] { "A" }, rcdClass);
                Assert.Equal(new[] { "0.8", "0.5" }, ksKu);
                Assert.Equal(new[] { "DIN gG NH00", "DIN gG NH00" }, fuses);
                Assert.Equal(new[] { "MineralOil", "MineralOil" }, insulations);
            }
        }

        [Fact]
        public void ExportFile_WritesAFusesRcdWhoseSolutionHasNoCarrierPolarity()
        {
            string path = Path.Combine(Path.GetTempPath(), "enf_" + Guid.NewGuid().ToString("N") + ".xml");
            using (var project = new KernelNetworkScope())
            {
                var load = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                var fuse = (Switchgear)load.SwitchgearItem.ElectricalComponent;
                Assert.True(((UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyFuseCombinationUnit)).LaunchUseCase(fuse, fuse.HasRcd, true, fuse.HasRcd.LocalizeValue(true)));
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                // A fuse chosen without a carrier has no carrier polarity; the RCD record threw on it.
                var solution = (FuseCombinationUnitSolution)load.SwitchgearItem.SizingResult.CurrentSolution;
                solution.HasFuseCarrier = false;
                solution.FuseCarrierPolarity = null;

                Assert.True(((UseCaseExportNeutralFile)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile)).LaunchUseCase(path, new ElectricalProject()));
                File.Delete(path);
            }
        }

        /// <summary>
        /// A UPS chosen from the catalogue (073) is written as the exporter converts it: its backup
        /// time, a number or "min to max", reads 10 to 10 (the catalogue's "10 min" threw FormatException),
        /// and its mutualised inputs are written as such.
        /// On Linux the full export stops earlier, at the devices the WPF curve step (in one operating mode, the UPS's separate inputs) leaves unsized.
        /// </summary>
        [Fact]
        public void ConvertUPS_ReadsTheCatalogueBatteryBackupTime()
        {
            using (var project = new KernelNetworkScope())
            {
                var blocks = new[] { FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.BusbarDistributionBlockType,
                    FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType, FunctionalBlockTypeEnumeration.UpsBlockType }.Select(project.Add).ToList();
                Assert.True(project.Connect(blocks[0], blocks[1]) && project.Connect(blocks[1], blocks[2]) && project.Connect(blocks[2], blocks[3]));

                var convert = typeof(XmlValidator).Assembly.GetType("JaldeMex.Kernel.ExportNeutralFile.Converters.ProductPackConverter").GetMethod("ConvertUPS");
                var product = (CommercialProduct_UPS)convert.Invoke(null, new object[] { blocks[3].ElectricalComponents.Values.OfType<NetUps>().Single() });

                Assert.Equal(new[] { 10.0, 10.0 }, new[] { product.BatteryBackupTime.Minimum.Value, product.BatteryBackupTime.Maximum.Value });

                // Its inputs mutualised, as 074 writes them (Mutualized), are written so (it read MUTUALIZED, set by none).
                var ups = blocks[3].ElectricalComponents.Values.OfType<NetUps>().Single();
                ups.ElectricalComponent.R1R2Connection.Value = "Mutualized";
                var create = typeof(XmlValidator).Assembly.GetType("JaldeMex.Kernel.ExportNeutralFile.Converters.ElectricalComponentConverter").GetMethod("CreateNetUPS", BindingFlags.NonPublic | BindingFlags.Static);
                Assert.True(((ElectricalComponent)create.Invoke(null, new object[] { ups })).UPSComponent.Properties.R1R2Mutualized);
            }
        }

        /// <summary>
        /// A breaker chosen in the grid's manual choice carries 068's standard Industrial and its Icu, which the
        /// export read as a household breaker's Icn (0). The calculation stops at the breakers' curve step (WPF).
        /// </summary>
        [Fact]
        public void ConvertNetCircuitBreaker_WritesTheIcuOfABreakerChosenInTheGrid()
        {
            using (var project = new KernelNetworkScope())
            {
                var load = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType)[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var breaker = load.ElectricalComponents.Values.OfType<JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetCircuitBreaker>().Single();
                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                Assert.True(create.LaunchUseCase(breaker, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
                Assert.True(((JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseSetManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController)).LaunchUseCase(breaker, create.CreatedManualChoiceController, true, false));

                var convert = typeof(XmlValidator).Assembly.GetType("JaldeMex.Kernel.ExportNeutralFile.Converters.ProductPackConverter").GetMethod("ConvertNetCircuitBreaker", BindingFlags.NonPublic | BindingFlags.Static);
                var product = (CommercialProduct_CircuitBreaker)convert.Invoke(null, new object[] { breaker });

                Assert.Equal(15000.0, breaker.SizingResult.CurrentSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value);
                Assert.Equal(15000.0, product.BreakingCapacity);

                // The calculation names an industrial breaker IEC (069's wishes, 067's solution; on Linux it stops at the
                // curve step before), which the component's conversion read as household (Icn, 0): it read Industrial alone.
                breaker.SizingResult.CurrentSolution.StandardTypeOf = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.SwitchgearStandardTypeOf.IEC;
                var component = typeof(XmlValidator).Assembly.GetType("JaldeMex.Kernel.ExportNeutralFile.Converters.ElectricalComponentConverter").GetMethod("CreateNetCircuitBreaker", BindingFlags.NonPublic | BindingFlags.Static);
                var written = (ElectricalComponent)component.Invoke(null, new object[] { breaker });
                Assert.Equal(15000.0, ((ElectricalComponent_CircuitBreaker)((ElectricalComponent_Protection)((ElectricalComponent_Power)written.SwitchComponent.Item).Item).Item).Properties.BreakingCapacity);
            }
        }

        /// <summary>
        /// A motor's soft starter is written with the motor's rated current beside its starting-current ratio (it wrote
        /// the starting current ILR as the rated current, so the two gave ILR x ILR/Ir as the starting current).
        /// </summary>
        [Fact]
        public void CreateSoftStarter_WritesTheMotorsRatedCurrentBesideItsStartingRatio()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock motor = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType)[2];
                var netMotor = motor.ElectricalComponents.Values.OfType<JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetAsynchronousMotor>().Single();
                var asm = (JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AsynchronousMotor)netMotor.ElectricalComponent;
                var create = typeof(XmlValidator).Assembly.GetType("JaldeMex.Kernel.ExportNeutralFile.Converters.ElectricalComponentConverter").GetMethod("CreateSoftStarter", BindingFlags.NonPublic | BindingFlags.Static);
                var written = (ElectricalComponent_SoftStarter)((ElectricalComponent)create.Invoke(null, new object[] { motor.ElectricalComponents.Values.OfType<JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetCircuitBreaker>().Single(), netMotor })).SwitchComponent.Item;

                Assert.Equal(asm.Ir.Value, written.Properties.RatedCurrentForMotorSizing);
                Assert.Equal(asm.ILR.Value, written.Properties.RatedCurrentForMotorSizing * written.Properties.StartingCurrentDividedByRatedCurrent, 6);
            }
        }

        [Fact]
        public void ExportFile_GivesEachComponentsFunctionItsRoleByTheKernelsComponentType()
        {
            string path = Path.Combine(Path.GetTempPath(), "enf_" + Guid.NewGuid().ToString("N") + ".xml");
            using (var project = new KernelNetworkScope())
            {
                project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                Assert.True(((UseCaseExportNeutralFile)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile)).LaunchUseCase(path, new ElectricalProject()));

                // Each function's role and type (every role was left out: 075 read another version's component types, which no component carries).
                var roles = XDocument.Load(path).Descendants().Where(e => e.Name.LocalName == "Function" && e.Parent.Name.LocalName == "Functions")
                    .Select(f => string.Join(" ", f.Elements().Where(r => r.Name.LocalName.EndsWith("Function", StringComparison.Ordinal)).Select(r => r.Name.LocalName + " " + (string)r.Attribute("Type")))).ToList();
                // The source's multi-core cable, 3 x 50 mm² with a 50 mm² neutral and a 25 mm² PE, has no reduced neutral
                // (it was written Unknown: its half-size PE was read as a reduced neutral, which no multi-core constitution has).
                var constitutions = XDocument.Load(path).Descendants().Where(e => e.Name.LocalName == "Constitution").Select(e => e.Value).ToList();
                File.Delete(path);
                Assert.Equal(new[] { "ConverterFunction Transformer MV/LV", "DistributionFunction Busbar", "ReceiverFunction Motor", "SourceFunction MV source", "SwitchgearFunction ", "TransmissionFunction Cable" },
                    roles.Distinct().OrderBy(r => r, StringComparer.Ordinal));
                Assert.Equal(new[] { "3P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE" }, constitutions.Distinct());
            }
        }

        [Fact]
        public void ExportFile_GivesAnLvSupplysRaAsItsPropertyAlone()
        {
            string path = Path.Combine(Path.GetTempPath(), "enf_" + Guid.NewGuid().ToString("N") + ".xml");
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                FunctionalBlock supply = blocks[0];
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                ((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.LVNetworkFeeder)supply.ElectricalComponents.Values.OfType<JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetLvNetworkFeeder>().Single().ElectricalComponent).Ra.Value = 30;
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                Assert.True(((UseCaseExportNeutralFile)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile)).LaunchUseCase(path, new ElectricalProject()));

                // Every component carried Ra, Rb, XsubdPercent, XpdPercent and X0Percent attributes at 0, set by nothing (the supply's Ra 0 beside its property's 30).
                XDocument file = XDocument.Load(path);
                File.Delete(path);
                Assert.Equal(new[] { "30" }, file.Descendants().Where(e => e.Name.LocalName == "EarthingMassResistanceRa").Select(e => e.Value));
                Assert.Empty(file.Descendants().Attributes().Where(a => new[] { "Ra", "Rb", "XsubdPercent", "XpdPercent", "X0Percent" }.Contains(a.Name.LocalName)));
            }
        }

        [Fact]
        public void ExportFile_LeavesOutACableOrBuswayMadeADirectLinkInTheGrid()
        {
            string path = Path.Combine(Path.GetTempPath(), "enf_" + Guid.NewGuid().ToString("N") + ".xml");
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var busway = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType);
                Assert.True(project.Connect(blocks[1], busway));
                // The grid's "Direct link" is carried as None; 074's direct-link tests read another version's DirectLink and LINK.
                foreach (var load in new[] { (LoadBlock)blocks.Last(), busway })
                {
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                    load.ElectricalComponents.Values.Single(c => c.ElectricalComponent is JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable || c.ElectricalComponent is JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Bts).ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Direct link";
                }
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                Assert.True(((UseCaseExportNeutralFile)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile)).LaunchUseCase(path, new ElectricalProject()));

                // Only the source's cable is written; the direct links were written as a cable and a busway.
                var functions = XDocument.Load(path).Descendants().Where(e => e.Name.LocalName == "TransmissionFunction").Select(f => (string)f.Attribute("Type")).ToList();
                File.Delete(path);
                Assert.Equal(new[] { "Cable" }, functions);
            }
        }

        [Fact]
        public void ConstructorWritesTheVersionsOfTheEmbeddedSchemas()
        {
            var project = new ElectricalProject();

            new ExporterNeutralFile(null, project, null);

            Assert.Equal(1.0m, project.formatVersion);
            Assert.Equal(1.0m, project.electricalTaxonomyVersion);
            Assert.Equal(1.0m, project.commercialTaxonomyVersion);
            Assert.Equal(1.0m, project.productRangeValuesVersion);
        }

        /// <summary>
        /// Two operating modes, the second with one of the two loads' fuses open: each mode's demand is written
        /// in that mode's entries (the exporter read the modes' PowerDemand, which no calculation filled, and wrote none).
        /// </summary>
        [Fact]
        public void ExportFile_WritesEachOperatingModesOwnDemand()
        {
            string path = Path.Combine(Path.GetTempPath(), "enf_" + Guid.NewGuid().ToString("N") + ".xml");
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var second = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(blocks[1], second));
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                ((AbstractLoad)second.LoadItem.ElectricalComponent).Pr.DisplayedValue = "60000";
                Guid backup = project.DuplicateMode(project.Network.ExploitationModeDictionary.Keys.Single());
                var state = ((IExploitationModeSwitch)second.SwitchgearItem.ExploitationElectricalComponentDictionary[backup]).IsClosed;
                state.DisplayedValue = state.LocalizeValue(false);
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                Assert.True(((UseCaseExportNeutralFile)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile)).LaunchUseCase(path, new ElectricalProject()));

                // Phase 1's demand per mode: the busbar and the source carry 25 + 75 kVA over three phases, then 25 kVA alone.
                var demands = XDocument.Load(path).Descendants().Where(e => e.Name.LocalName == "ElectricalFunctionExploitationModesProperties")
                    .GroupBy(e => (string)e.Attribute("ExploitationMode"))
                    .ToDictionary(g => g.Key, g => g.Select(e => Math.Round((double?)e.Elements().Single(d => d.Name.LocalName == "ElectricalPowerDemand").Attribute("Phase1") ?? 0)).ToList());
                // Its phase 1 current, 33333 VA at 230.9 V (the source current, which is none here, was written over it).
                var currents = XDocument.Load(path).Descendants().Where(e => e.Name.LocalName == "CurrentDemand").Select(e => Math.Round((double?)e.Attribute("Phase1") ?? 0)).ToList();
                File.Delete(path);
                Assert.Contains(144, currents);
                Assert.Contains(33333, demands["EXM001"]);
                Assert.Contains(8333, demands["EXM002"]);
                Assert.DoesNotContain(33333, demands["EXM002"]);
            }
        }

        /// <summary>
        /// A battery charger marked harmonic-distorting: its demand is written as distorting power in the mode's entries
        /// (the exporter read DistortingPowerDemand, which no calculation filled, and wrote none).
        /// </summary>
        [Fact]
        public void ExportFile_WritesADistortingLoadsDemandAsDistortingPower()
        {
            string path = Path.Combine(Path.GetTempPath(), "enf_" + Guid.NewGuid().ToString("N") + ".xml");
            using (var project = new KernelNetworkScope())
            {
                var charger = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[2];
                var load = (JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AbstractPassiveLoad)charger.LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "15000";
                load.IsHarmonicDistorting.DisplayedValue = "True";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                Assert.True(((UseCaseExportNeutralFile)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile)).LaunchUseCase(path, new ElectricalProject()));

                // 15 kW at cos phi 0.8 is 18.75 kVA, 6250 VA a phase.
                var distorting = XDocument.Load(path).Descendants().Where(e => e.Name.LocalName == "ElectricalPowerDistorting")
                    .Select(e => Math.Round((double?)e.Attribute("Phase1") ?? 0)).ToList();
                File.Delete(path);
                Assert.Contains(6250, distorting);
            }
        }
    }

    public class ExportNeutralFileXmlValidatorTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), "enf_" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            File.Delete(_path);
        }

        /// <summary>
        /// A project with one circuit breaker nested as the exporter builds it (switching, power,
        /// protection) and a contractor with his company, written the way ExportFile writes it.
        /// </summary>
        private void WriteProject()
        {
            var protection = new ElectricalComponent_Protection { Item = new ElectricalComponent_CircuitBreaker() };
            var power = new ElectricalComponent_Power { Item = protection };
            var component = new ElectricalComponent
            {
                FunctionalName = "Q1",
                SwitchComponent = new ElectricalComponent_Switching { Item = power }
            };
            var company = new Company
            {
                id = "CC001",
                Logo = new CompanyLogo { ContentType = "image/png", Value = new byte[] { 1, 2 } },
                PhoneNumbers = new PhoneNumberList { Phone = new[] { new PhoneNumberListPhone { Kind = PhoneNumberListPhoneKind.fax, Value = "01" } } }
            };
            var person = new Person { id = "CP001", LastName = "Smith", Company = new CompanyREF { id = company.id } };
            var project = new ElectricalProject
            {
                Description = new ProjectDescription { Contractor = new PersonREF { id = person.id } },
                Contacts = new object[] { company, person },
                Network = new ElectricalNetwork
                {
                    Frequency = 50,
                    FrequencySpecified = true,
                    Components = new ElectricalNetworkComponents { Component = new[] { component } }
                }
            };
            using (var writer = new StreamWriter(_path))
            {
                new XmlSerializer(typeof(ElectricalProject)).Serialize(writer, project);
            }
        }

        [Fact]
        public void WrittenProjectValidatesAndHoldsItsComponent()
        {
            WriteProject();

            var validator = new XmlValidator();

            Assert.True(validator.Validate(_path), string.Join("; ", validator.Errors));
            var text = File.ReadAllText(_path);
            Assert.Contains("Q1", text);
            Assert.Contains("CircuitBreaker", text);
            Assert.Contains("Kind=\"fax\"", text);
        }

        [Fact]
        public void InvalidValueIsReported()
        {
            WriteProject();
            File.WriteAllText(_path, File.ReadAllText(_path).Replace("<Frequency>50</Frequency>", "<Frequency>fifty</Frequency>")
                                                             .Replace("Frequency=\"50\"", "Frequency=\"fifty\""));

            var validator = new XmlValidator();

            Assert.False(validator.Validate(_path));
            Assert.NotEmpty(validator.Errors);
        }
    }

    public class ExportNeutralFileConvertEnumTests
    {
        private static object Call(string method, params object[] args)
        {
            var type = typeof(XmlValidator).Assembly.GetType("JaldeMex.Kernel.ExportNeutralFile.Utilities.ConvertEnum");
            var found = type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
                                       Array.ConvertAll(args, a => a.GetType()), null);
            try
            {
                return found.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>A busway's core is the catalogue's, Copper or Aluminium (072's BtsRange); it was read as CopperConductor or AluminiumConductor, set by none, so every busway was written copper.</summary>
        [Fact]
        public void ABuswaysAluminiumCoreIsWrittenAluminium()
        {
            Assert.Equal(ConductorCore.Aluminium, Call("ConvertBtsConductor", JaldeMex.CustomerSoftware.Kernel.ElectricalResources.DistributedConstantConductorCore.Aluminium));
        }

        [Fact]
        public void RoundingDropsTheUnits()
        {
            Assert.Equal(60.0, Call("RoundingHelper", 63.0));
            Assert.Equal(120.0, Call("RoundingHelper", 127.5));
        }

        [Fact]
        public void SwitchPolesMapIgnoringCaseAndFallBackToOnePole()
        {
            Assert.Equal(SwitchedPoleCount.Item3P, Call("ConvertSwitchPole", "3p"));
            Assert.Equal(SwitchedPoleCount.Item4P, Call("ConvertSwitchPole", "4F"));
            Assert.Equal(SwitchedPoleCount.Item1P, Call("ConvertSwitchPole", "x"));
        }

        [Fact]
        public void EarthingSystemTextMapsAndUnknownTextThrows()
        {
            Assert.Equal(EarthingSystem.IT, Call("ConvertSEA", "IT"));
            Assert.Equal(EarthingSystem.TNS, Call("ConvertSEA", "TNS"));
            Assert.Equal(EarthingSystem.TNC, Call("ConvertSEA", "TNC"));
            Assert.Throws<ApplicationException>(() => Call("ConvertSEA", "XX"));
        }
    }
}
