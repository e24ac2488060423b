using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;

namespace JaldeMex.Tests.Ecodial34Compatibility031
{
    /// <summary>
    /// Component kinds of the older version's file beside the workshop's busbar and heater, imported as the converter
    /// program does it: each reaches its block with the setting the file gives it.
    /// </summary>
    [Collection("RegulationArea")]
    public class EcodialXmlComponentSettingsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ecodial031_" + Guid.NewGuid().ToString("N"));

        public EcodialXmlComponentSettingsTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static string Link(string upstream, string downstream)
        {
            return "<Connection IdComponent1=\"" + upstream + "\" IdComponent2=\"" + downstream + "\" PinType1=\"S\" PinType2=\"E\" />";
        }

        private T Imported<T>(string components, string connections) where T : ElectricalComponent
        {
            var controller = new KernelController();
            bool result;
            Ecodial031Samples.Import(controller, folder, Ecodial031Samples.Workshop(components, connections), out result);
            Assert.True(result);
            return controller.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Cast<FunctionalBlock>()
                .SelectMany(b => b.SortedElectricalComponents()).Select(c => c.ElectricalComponent).OfType<T>().Single();
        }

        private static readonly string OtherSourceBusbar = Ecodial031Samples.Property("RC_POL", "string", "tetra") + Ecodial031Samples.Property("BB_KS", "double", "1")
            + Ecodial031Samples.Property("REGN", "string", "tns");

        /// <summary>
        /// A file of the other source application (IDSPECPLUS): busbar B1, the given components, and server L5 behind Q5 and C5.
        /// </summary>
        private UseCaseImportEcodialXmlFile ImportedFromTheOtherSource(KernelController controller, string components, string connections, out bool result)
        {
            string load = Ecodial031Samples.Load("L5", "5_Server").Replace("</Component>", Ecodial031Samples.Property("RC_KU", "double", "1") + Ecodial031Samples.Property("RC_PUI", "double", "8000") + "</Component>");
            string file = "<Network Name=\"Server room\" Frequency=\"50\" GE_SMAX=\"240\" SourceApplication=\"IDSPECPLUS\"><ListeComponents>"
                + Ecodial031Samples.Component("B1", "BUSBAR", "2_Board", OtherSourceBusbar) + components + Ecodial031Samples.Breaker("Q5", "5_Server") + Ecodial031Samples.Cable("C5", "5_Server") + load
                + "</ListeComponents><ListeConnections>" + connections + Link("Q5", "C5") + Link("C5", "L5") + "</ListeConnections></Network>";
            return Ecodial031Samples.Import(controller, folder, file, out result);
        }

        [Fact]
        public void TransformerSourceTakesItsMvFuseProtection()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                string transformer = Ecodial031Samples.Component("T1", "TRANSFO", "1_Source", Ecodial031Samples.Property("HT_PCC", "double", "500000000"),
                    Ecodial031Samples.Property("TR_RX", "double", "0.1"), Ecodial031Samples.Property("TR_XZ", "double", "0.995"), Ecodial031Samples.Property("HT_TF", "string", "FUSE"),
                    Ecodial031Samples.Property("TR_UN", "double", "400"), Ecodial031Samples.Property("REGN", "string", "tns"), Ecodial031Samples.Property("TR_TYPE", "string", "immerge"));

                MVSwitchgear switchgear = this.Imported<MVSwitchgear>(transformer + Ecodial031Samples.Cable("C1", "1_Source") + Ecodial031Samples.Breaker("Q1", "1_Source"),
                    Link("T1", "C1") + Link("C1", "Q1") + Link("Q1", "B1"));

