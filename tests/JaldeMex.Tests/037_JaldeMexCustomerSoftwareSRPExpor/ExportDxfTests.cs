namespace JaldeMex.Tests.Export
{
    using System;
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.SRP.Diagram;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
    using JaldeMex.CustomerSoftware.SRP.Export;
    using JaldeMex.Tests.ElectricalDataApi;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    [Collection("RegulationArea")]
    public class Export037DxfTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void TheDiagramIsWrittenAsDxfBlocksPlacedWhereTheComponentsStand()
        {
            // A diagram on a kernel network that holds one busbar, moved on the sheet.
            ElectricalNetwork network = ElectricalNetwork.CreateElectricalNetwork();
            SingleLineDiagramData diagram = new SingleLineDiagramData();
            diagram.RegisterElectricalNetwork(network, true);
            diagram.CurrentExploitationMode = network.ExploitationModeDictionary.MainExploitationMode.Id;
            FunctionalBlock block = DistributionBlock.CreateDistributionBlock(DistributionChoice.Busbar, FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            network.Add(block);
            diagram.TranslateComponentTo(block.Id, new Size(100, 40));
            BusinessComponent busbar = diagram.ClonedBusinessComponents.Values.Single();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dxf");
            try
            {
                ExportDxf.ExportToDxf(diagram, path);

                string[] lines = File.ReadAllLines(path).Select(line => line.Trim()).ToArray();
                Assert.Equal("EOF", lines.Last());
                // The component is a block named after it, placed at its corner with the ordinate
                // turned upwards, blue while it asks for no power.
                string entities = string.Join("\n", lines.SkipWhile(line => line != "ENTITIES"));
                Assert.Contains("INSERT\n8\ndefault\n62\n5\n2\n" + busbar.BusinessIdentifier + "\n10\n100.0\n20\n-40.0", entities);
                // The busbar symbol: its feeding line, from (20, 0) to (20, -10).
                string busbarBlock = string.Join("\n", lines.SkipWhile(line => line != busbar.BusinessIdentifier.ToString()).TakeWhile(line => line != "ENDBLK"));
                Assert.Contains("LWPOLYLINE\n8\n0\n62\n0\n90\n2\n70\n1\n10\n20.0\n20\n0.0\n10\n20.0\n20\n-10.0", busbarBlock);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ADxfThatCannotBeSavedIsReportedToTheCaller()
        {
            // A folder that does not exist: no file is written, so the export must not look done.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "diagram.dxf");
            Assert.ThrowsAny<IOException>(() => ExportDxf.ExportToDxf(new SingleLineDiagramData(), path));
        }

        [Fact]
        public void ACouplersDevicesAreDrawnAsItsLeftAndRightCouplingDevices()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                var breaker = (CouplerBlock)project.Add(FunctionalBlockTypeEnumeration.CBCouplerBlockType);
                var switchCoupler = (CouplerBlock)project.Add(FunctionalBlockTypeEnumeration.SwitchCouplerBlockType);
                var twoBreakers = (CouplerBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType);
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dxf");
                try
                {
                    ExportDxf.ExportToDxf(diagram, path);

                    string[] lines = File.ReadAllLines(path).Select(line => line.Trim()).ToArray();
                    Func<Terminal, string> blockOf = terminal => string.Join("\n", lines.SkipWhile(line => line != terminal.OwnerComponent.ElectricalComponent.Id.ToString()).TakeWhile(line => line != "ENDBLK"));
                    // The device on a coupler's first point is fed from above at its left end, (1, 1) to (1, 20), as 043 draws it;
                    // a last breaker holding the second point leaves upwards at its right end, (100, 20) to (100, 0).
                    string fedFromAboveOnTheLeft = "10\n1.0\n20\n-1.0\n10\n1.0\n20\n-20.0";
                    Assert.Contains(fedFromAboveOnTheLeft, blockOf(breaker.FirstCouplerTerminal));
                    Assert.Contains(fedFromAboveOnTheLeft, blockOf(switchCoupler.FirstCouplerTerminal));
                    Assert.Contains(fedFromAboveOnTheLeft, blockOf(twoBreakers.FirstCouplerTerminal));
                    Assert.Contains("10\n100.0\n20\n0.0\n10\n100.0\n20\n-20.0", blockOf(twoBreakers.SecondCouplerTerminal));
                }
                finally
                {
                    File.Delete(path);
                }
            }
        }

        /// <summary>The lines of each diagram component's DXF block, after exporting the network's diagram as 038 does
        /// (every component given the bounding, if one is given, as 043's symbols give theirs).</summary>
        private static ILookup<ComponentType, string[]> ExportBlocks(KernelNetworkScope project, Size? bounding = null)
        {
            var diagram = new SingleLineDiagramData();
            diagram.RegisterElectricalNetwork(project.Network, true);
            diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
            foreach (BusinessComponent component in bounding.HasValue ? diagram.ClonedBusinessComponents.Values : Enumerable.Empty<BusinessComponent>())
            {
                component.Bounding = bounding.Value;
            }
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dxf");
            try
            {
                ExportDxf.ExportToDxf(diagram, path);
                string[] lines = File.ReadAllLines(path).Select(line => line.Trim()).ToArray();
                return diagram.ClonedBusinessComponents.Values.ToLookup(c => c.ComponentType,
                    c => lines.SkipWhile(line => line != c.BusinessIdentifier.ToString()).TakeWhile(line => line != "ENDBLK").ToArray());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void EveryBlockKindsTransformersFusesSwitchesMotorsAndFeedersAreDrawnAsTheirSymbols()
        {
            using (var project = new KernelNetworkScope())
            {
                project.AddEveryBlockTheKernelBuilds();

                ILookup<ComponentType, string[]> blocks = ExportBlocks(project);

                // The diagram names them as 089 does; 037 read only another version's names (Transformer, Fuse,
                // AutomaticSwitch, MotorBlock, Source) and drew each as its fallback: a frame holding its identifier.
                var kinds = new[] { ComponentType.PowerTransformer, ComponentType.LVLVPowerTransformer, ComponentType.FuseCombinationUnit, ComponentType.Switch,
                    ComponentType.AsynchronousMotor, ComponentType.MotorLoadCircuitBreaker, ComponentType.HVNetworkFeeder, ComponentType.LVNetworkFeeder };
                Assert.All(kinds, kind => Assert.NotEmpty(blocks[kind]));
                Assert.All(kinds.SelectMany(kind => blocks[kind].Select(block => new { kind, block })), c => Assert.True(c.block.Length > 1 && !c.block.Contains("TEXT"), c.kind.ToString()));
            }
        }

        [Fact]
        public void AUpsAndADriveAreDrawnAsTheirSymbols()
        {
            using (var project = new KernelNetworkScope())
            {
                project.AddEveryBlockTheKernelBuilds();

                ILookup<ComponentType, string[]> blocks = ExportBlocks(project);

                // 043's UPS (its 50 x 30 box, below its two inputs) and drive (its 40 x 25 box); 037 drew the drive's
                // symbol under Ups and the UPS's under Ats, a type 089 never sets, so a drive came out as its fallback frame.
                Func<string[], string> drawing = block => string.Join("\n", block);
                Assert.All(blocks[ComponentType.Ups], ups => Assert.Contains("10\n5.0\n20\n-15.0\n10\n55.0\n20\n-15.0\n10\n55.0\n20\n-45.0\n10\n5.0\n20\n-45.0", drawing(ups)));
                Assert.All(blocks[ComponentType.VariableSpeedDrive], drive => Assert.Contains("10\n0.0\n20\n-15.0\n10\n40.0\n20\n-15.0\n10\n40.0\n20\n-40.0\n10\n0.0\n20\n-40.0", drawing(drive)));
                Assert.NotEmpty(blocks[ComponentType.Ups]);
                Assert.NotEmpty(blocks[ComponentType.VariableSpeedDrive]);
            }
        }

        [Fact]
        public void FeedersSocketsGeneratorsCapacitorsLightingBuswaysAndMvDevicesAreDrawnAsTheDiagramDrawsThem()
        {
            using (var project = new KernelNetworkScope())
            {
                project.AddEveryBlockTheKernelBuilds();

                ILookup<ComponentType, string[]> blocks = ExportBlocks(project);

                // A line of each of 043's symbols, (x, y) turned upwards: the feeders' triangle, the socket's side, the
                // generator's lead, the capacitor's plate arm, the lighting's cross, the busway's rail, the MV device's box.
                // 037 held these drawings under another version's names (Delta, Source, DDR, Pecon, MotorPushButton,
                // ImaginaryLink, UpStreamDevice) and drew the feeders as the socket, the others as the fallback frame.
                string triangle = "90\n3\n70\n1\n10\n5.0\n20\n0.0\n10\n35.0\n20\n0.0\n10\n20.0\n20\n-30.0";
                string box = "10\n15.0\n20\n-10.0\n10\n25.0\n20\n-10.0\n10\n25.0\n20\n-20.0\n10\n15.0\n20\n-20.0";
                var symbols = new[]
                {
                    new { kind = ComponentType.HVNetworkFeeder, line = triangle },
                    new { kind = ComponentType.LVNetworkFeeder, line = triangle },
                    new { kind = ComponentType.Socket, line = "10\n0.0\n20\n-20.0\n10\n0.0\n20\n0.0" },
                    new { kind = ComponentType.SynchronousGenerator, line = "10\n20.0\n20\n-30.0\n10\n20.0\n20\n-50.0" },
                    new { kind = ComponentType.Capacitor, line = "10\n20.0\n20\n-10.0\n10\n11.0\n20\n-23.0" },
                    new { kind = ComponentType.Lighting, line = "10\n9.0\n20\n-19.0\n10\n31.0\n20\n-41.0" },
                    new { kind = ComponentType.BtsLink, line = "10\n18.0\n20\n-4.0\n10\n18.0\n20\n-56.0" },
                    new { kind = ComponentType.MVSwitchgear, line = box },
                    new { kind = ComponentType.MVProtection, line = box },
                };
                Assert.All(symbols, symbol => Assert.NotEmpty(blocks[symbol.kind]));
                Assert.All(symbols.SelectMany(symbol => blocks[symbol.kind].Select(block => new { symbol.kind, symbol.line, drawing = string.Join("\n", block) })),
                    c => Assert.True(c.drawing.Contains(c.line) && !c.drawing.Contains("TEXT"), c.kind.ToString()));
            }
        }

        [Fact]
        public void ALightingCircuitsBreakerIsDrawnAsABreaker()
        {
            using (var project = new KernelNetworkScope())
            {
                project.Add(FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType);
                project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);

                ILookup<ComponentType, string[]> blocks = ExportBlocks(project);

                // 089 names a lighting circuit's breaker LightingLoadCircuitBreaker (42), which an added member,
                // AmpereMeterConnection, also took: 037 drew the breaker as that meter's bare frame.
                Func<string[], string[]> drawing = block => block.Where(line => !Guid.TryParse(line, out _)).ToArray();
                Assert.Equal(drawing(blocks[ComponentType.CircuitBreaker].Single()), drawing(blocks[ComponentType.LightingLoadCircuitBreaker].Single()));
            }
        }

        [Fact]
        public void ABreakerOrFuseMadeNoProtectionInTheGridIsDrawnAsAPlainLine()
        {
            using (var project = new KernelNetworkScope())
            {
                project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Func<ComponentType, string> drawing = kind => string.Join("\n", ExportBlocks(project)[kind].Single().Where(line => !Guid.TryParse(line, out _)));
                string breaker = drawing(ComponentType.CircuitBreaker), fuse = drawing(ComponentType.FuseCombinationUnit);

                // The grid's "No protection" is carried as None; 037 drew a plain line only for another version's D.
                foreach (Type device in new[] { typeof(NetCircuitBreaker), typeof(NetFuseCombinationUnit) })
                {
                    project.Network.FunctionalBlocks.Values.SelectMany(b => b.ElectricalComponents.Values).Single(c => c.GetType() == device).ElectricalComponent.ComponentChangeChoice.DisplayedValue = "No protection";
                }

                string plainLine = "LWPOLYLINE\n8\n0\n62\n0\n90\n2\n70\n1\n10\n20.0\n20\n0.0\n10\n20.0\n20\n-60.0";
                Assert.All(new[] { breaker, fuse }, before => Assert.DoesNotContain(plainLine, before));
                Assert.All(new[] { ComponentType.CircuitBreaker, ComponentType.FuseCombinationUnit }, kind => Assert.Contains(plainLine, drawing(kind)));
                Assert.All(new[] { ComponentType.CircuitBreaker, ComponentType.FuseCombinationUnit }, kind => Assert.Single(drawing(kind).Split("LWPOLYLINE").Skip(1)));
            }
        }

        [Fact]
        public void ASwitchboardsAnnotationIsDrawnAtItsMainBusbar()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var netBusbar = (NetBusbar)busbar.ElectricalComponents.Values.Single();
                Assert.Same(netBusbar, ((NetLVSwitchboard)netBusbar.BoxComponent).MainBusbar);
                // The diagram (043) gives the switchboard's annotation under the busbar's block, as it shows it there.
                ExportDxf.AnnotationInfo = (Guid id, ref float x, ref float y, ref float width, ref float height, ref string text) =>
                {
                    if (id == busbar.Id)
                    {
                        text = "Switchboard 1";
                    }
                };
                try
                {
                    // 037 looked for it only among the components that are no busbar.
                    Assert.Contains("Switchboard 1", ExportBlocks(project)[ComponentType.Busbar].Single());
                }
                finally
                {
                    ExportDxf.AnnotationInfo = null;
                }
            }
        }

        [Fact]
        public void AMotorBreakersRcdLinkRisesAsTheDiagramDrawsIt()
        {
            using (var project = new KernelNetworkScope())
            {
                var breaker = (CircuitBreaker)project.Add(FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType).ElectricalComponents.Values.Single(c => c.ElectricalComponent is CircuitBreaker).ElectricalComponent;
                breaker.HasRcd.Value = true;
                // The size 043 gives its symbol.
                var size = new Size(40, 120);
                string[] lines = ExportBlocks(project, size)[ComponentType.MotorLoadCircuitBreaker].Single();
                Func<int, float> at = i => float.Parse(lines[i], System.Globalization.CultureInfo.InvariantCulture);
                // The two-point lines of the symbol that stand upright on the RCD link's axis, 12 right of the middle.
                float axis = size.Width / 2 + 12;
                var rises = Enumerable.Range(0, lines.Length).Where(i => lines[i] == "LWPOLYLINE" && lines[i + 6] == "2")
                    .Where(i => Math.Abs(at(i + 10) - axis) < 0.01 && Math.Abs(at(i + 14) - axis) < 0.01).Select(i => Math.Abs(at(i + 12) - at(i + 16))).ToList();

                // 043 raises a motor breaker's link a twelfth of its height (a quarter of it, over three); 037 halved
                // it for the motor breaker under another version's name, ContactDDR, and drew it twice as high.
                Assert.Equal(size.Heigth / 12, Assert.Single(rises), 3);
            }
        }

        [Fact]
        public void AMotorFusesRcdMarkStandsAboveTheFuseAsTheDiagramDrawsIt()
        {
            using (var project = new KernelNetworkScope())
            {
                ((Switchgear)((MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType)).SwitchgearItem.ElectricalComponent).HasRcd.Value = true;
                string[] lines = ExportBlocks(project, new Size(40, 120))[ComponentType.FuseCombinationUnit].Single();
                // The RCD's ellipse (16 wide: its major half-axis is 8), by the height of its centre.
                var marks = Enumerable.Range(0, lines.Length).Where(i => lines[i] == "ELLIPSE" && lines[i + 12] == "8.0").Select(i => -float.Parse(lines[i + 8], System.Globalization.CultureInfo.InvariantCulture));

                // 043 raises a motor fuse's RCD mark 20 above a breaker's (50), clear of the fuse's body (38 to 54); 037 did so
                // only for another version's ChangeoverD and drew the mark across the fuse.
                Assert.Equal(30f, Assert.Single(marks), 3);
            }
        }

        [Fact]
        public void AStartersSeparateThermalRelayIsDrawnOnItsFuse()
        {
            using (var project = new KernelNetworkScope())
            {
                var fuse = (Switchgear)((MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType)).SwitchgearItem.ElectricalComponent;
                int withRelay = ExportBlocks(project)[ComponentType.FuseCombinationUnit].Single().Length;
                fuse.HasUpstreamProtection.Value = false;

                // The catalogue's direct starter has its thermal relay apart, External as the kernel writes it (066 read
                // Separated, set by none, so the DXF drew no relay).
                Assert.True(withRelay > ExportBlocks(project)[ComponentType.FuseCombinationUnit].Single().Length);
            }
        }

        [Fact]
        public void AStarDeltaMotorsBreakerIsDrawnWithItsStarAndDeltaContactors()
        {
            using (var project = new KernelNetworkScope())
            {
                var motor = (AsynchronousMotor)project.Add(FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType).ElectricalComponents.Values.Single(c => c.ElectricalComponent is AsynchronousMotor).ElectricalComponent;
                int direct = ExportBlocks(project)[ComponentType.MotorLoadCircuitBreaker].Single().Length;

                // The kernel names the star-delta start StarDeltaAuto (037 drew these contactors for a Reversing start, which it never sets).
                motor.StartupTypeOf.Value = MotorBlockStartUpTypeOf.StarDeltaAuto.ToString();
                string[] starDelta = ExportBlocks(project)[ComponentType.MotorLoadCircuitBreaker].Single();

                Assert.Equal(MotorBlockStartUpTypeOf.StarDeltaAuto.ToString(), motor.StartupTypeOf.Value);
                Assert.True(starDelta.Length > direct);
            }
        }
    }
}
