namespace JaldeMex.Tests.Diagram
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.SRP.Diagram;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Layout;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>
    /// The diagram model, on its own (a block with no network behind it) and registered on a kernel
    /// network.
    /// </summary>
    [Collection("RegulationArea")]
    public class Diagram089Tests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void AnAddedBlockIsAnnouncedAndMovesWithItsPartsAndEvents()
        {
            SingleLineDiagramData diagram = new SingleLineDiagramData();
            List<BusinessComponent> added = new List<BusinessComponent>();
            List<SingleLineDiagramDataComponentMovedEventArg> moved = new List<SingleLineDiagramDataComponentMovedEventArg>();
            diagram.SingleLineDiagramDataComponentAdded += (s, e) => added.Add(e.BusinessComponent);
            diagram.SingleLineDiagramDataComponentMoved += (s, e) => moved.Add(e);
            Guid block = Guid.NewGuid();

            diagram.AddComponentFromKernelGuid(block, ComplexeComponentType.UnknownBlockType, null);

            Assert.Equal(ComponentType.ComplexeComponent, Assert.Single(added).ComponentType);
            Assert.Equal(new[] { ComponentType.PowerTransformer, ComponentType.Cable, ComponentType.PassiveLoad }.OrderBy(t => t),
                diagram.ClonedBusinessComponents.Values.Select(c => c.ComponentType).OrderBy(t => t));
            BusinessComponent cable = diagram.ClonedBusinessComponents.Values.Single(c => c.ComponentType == ComponentType.Cable);

            diagram.TranslateComponentTo(block, new Size(10.6f, -20f));

            // The translation is rounded and carried to the block's parts.
            SingleLineDiagramDataComponentMovedEventArg move = Assert.Single(moved);
            Assert.Equal(new Point(11, -20), move.NewPosition);
            Assert.Equal(Point.Empty, move.OldPosition);
            Assert.Equal(new Point(11, -20), cable.TopLeft);
            diagram.TranslateComponentTo(block, new Size());
            Assert.Single(moved);
        }

        [Fact]
        public void TheDiagramFollowsBlocksAddedToAndRemovedFromTheKernelNetworkAndLaysThemOut()
        {
            ElectricalNetwork network = ElectricalNetwork.CreateElectricalNetwork();
            SingleLineDiagramData diagram = new SingleLineDiagramData();
            List<Guid> added = new List<Guid>();
            List<Guid> removed = new List<Guid>();
            diagram.SingleLineDiagramDataComponentAdded += (s, e) => added.Add(e.BusinessComponent.BusinessIdentifier);
            diagram.SingleLineDiagramDataComponentRemoved += (s, e) => removed.Add(e.BusinessComponent.BusinessIdentifier);
            diagram.RegisterElectricalNetwork(network, true);
            diagram.CurrentExploitationMode = network.ExploitationModeDictionary.MainExploitationMode.Id;
            FunctionalBlock first = DistributionBlock.CreateDistributionBlock(DistributionChoice.Busbar, FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock second = DistributionBlock.CreateDistributionBlock(DistributionChoice.Busbar, FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);

            network.Add(first);
            network.Add(second);

            Assert.Equal(new[] { first.Id, second.Id }, added);
            BusinessComponent firstBusbar = ((BusinessComplexeComponent)diagram.ClonedBusinessComplexeComponents[first.Id]).ClonedBusinessComponents.Values.Single();
            BusinessComponent secondBusbar = ((BusinessComplexeComponent)diagram.ClonedBusinessComplexeComponents[second.Id]).ClonedBusinessComponents.Values.Single();
            Assert.Equal(ComponentType.Busbar, firstBusbar.ComponentType);

            new DiagramLayout(diagram).LayoutDiagramRoot();

            // Two networks that are not connected are laid side by side, apart, on one line.
            Assert.True(Math.Abs(secondBusbar.TopLeft.X - firstBusbar.TopLeft.X) > firstBusbar.Bounding.Width);
            Assert.Equal(firstBusbar.TopLeft.Y, secondBusbar.TopLeft.Y);

            network.Remove(first);

            Assert.Equal(new[] { first.Id }, removed);
            Assert.Equal(new[] { second.Id }, diagram.ClonedBusinessComplexeComponents.Keys);
            Assert.Equal(new[] { secondBusbar.BusinessIdentifier }, diagram.ClonedBusinessComponents.Keys);
        }

        [Fact]
        public void ACableMadeADirectLinkInTheGridIsDrawnAsADirectLink()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                NetCable cable = project.Network.FunctionalBlocks.Values.Single().ElectricalComponents.Values.OfType<NetCable>().Single();
                var visuals = new List<VisualDirectLink>();
                diagram.SingleLineDiagramDataComponentVisualChanged += (s, e) =>
                {
                    if (e.VisualChangedType == VisualChangedType.DirectLink && e.BusinessComponent.BusinessIdentifier == cable.ElectricalComponent.Id)
                    {
                        visuals.Add(e.VisualDirectLink);
                    }
                };

                // The grid's "Direct link" is carried as None, which the diagram's map did not hold: the change drew nothing, the redraw threw.
                cable.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Direct link";
                Assert.Equal(VisualDirectLink.DirectLink, Assert.Single(visuals.Distinct()));
                visuals.Clear();
                diagram.UpdateDynamicVisualStyle();
                Assert.Equal(new[] { VisualDirectLink.DirectLink }, visuals);
            }
        }

        [Fact]
        public void ADeviceWithNoProtectionIsDrawnUnprotected()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                var feeder = (InterconnectionBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCBInterconnexionBlockType);
                var visuals = new List<VisualNoProtection>();
                diagram.SingleLineDiagramDataComponentVisualChanged += (s, e) =>
                {
                    if (e.VisualChangedType == VisualChangedType.NoProtection && e.BusinessComponent.BusinessIdentifier == feeder.SecondSwitchgearItem.ElectricalComponent.Id)
                    {
                        visuals.Add(e.VisualNoProtection);
                    }
                };

                // The grid's choice is None, which the diagram's map did not hold: the change drew nothing, the redraw threw.
                feeder.SecondSwitchgearItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "No protection";
                Assert.Equal(VisualNoProtection.NoProtection, Assert.Single(visuals.Distinct()));
                visuals.Clear();
                diagram.UpdateDynamicVisualStyle();
                Assert.Equal(new[] { VisualNoProtection.NoProtection }, visuals);
            }
        }

        [Fact]
        public void AStarDeltaStartChosenInTheStarterWizardIsDrawnOnTheMotorAndItsFuse()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var motor = (MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));
                Guid fuse = motor.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().ElectricalComponent.Id;
                var starters = new List<string>();
                diagram.SingleLineDiagramDataComponentVisualChanged += (s, e) =>
                {
                    if (e.VisualChangedType == VisualChangedType.MotorStarter)
                    {
                        starters.Add((e.BusinessComponent.BusinessIdentifier == fuse ? "fuse " : "motor ") + e.VisualMotorStarterChangedType);
                    }
                };

                // The wizard's star-delta start reached the motor, but the diagram kept drawing the direct start until it was built again.
                var create = (UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                Assert.True(create.LaunchUseCase(motor));
                create.CreatedManualChoiceController.StartUpTypeOf.Value = MotorBlockStartUpTypeOf.StarDeltaAuto.ToString();
                Assert.True(((UseCaseSetMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController)).LaunchUseCase(motor, create.CreatedManualChoiceController));
                Assert.Equal(new[] { "motor StarDelta", "fuse StarDelta" }, starters.Distinct());
            }
        }

        [Fact]
        public void AStartersSeparateThermalRelayAndContactorAreDrawnOnItsFuseAndGoWithASoftStartersIntegratedProtection()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                var visuals = new List<string>();
                diagram.SingleLineDiagramDataComponentVisualChanged += (s, e) =>
                {
                    if (e.BusinessComponent.ComponentType == ComponentType.FuseCombinationUnit && e.VisualChangedType == VisualChangedType.UpstreamProtection)
                        visuals.Add("relay " + e.VisualUpstreamProtectionChangedType);
                    if (e.BusinessComponent.ComponentType == ComponentType.FuseCombinationUnit && e.VisualChangedType == VisualChangedType.Contactor)
                        visuals.Add("contactor " + e.VisualContactorChangedType);
                };

                // The catalogue's direct start has its thermal relay (External) and contactor (Separated) apart; the diagram read other names and drew neither.
                var motor = (MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                Assert.Equal(new[] { "relay ThermalRelay", "contactor Contactor" }, visuals.Distinct());
                visuals.Clear();
                var create = (UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                Assert.True(create.LaunchUseCase(motor));
                create.CreatedManualChoiceController.StartUpTypeOf.Value = MotorBlockStartUpTypeOf.SoftStarter.ToString();
                Assert.True(((UseCaseSetMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController)).LaunchUseCase(motor, create.CreatedManualChoiceController));
                Assert.Equal(new[] { "relay None", "contactor Contactor" }, visuals.Distinct());
            }
        }

        [Fact]
        public void AnRcdTickedInTheGridAndAUpsTransformerAreDrawnAtOnce()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                var load = (LoadBlock)project.SourceBusbarAndLoad()[2];
                var ups = (Ups)project.Add(FunctionalBlockTypeEnumeration.UpsBlockType).ElectricalComponents.Values.OfType<NetUps>().Single().ElectricalComponent;
                var breaker = (Switchgear)load.SwitchgearItem.ElectricalComponent;
                var visuals = new List<string>();
                diagram.SingleLineDiagramDataComponentVisualChanged += (s, e) =>
                {
                    if (e.BusinessComponent.BusinessIdentifier == breaker.Id && e.VisualChangedType == VisualChangedType.DDR)
                        visuals.Add("breaker " + e.VisualDDRChangedType);
                    if (e.BusinessComponent.BusinessIdentifier == ups.Id && e.VisualChangedType == VisualChangedType.UpsTransfo)
                        visuals.Add("ups " + e.VisualTransfoUpsChangedTypes);
                };

                // The diagram watched both, but drew the change only when it was built again.
                var change = (UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyCircuitBreaker);
                Assert.True(change.LaunchUseCase(breaker, breaker.HasRcd, true, breaker.HasRcd.LocalizeValue(true)));
                ups.IsTransformerRequested.DisplayedValue = ups.IsTransformerRequested.LocalizeValue(true);
                Assert.Equal(new[] { "breaker DDR", "ups WithTransformer" }, visuals.Distinct());
            }
        }

        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.CBCouplerBlockType)]
        public void ASingleDeviceCouplersSecondPointIsTheRightHandPointOfItsEndingAndComesBackLinked(FunctionalBlockTypeEnumeration type)
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                var coupler = (CouplerBlock)CoupledBusbars(project, diagram, type)[1];
                BusinessComponent device = diagram.ClonedBusinessComponents[coupler.FirstCouplerTerminal.OwnerComponent.ElectricalComponent.Id];

                // 043 draws the device's first point on its left, the second on its ending's right-hand port.
                BusinessComponent ending = EndingJoinedAcrossAReopening(project, diagram, device);
                Assert.True(ending.ClonedConnectionPoints[coupler.SecondCouplerTerminal.Id].IsRightCoupler);
                Assert.False(device.ClonedConnectionPoints[coupler.FirstCouplerTerminal.Id].IsRightCoupler);
            }
        }

        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.CBCouplerBlockType)]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType)]
        public void RearrangedTwoBusbarsJoinedByACouplerStandSideBySideItsSecondSideOnTheRight(FunctionalBlockTypeEnumeration type)
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                FunctionalBlock[] coupled = CoupledBusbars(project, diagram, type);

                new DiagramLayout(diagram).LayoutDiagramRoot();

                BusinessResizeableComponent left = Bar(diagram, coupled[0]), right = Bar(diagram, coupled[2]);
                Assert.True(right.TopLeft.X >= left.TopLeft.X + left.Bounding.Width, left.TopLeft.X + " " + right.TopLeft.X);
            }
        }

        [Fact]
        public void AnInterconnectionsOutputIsThePointOfItsEndingAndComesBackLinked()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), downstream = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var feeder = (InterconnectionBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType);
                Assert.True(project.Connect(busbar, feeder) && project.Connect(feeder, downstream));
                BusinessComponent cable = diagram.ClonedBusinessComponents[feeder.SecondTerminal.OwnerComponent.ElectricalComponent.Id];

                // 043 draws the feeder's link from the ending below its cable.
                Assert.Equal(feeder.SecondTerminal.Id, EndingJoinedAcrossAReopening(project, diagram, cable).FirstOutput.BusinessIdentifier);
            }
        }

        [Fact]
        public void ALoadsAnnotationShowsTheQuantityItsCoherenceModeTakesAsEntry()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                var load = (AbstractLoad)((LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType)).LoadItem.ElectricalComponent;
                Func<Annotation> power = () => diagram.ClonedBusinessComponents[load.Id].ComponentAnnotation.Annotation(BusinessAnnotationTypes.DesignSr);

                // A new load takes its current (Mode01); a typed power makes the power its entry (Mode02).
                Assert.Same(load.Ir, Assert.Single(power().ElectricalProperties));
                load.Pr.DisplayedValue = "20000";

                Assert.Same(load.Pr, Assert.Single(power().ElectricalProperties));
                Assert.Equal(load.Pr.DisplayedValue + " " + load.Pr.UnitLabel, power().Value.Trim());
            }
        }

        [Fact]
        public void AnAnnotationOfAValueThatDoesNotApplyIsHiddenFromTheStart()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                var block = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                ComponentAnnotations breaker = diagram.ClonedBusinessComponents[block.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().ElectricalComponent.Id].ComponentAnnotation;

                // A plain breaker has no thermal relay: its trip class line is not shown (a reopened project showed it, "Trip class : 0").
                Assert.False(breaker.Annotation(BusinessAnnotationTypes.ThermalRelayTripClass).ElectricalProperties.Single().IsApplicable);
                Assert.False(breaker.Annotation(BusinessAnnotationTypes.ThermalRelayTripClass).Visibility);
                Assert.True(breaker.Annotation(BusinessAnnotationTypes.CircuitBreakerSolutionDesignation).Visibility);
            }
        }

        [Fact]
        public void ACapacitorBanksAnnotationShowsItsChosenBank()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "200000";
                var bank = (CapacitorBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType);
                Assert.True(project.Connect(blocks[1], bank));

                // The bank chosen for the busbar's 71 kvar (200 kW at cos phi 0.8 to 0.93) is the catalogue's 100 kvar automatic one,
                // shown under the capacitor's annotation types that 043 draws (089 gave a capacitor its name only).
                ComponentAnnotations annotations = diagram.ClonedBusinessComponents[bank.CapacitorItem.ElectricalComponent.Id].ComponentAnnotation;
                var result = (CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.CapacitorDisplayResult)bank.CapacitorItem.DisplayedResult;
                Assert.Same(result.ReactivePowerInstalled, annotations.Annotation(BusinessAnnotationTypes.CapacitorReactivePowerInstalled).ElectricalProperties.Single());
                Assert.Equal(result.ReactivePowerInstalled.DisplayedValue + " " + result.ReactivePowerInstalled.UnitLabel, annotations.Annotation(BusinessAnnotationTypes.CapacitorReactivePowerInstalled).Value.Trim());
                Assert.Equal(100000, result.ReactivePowerInstalled.Value);
                Assert.Same(result.Nature, annotations.Annotation(BusinessAnnotationTypes.CapacitorNatureType).ElectricalProperties.Single());
            }
        }

        [Fact]
        public void AnLvLvTransformersPowerIsAnnotatedUnderTheTypeItsSymbolShows()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData { CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id };
                diagram.RegisterElectricalNetwork(project.Network, true);
                FunctionalBlock block = project.Add(FunctionalBlockTypeEnumeration.CBCableLvlvTransformerCBInterconnexionBlockType);
                var transformer = (LVLVPowerTransformer)block.ElectricalComponents.Values.Single(c => c.ElectricalComponent is LVLVPowerTransformer).ElectricalComponent;

                // 043's LV/LV transformer symbol shows its power as DesignLVLVTransformerSr; 089 gave it the MV/LV
                // transformer's DesignSr, which that symbol does not list, so no LV/LV transformer showed its power.
                ComponentAnnotations annotations = diagram.ClonedBusinessComponents[transformer.Id].ComponentAnnotation;
                Assert.Same(transformer.Sr, Assert.Single(annotations.Annotation(BusinessAnnotationTypes.DesignLVLVTransformerSr).ElectricalProperties));
                Assert.Null(annotations.Annotation(BusinessAnnotationTypes.DesignSr));
            }
        }

        [Fact]
        public void EachValueAnnotatedOnABlockTheKernelBuildsIsHeadedByItsLabel()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                var added = new List<BusinessComponent>();
                diagram.SingleLineDiagramDataComponentAdded += (s, e) => added.Add(e.BusinessComponent);
                project.AddEveryBlockTheKernelBuilds();

                // An annotation given no label takes its property's short label (a name is drawn without one).
                var annotations = added.Concat(added.OfType<BusinessComplexeComponent>().SelectMany(block => block.ClonedBusinessComponents.Values)).Where(c => c.ComponentAnnotation != null).SelectMany(c => Enum.GetValues(typeof(BusinessAnnotationTypes)).Cast<BusinessAnnotationTypes>()
                    .Where(type => type != BusinessAnnotationTypes.Name).Select(type => c.ComponentAnnotation.Annotation(type))).Where(a => a != null).ToList();
                Assert.Contains(annotations, a => a.ComponentAnnotationType == BusinessAnnotationTypes.MotorPower);
                Assert.All(annotations, a => Assert.True(a.Label.Trim() != ":", a.ComponentAnnotationType + " " + a.ElectricalProperties[0].OwnerObject.GetType().Name));
            }
        }

        /// <summary>
        /// An MV source feeding a busbar that the coupler joins to a second one, on a registered diagram; a link drawn to a
        /// busbar ends on a free point of it, which its new terminal takes (GUIController's waiting ports). Returns the
        /// busbars and the coupler, left to right.
        /// </summary>
        /// <summary>
        /// A network whose load circuit comes before its busbar and source in the network's blocks, as 031's import
        /// creates them from an older version's file, is laid out from its source when the diagram is generated for it
        /// (the load was taken for a root, and the layout threw on reaching it again from the busbar).
        /// </summary>
        [Fact]
        public void ALoadListedBeforeItsSourceIsLaidOutBelowItsBusbar()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                FunctionalBlock load = project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, load));
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);

                new DiagramLayout(diagram).LayoutDiagramRoot();

                BusinessComponent breaker = diagram.ClonedBusinessComponents[load.SortedElectricalComponents()[0].ElectricalComponent.Id];
                Assert.True(breaker.TopLeft.Y > Bar(diagram, busbar).TopLeft.Y, breaker.TopLeft.Y + " " + Bar(diagram, busbar).TopLeft.Y);
            }
        }

        /// <summary>
        /// Two installations in one project: a second MV source dropped and not yet connected is laid out as its own
        /// root, right of the first installation (it took the first source's busbar as its own and was drawn over that source).
        /// </summary>
        [Fact]
        public void ASecondSourceNotYetConnectedIsLaidOutApartFromTheFirstInstallation()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                FunctionalBlock[] first = project.SourceBusbarAndLoad();
                FunctionalBlock second = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType);
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);

                new DiagramLayout(diagram).LayoutDiagramRoot();

                Func<FunctionalBlock, BusinessComponent> mvNetwork = block => diagram.ClonedBusinessComponents[block.SortedElectricalComponents()[0].ElectricalComponent.Id];
                Assert.True(mvNetwork(second).TopLeft.X > mvNetwork(first[0]).TopLeft.X, mvNetwork(second).TopLeft.X + " " + mvNetwork(first[0]).TopLeft.X);
            }
        }

        /// <summary>
        /// In an opened project a breaker's RCD chosen by hand shows on its RCD mark, as in a new one (the set-up
        /// watched the modular contactor's manual choice under the RCD's key, so the RCD's went unheard and the
        /// contactor's showed on the breaker's own mark).
        /// </summary>
        [Fact]
        public void AnOpenedProjectsBreakerShowsItsRcdChosenByHandOnItsRcdMark()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                FunctionalBlock load = project.SourceBusbarAndLoad()[2];
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                diagram.RegisterElectricalNetwork(project.Network, false);
                var marks = new List<string>();
                diagram.SingleLineDiagramDataComponentManualChoiceStateChanged += (s, e) => marks.Add(e.NotificationManualChoiceStateType + (e.IsDDR ? " RCD" : string.Empty));
                NetCircuitBreaker breaker = load.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();

                breaker.RcdDisplayedResult.IsManualChoice = true;
                breaker.ModularContactorDisplayedResult.IsManualChoice = true;

                Assert.Equal(new[] { "Manual RCD" }, marks);
            }
        }

        /// <summary>
        /// A diagram set up again for its network, as an opened project is, shows a switchboard's annotation once when a
        /// block is taken out (each set-up added one more listener to the network's annotation change).
        /// </summary>
        [Fact]
        public void ASwitchboardsAnnotationIsShownOnceOnADiagramSetUpAgain()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                var diagram = new SingleLineDiagramData();
                diagram.RegisterElectricalNetwork(project.Network, true);
                diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock load = project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                diagram.RegisterElectricalNetwork(project.Network, false);
                var shown = new List<Guid>();
                diagram.SingleLineDiagramDataComponentVisualChanged += (s, e) =>
                {
                    if (e.VisualChangedType == VisualChangedType.AnnotationVisibleType)
                        shown.Add(e.BusinessComponent.BusinessIdentifier);
                };

                project.Network.Remove(load);

                Assert.Equal(new[] { busbar.Id }, shown);
            }
        }

        /// <summary>
        /// An LV/LV transformer locked by a typed Ukr (063 sets its alternate result) shows its lock mark at once,
        /// as an MV/LV one does and as it does in an opened project (its part heard no lock).
        /// </summary>
        [Fact]
        public void AnLvLvTransformerLockedByATypedValueShowsItsLockMarkAtOnce()
        {
            using (var project = new KernelController063.KernelNetworkScope())
            {
                // Dropped from the palette on a diagram that shows the network.
                var diagram = new SingleLineDiagramData { CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id };
                diagram.RegisterElectricalNetwork(project.Network, true);
                FunctionalBlock block = project.Add(FunctionalBlockTypeEnumeration.CBCableLvlvTransformerSwitchInterconnexionBlockType);
                var transformer = (LVLVPowerTransformer)block.ElectricalComponents.Values.Single(c => c.ElectricalComponent is LVLVPowerTransformer).ElectricalComponent;
                var marks = new List<string>();
                diagram.SingleLineDiagramDataComponentManualChoiceStateChanged += (s, e) => marks.Add(e.BusinessComponent.ComponentType + " " + e.NotificationManualChoiceStateType);

                transformer.Ukr.DisplayedValue = "5";

                Assert.True(transformer.IsTransformerLocked.Value);
                Assert.Equal(new[] { "LVLVPowerTransformer Manual" }, marks);
            }
        }

        private static FunctionalBlock[] CoupledBusbars(KernelController063.KernelNetworkScope project, SingleLineDiagramData diagram, FunctionalBlockTypeEnumeration type)
        {
            diagram.RegisterElectricalNetwork(project.Network, true);
            diagram.CurrentExploitationMode = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
            var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
            FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType), left = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock coupler = project.Add(type), right = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            Action<FunctionalBlock, ConnectionPointType> dropOn = (busbar, side) =>
            {
                Bar(diagram, busbar).UpdateDynamicConnectionPoint();
                Guid free = Bar(diagram, busbar).ClonedConnectionPoints.Values.First(p => p.PointType == side && !busbar.AllTerminals.ContainsKey(p.BusinessIdentifier)).BusinessIdentifier;
                diagram.SetWaitingPorts(free, free);
            };
            dropOn(left, ConnectionPointType.Input);
            Assert.True(project.Connect(source, left));
            dropOn(left, ConnectionPointType.Output);
            Assert.True(connect.LaunchUseCase(left, TerminalType.Output, coupler, TerminalType.Coupler));
            dropOn(right, ConnectionPointType.Output);
            Assert.True(connect.LaunchUseCase(coupler, TerminalType.Coupler, right, TerminalType.Output));
            diagram.ResetWaitingPorts();
            return new[] { left, coupler, right };
        }

        /// <summary>
        /// The part's ending, which the part's output feeds by the ending's input; set up again as an opened project is,
        /// the diagram joins them (the ending had no input for it: the set-up threw).
        /// </summary>
        private static BusinessComponent EndingJoinedAcrossAReopening(KernelController063.KernelNetworkScope project, SingleLineDiagramData diagram, BusinessComponent part)
        {
            BusinessComponent ending = diagram.ClonedBusinessComponents[part.LinkedBusinessComponentIdentifier];
            Assert.Equal(ComponentType.FakeEnding, ending.ComponentType);
            Assert.Equal(ConnectionPointType.Output, part.FirstOutput.PointType);
            Assert.Equal(ConnectionPointType.Input, ending.FirstInput.PointType);
            diagram.RegisterElectricalNetwork(project.Network, false);
            BusinessConnection link = diagram.GetBusinessConnectionFromPoint(ending.FirstInput.BusinessIdentifier);
            Assert.Equal(new[] { part.FirstOutput, ending.FirstInput }.Select(p => p.BusinessIdentifier).OrderBy(p => p), new[] { link.FirstPoint, link.SecondPoint }.Select(p => p.BusinessIdentifier).OrderBy(p => p));
            return ending;
        }

        private static BusinessResizeableComponent Bar(SingleLineDiagramData diagram, FunctionalBlock busbar)
        {
            return (BusinessResizeableComponent)diagram.ClonedBusinessComponents[busbar.ElectricalComponents.Values.Single().ElectricalComponent.Id];
        }
    }
}