                // 069 reads the fuse under this name for the PE's MV fault time (it refused every value but Generic and Relay).
                Assert.Equal("FuseCombinationUnit", switchgear.ProtectionMVTypeOf.Value);
                Assert.Equal(0.2, switchgear.ProtectionMVTime.Value);
            }
        }

        [Fact]
        public void SwitchTakesItsRemoteOpening()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                string link = Ecodial031Samples.Breaker("Q4", "4_Link") + Ecodial031Samples.Cable("C4", "4_Link") + Ecodial031Samples.Component("I4", "INTER", "4_Link",
                    Ecodial031Samples.Property("PR_DR", "string", "false"), Ecodial031Samples.Property("DJ_TELECOMMANDE", "string", "false"), Ecodial031Samples.Property("SW_OUVERTURE", "string", "MX"));
                string board = Ecodial031Samples.Component("B5", "BUSBAR", "5_Board2", Ecodial031Samples.Property("RC_POL", "string", "tetra"))
                    + Ecodial031Samples.Cable("C6", "6_Oven") + Ecodial031Samples.Load("L6", "6_Oven");

                Switch inter = this.Imported<Switch>(link + board, Link("B1", "Q4") + Link("Q4", "C4") + Link("C4", "I4") + Link("I4", "B5") + Link("B5", "C6") + Link("C6", "L6"));

                // 069 reads it as HasRemoteOpeningTypeEnumeration.Yes (the list held Any alone, so the import threw).
                Assert.Equal("Yes", inter.IsRemoteControl.Value);
            }
        }

        [Fact]
        public void SingleSocketTakesItsPhaseAndNeutral()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                string socket = Ecodial031Samples.Breaker("Q4", "4_Desk") + Ecodial031Samples.Cable("C4", "4_Desk") + Ecodial031Samples.Component("S4", "PRISEDECOURANT", "4_Desk",
                    Ecodial031Samples.Property("RC_IB", "double", "16"), Ecodial031Samples.Property("RC_POL", "string", "mono"), Ecodial031Samples.Property("RC_COS", "double", "0.8"), Ecodial031Samples.Property("RC_NBCIRCUITS", "short", "1"));

                Socket desk = this.Imported<Socket>(socket, Link("B1", "Q4") + Link("Q4", "C4") + Link("C4", "S4"));

                // The single phase the kernel's lists offer (the import wrote OnePhase, refused, so the socket stayed three-phase).
                Assert.Equal("OnePhaseNeutral", desk.Polarity.Value);
            }
        }

        [Fact]
        public void MotorTakesItsStarDeltaStart()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                string motor = Ecodial031Samples.Breaker("Q4", "4_Pump") + Ecodial031Samples.Cable("C4", "4_Pump") + Ecodial031Samples.Component("M4", "MOTOR", "4_Pump",
                    Ecodial031Samples.Property("RC_PUIS_MECA", "double", "22000"), Ecodial031Samples.Property("RC_TYPE_DEMARRAGE", "string", "triangle"), Ecodial031Samples.Property("RC_NBCIRCUITS", "short", "1"));

                AsynchronousMotor pump = this.Imported<AsynchronousMotor>(motor, Link("B1", "Q4") + Link("Q4", "C4") + Link("C4", "M4"));

                Assert.Equal(22000, pump.Pmr.Value);
                // The kernel's star-delta start, as 066, 068 and 073 read it (the import wrote another version's StarDelta).
                Assert.Equal("StarDeltaAuto", pump.StartupTypeOf.Value);
            }
        }

        [Fact]
        public void UpsOfTheOtherSourceApplicationTakesItsMutualizedInputs()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var controller = new KernelController();
                bool result;
                this.ImportedFromTheOtherSource(controller, Ecodial031Samples.Component("U4", "UPS", "4_Ups", Ecodial031Samples.Property("RC_PUI", "double", "20000"))
                    + Ecodial031Samples.Component("B6", "BUSBAR", "6_Safe", OtherSourceBusbar), Link("B1", "U4") + Link("U4", "B6") + Link("B6", "Q5"), out result);
                Assert.True(result);
                Ups ups = controller.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Cast<FunctionalBlock>()
                    .SelectMany(b => b.SortedElectricalComponents()).Select(c => c.ElectricalComponent).OfType<Ups>().Single();
                // One supply for both inputs, under the name 066, 069 and 074 read and 071's list offers (031 wrote another version's
                // DoubleConversion, locked: the UPS counted as neither mutualized nor separated).
                Assert.Equal("Mutualized", ups.R1R2Connection.Value);
            }
        }

        [Fact]
        public void EachUpsFedTwiceTakesItsSecondFeedOnItsR2()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var controller = new KernelController();
                bool result;
                string ups = Ecodial031Samples.Component("U4", "UPS", "4_Ups", Ecodial031Samples.Property("RC_PUI", "double", "20000"))
                    + Ecodial031Samples.Component("U7", "UPS", "7_Ups2", Ecodial031Samples.Property("RC_PUI", "double", "20000"))
                    + Ecodial031Samples.Component("B6", "BUSBAR", "6_Safe", OtherSourceBusbar) + Ecodial031Samples.Component("B8", "BUSBAR", "8_Safe2", OtherSourceBusbar);
                string feeds = "", links = "";
                foreach (string feed in new[] { "41U4", "42U4", "71U7", "72U7" })
                {
                    // Busbar B1 feeds each UPS twice, through breaker and cable circuits 41 and 42 (U4), 71 and 72 (U7).
                    string id = feed.Substring(0, 2);
                    feeds += Ecodial031Samples.Breaker("Q" + id, id + "_Feed") + Ecodial031Samples.Cable("C" + id, id + "_Feed");
                    links += Link("B1", "Q" + id) + Link("Q" + id, "C" + id) + Link("C" + id, feed.Substring(2));
                }
                this.ImportedFromTheOtherSource(controller, ups + feeds, links + Link("U4", "B6") + Link("U7", "B8") + Link("B6", "Q5"), out result);
                var upsBlocks = controller.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Cast<FunctionalBlock>()
                    .Where(b => b.SortedElectricalComponents().Any(c => c.ElectricalComponent is Ups)).ToList();
                // One counter for the whole file sent only the file's second UPS feed to R2, so the second UPS had none.
                Assert.Equal(2, upsBlocks.Count);
                Assert.All(upsBlocks, b => Assert.Equal(1, b.CalculateConnectedTerminalCount(TerminalType.DirectUpsInput)));
            }
        }

        [Fact]
        public void SwitchboardWithoutItsTypeIsReportedUnderTheRange()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var controller = new KernelController();
                bool result;
                var import = this.ImportedFromTheOtherSource(controller, Ecodial031Samples.Component("S1", "SB", "2_Board", Ecodial031Samples.Property("SB_MAINBUSBAR", "string", "B1"),
                    Ecodial031Samples.Property("SB_IP", "string", "31")), Link("B1", "Q5"), out result);
                NetLVSwitchboard board = controller.CurrentProject.CurrentElectricalNetwork.LVSwitchboardDictionary.Values.Cast<NetLVSwitchboard>().Single();
                Assert.Equal("IP31", board.IP.Value);
                // The file gives no type: the warning names the range it was to set (it named the IP, which the file set).
                var warnings = import.ImportResult.ResultMessages.Where(m => m.Identifier == "EcodialXmlImport.Warning.PropertyValueNotApplicable").Select(m => m.Text).ToList();
                Assert.Contains(warnings, t => t.EndsWith(board.Range.ShortLabel + ".", StringComparison.Ordinal));
                Assert.DoesNotContain(warnings, t => t.EndsWith(board.IP.ShortLabel + ".", StringComparison.Ordinal));
            }
        }

        [Fact]
        public void UnknownRcdValuesAreReportedByTheirValue()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var controller = new KernelController();
                bool result;
                string breaker = Ecodial031Samples.Component("Q4", "CB", "4_Lab", Ecodial031Samples.Property("PR_DR", "string", "true"), Ecodial031Samples.Property("DJ_TELECOMMANDE", "string", "false"),
                    Ecodial031Samples.Property("DJ_DDRINTEGRE", "string", "module"), Ecodial031Samples.Property("DJ_DDRCLASSE", "string", "F"));
                var import = Ecodial031Samples.Import(controller, folder, Ecodial031Samples.Workshop(breaker + Ecodial031Samples.Cable("C4", "4_Lab") + Ecodial031Samples.Load("L4", "4_Lab"),
                    Link("B1", "Q4") + Link("Q4", "C4") + Link("C4", "L4")), out result);
                var warnings = import.ImportResult.ResultMessages.Where(m => m.Identifier == "EcodialXmlImport.Warning.PropertyValueNotApplicable").Select(m => m.Text).ToList();
                // The warnings name the file's values (they named an empty one).
                Assert.Contains(warnings, t => t.Contains("module"));
                Assert.Contains(warnings, t => t.Contains(" F "));
            }
        }
    }
}
