using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.Ecodial34Compatibility031
{
    /// <summary>
    /// What the import rests on: a file it cannot read, and the circuits it turns into kernel blocks.
    /// </summary>
    [Collection("RegulationArea")]
    public class Ecodial031ImportRulesTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ecodial031_" + Guid.NewGuid().ToString("N"));

        public Ecodial031ImportRulesTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void BadlyFormedFileIsReportedAsAnErrorNamingTheFile()
        {
            bool result;
            UseCaseImportEcodialXmlFile import = Ecodial031Samples.Import(new KernelController(), folder, Ecodial031Samples.Workshop().Substring(0, 200), out result);

            Assert.False(result);
            Assert.Equal(ImportStatus.Error, import.ImportResult.ImportStatus);
            var message = Assert.Single(import.ImportResult.ResultMessages, m => m.Identifier == "EcodialXmlImport.Error.XmlFileBadFormat");
            Assert.Contains("workshop.xml", message.Text);
        }

        [Fact]
        public void CircuitsBecomeKernelBlockTypesAndAnUnprotectedLoadGetsABreaker()
        {
            var document = new XmlDocument();
            document.LoadXml(Ecodial031Samples.Workshop(
                Ecodial031Samples.Breaker("Q3", "4_Drive") + Ecodial031Samples.Component("V1", "VARIAT", "4_Drive") + Ecodial031Samples.Cable("C3", "4_Drive") + Ecodial031Samples.Component("M1", "MOTOR", "4_Drive"),
                "<Connection IdComponent1=\"B1\" IdComponent2=\"Q3\" PinType1=\"S\" PinType2=\"E\" /><Connection IdComponent1=\"Q3\" IdComponent2=\"V1\" PinType1=\"S\" PinType2=\"E\" />"
                + "<Connection IdComponent1=\"V1\" IdComponent2=\"C3\" PinType1=\"S\" PinType2=\"E\" /><Connection IdComponent1=\"C3\" IdComponent2=\"M1\" PinType1=\"S\" PinType2=\"E\" />"));

            EcodialXmlProject project = EcodialXmlProject.CreateEcodialXmlProjectFromXml(document);

            EcodialXmlCircuit heater = project.EcodialXmlCircuits["3_Heater"];
            Assert.Equal("CB_CABLE_LOAD_", heater.Type);
            Assert.Equal("Circuit breaker L1", heater.SortedEcodialXmlEquipments[0].Id);
            Assert.True(heater.SortedEcodialXmlEquipments[0].IsNoProtectionApplicable);
            Assert.Equal(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType, EcodialXmlToSrpConverter.RetreiveFunctionalBlockTypeFromEcodialXmlCircuit(heater).FbType);
            Assert.Equal(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType, EcodialXmlToSrpConverter.RetreiveFunctionalBlockTypeFromEcodialXmlCircuit(project.EcodialXmlCircuits["2_Board"]).FbType);
            // A drive has no kernel block: the loader reports such a circuit instead of adding it.
            Assert.Equal(FunctionalBlockTypeEnumeration.UnknownBlockType, EcodialXmlToSrpConverter.RetreiveFunctionalBlockTypeFromEcodialXmlCircuit(project.EcodialXmlCircuits["4_Drive"]).FbType);
        }

        [Fact]
        public void EquipmentWithoutAPartNameIsLeftOutOfItsCircuitsBlockType()
        {
            var document = new XmlDocument();
            document.LoadXml(Ecodial031Samples.Workshop().Replace("<Component ComponentId=\"C2\"",
                Ecodial031Samples.Component("W2", "LVWS", "3_Heater") + "<Component ComponentId=\"C2\"").Replace("IdComponent1=\"B1\" IdComponent2=\"C2\"",
                "IdComponent1=\"B1\" IdComponent2=\"W2\" PinType1=\"S\" PinType2=\"E\" /><Connection IdComponent1=\"W2\" IdComponent2=\"C2\""));

            EcodialXmlCircuit heater = EcodialXmlProject.CreateEcodialXmlProjectFromXml(document).EcodialXmlCircuits["3_Heater"];
            Assert.Contains(heater.SortedEcodialXmlEquipments, e => e.Id == "W2");
            Assert.Equal(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType, EcodialXmlToSrpConverter.RetreiveFunctionalBlockTypeFromEcodialXmlCircuit(heater).FbType);
        }

        [Fact]
        public void AConnectionWrittenFromItsLoadsEndLinksTheLoadAsWrittenTheOtherWay()
        {
            var document = new XmlDocument();
            document.LoadXml(Ecodial031Samples.Workshop().Replace("IdComponent1=\"C2\" IdComponent2=\"L1\" PinType1=\"S\" PinType2=\"E\"",
                "IdComponent1=\"L1\" IdComponent2=\"C2\" PinType1=\"Ch\" PinType2=\"S\""));

            // The load's pin (Ch) comes first: the cable's output still feeds the load.
            EcodialXmlCircuit heater = EcodialXmlProject.CreateEcodialXmlProjectFromXml(document).EcodialXmlCircuits["3_Heater"];
            Assert.Equal(new[] { "C2", "L1" }, heater.SortedEcodialXmlEquipments.Skip(1).Select(e => e.Id));
        }

        [Fact]
        public void CircuitWithoutABlockIsReportedAndLeftUnconnectedInAFileOfTheOtherSourceApplication()
        {
            string link = "<Connection IdComponent1=\"{0}\" IdComponent2=\"{1}\" PinType1=\"S\" PinType2=\"E\" />";
            string xml = "<Network Name=\"Plant\" Frequency=\"50\" GE_SMAX=\"240\" SourceApplication=\"IDSPECPLUS\"><ListeComponents>"
                + Ecodial031Samples.Component("B1", "BUSBAR", "2_Board", Ecodial031Samples.Property("BB_KS", "double", ""), Ecodial031Samples.Property("REGN", "string", ""))
                + Ecodial031Samples.Component("S3", "SW", "3_Heater") + Ecodial031Samples.Cable("C3", "3_Heater") + Ecodial031Samples.Load("L3", "3_Heater")
                + "</ListeComponents><ListeConnections>" + string.Format(link, "B1", "S3") + string.Format(link, "S3", "C3") + string.Format(link, "C3", "L3") + "</ListeConnections></Network>";
            // A load behind a switch has no kernel block: it is reported, and its link to the busbar is not made.
            bool result;
            UseCaseImportEcodialXmlFile import = Ecodial031Samples.Import(new KernelController(), folder, xml, out result);

            Assert.Contains(import.ImportResult.ResultMessages, m => m.Identifier == "EcodialXmlImport.Warning.XmlCircuit.UnsupportedCircuit");
            Assert.Equal(ImportStatus.Warning, import.ImportResult.ImportStatus);
        }

        [Fact]
        public void FeederOfTheOtherSourceApplicationKeepsItsBreakerAndCableBeforeItsSwitch()
        {
            string link = "<Connection IdComponent1=\"{0}\" IdComponent2=\"{1}\" PinType1=\"S\" PinType2=\"E\" />";
            var document = new XmlDocument();
            document.LoadXml("<Network Name=\"Plant\" Frequency=\"50\" GE_SMAX=\"240\" SourceApplication=\"IDSPECPLUS\"><ListeComponents>"
                + Ecodial031Samples.Component("B1", "BUSBAR", "2_Board") + Ecodial031Samples.Breaker("Q4", "4_Feed") + Ecodial031Samples.Cable("C4", "4_Feed")
                + Ecodial031Samples.Component("S4", "SW", "4_Feed") + Ecodial031Samples.Component("P5", "CEP", "5_Busway", Ecodial031Samples.Property("CP_APPLICATION", "string", "DPD"))
                + "</ListeComponents><ListeConnections>" + string.Format(link, "B1", "Q4") + string.Format(link, "Q4", "C4") + string.Format(link, "C4", "S4")
                + string.Format(link, "S4", "P5") + "</ListeConnections></Network>");
            EcodialXmlProject project = EcodialXmlProject.CreateEcodialXmlProjectFromXml(document);

            // Busbar, breaker, cable, switch, busway: the switch's circuit takes the cable and breaker that feed it from the
            // busbar (its busbar-to-busbar test read the busway's side twice, so the switch stood alone and Q4, C4 were lost).
            EcodialXmlCircuit feeder = Assert.Single(project.EcodialXmlCircuits.Values, c => c.SortedEcodialXmlEquipments.Any(e => e.Id == "C4"));
            Assert.Equal(new[] { "Q4", "C4" }, feeder.SortedEcodialXmlEquipments.Take(2).Select(e => e.Id));
            Assert.Equal(EcodialXmlEquipmentTypes.SW, feeder.SortedEcodialXmlEquipments[2].EcodialXmlEquipmentType);
        }

        [Fact]
        public void TwoUpsOfOneCircuitOfTheOtherSourceApplicationAreRead()
        {
            string link = "<Connection IdComponent1=\"{0}\" IdComponent2=\"{1}\" PinType1=\"S\" PinType2=\"E\" />";
            var document = new XmlDocument();
            document.LoadXml("<Network Name=\"Plant\" Frequency=\"50\" GE_SMAX=\"240\" SourceApplication=\"IDSPECPLUS\"><ListeComponents>"
                + Ecodial031Samples.Component("B1", "BUSBAR", "2_Board") + Ecodial031Samples.Component("U4", "UPS", "4_Ups") + Ecodial031Samples.Component("U5", "UPS", "4_Ups")
                + Ecodial031Samples.Component("B6", "BUSBAR", "6_Safe") + "</ListeComponents><ListeConnections>" + string.Format(link, "B1", "U4") + string.Format(link, "B1", "U5")
                + string.Format(link, "U4", "B6") + string.Format(link, "U5", "B6") + "</ListeConnections></Network>");
            // The second UPS of the circuit stayed in the list still to build, so the build never ended.
            var build = System.Threading.Tasks.Task.Run(() => EcodialXmlProject.CreateEcodialXmlProjectFromXml(document));
            Assert.True(build.Wait(TimeSpan.FromSeconds(10)));
            Assert.Contains("4", build.Result.EcodialXmlCircuits.Keys);
        }

        [Fact]
        public void UpsFeedingNothingOfTheOtherSourceApplicationIsRead()
        {
            var document = new XmlDocument();
            document.LoadXml("<Network Name=\"Plant\" Frequency=\"50\" GE_SMAX=\"240\" SourceApplication=\"IDSPECPLUS\"><ListeComponents>"
                + Ecodial031Samples.Component("B1", "BUSBAR", "2_Board") + Ecodial031Samples.Component("U4", "UPS", "4_Ups")
                + "</ListeComponents><ListeConnections><Connection IdComponent1=\"B1\" IdComponent2=\"U4\" PinType1=\"S\" PinType2=\"E\" /></ListeConnections></Network>");
            // The UPS's new link to its breaker was taken for the UPS's own output and moved to the busbar, a key already used.
            Assert.Contains("4", EcodialXmlProject.CreateEcodialXmlProjectFromXml(document).EcodialXmlCircuits.Keys);
        }

        [Fact]
        public void FileWithoutASourceApplicationIsNotReadAsTheFileBeforeIt()
        {
            var other = new XmlDocument();
            other.LoadXml("<Network Name=\"Plant\" Frequency=\"50\" GE_SMAX=\"240\" SourceApplication=\"IDSPECPLUS\"><ListeComponents>"
                + Ecodial031Samples.Component("B1", "BUSBAR", "2_Board") + Ecodial031Samples.Component("U4", "UPS", "4_Ups")
                + "</ListeComponents><ListeConnections><Connection IdComponent1=\"B1\" IdComponent2=\"U4\" PinType1=\"S\" PinType2=\"E\" /></ListeConnections></Network>");
            EcodialXmlProject.CreateEcodialXmlProjectFromXml(other);
            var document = new XmlDocument();
            document.LoadXml(Ecodial031Samples.Workshop());

            // The workshop names no source application: it took the one of the file read before, and its circuits were built as that one's.
            Assert.Equal("CB_CABLE_LOAD_", EcodialXmlProject.CreateEcodialXmlProjectFromXml(document).EcodialXmlCircuits["3_Heater"].Type);
        }

        [Fact]
        public void ImportThatFailsWhileConnectingLeavesLaterQuestionsToTheUser()
        {
            string link = "<Connection IdComponent1=\"{0}\" IdComponent2=\"{1}\" PinType1=\"S\" PinType2=\"E\" />";
            string path = Path.Combine(folder, "plant.xml");
            File.WriteAllText(path, "<Network Name=\"Plant\" Frequency=\"50\" GE_SMAX=\"240\"><ListeComponents>"
                + Ecodial031Samples.Component("B1", "BUSBAR", "2_Board") + Ecodial031Samples.Load("N3", "3_Feed").Replace("\"LOAD\"", "\"NOD\"") + Ecodial031Samples.Cable("C3", "3_Feed")
                + Ecodial031Samples.Component("B5", "BUSBAR", "5_Board", Ecodial031Samples.Property("RC_POL", "string", "3P+N")) + Ecodial031Samples.Cable("C6", "6_Load") + Ecodial031Samples.Load("L6", "6_Load")
                + "</ListeComponents><ListeConnections>" + string.Format(link, "B1", "N3") + string.Format(link, "N3", "C3") + string.Format(link, "C3", "B5")
                + string.Format(link, "B5", "C6") + string.Format(link, "C6", "L6") + "</ListeConnections></Network>");
            var loader = new EcodialXmlLoader();
            var import = (UseCaseImportEcodialXmlFile)new KernelController().GetUseCase(KernelUseCaseTypeEnumeration.UseCaseImportEcodialXmlFile);
            // The node's circuit is dropped into the busbar's, so the link of its cable to B5 names a circuit no longer there.
            Assert.Throws<KeyNotFoundException>(() => import.LaunchUseCase(path, Path.Combine(folder, "plant.eac"), false, loader, "EuropeCenelec"));

            var question = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.QUESTION.DoMutualizeSources", ControllerDictionaryAccessor.Instance, Guid.NewGuid(), new StringParameter("Board")) { ActionSelected = true };
            MessagesNotifier.Instance.Notify(MessageBehavior.NonIgnorablePopup, question, false);
            // The loader's handler stayed on the notifier after the failed import and took back the answer chosen for this later question.
            Assert.True(question.ActionSelected);
            GC.KeepAlive(loader);
        }
    }
}
