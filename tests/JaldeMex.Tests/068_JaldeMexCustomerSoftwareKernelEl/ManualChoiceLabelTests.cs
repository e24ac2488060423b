namespace JaldeMex.Tests.ElectricalManualChoiceController
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>
    /// The manual choice of each device of the blocks the kernel builds, made through 063's use case as 039's wizard makes it:
    /// each row of its lists is headed by its property's short label (068's dictionary), which the missing-data alert names too.
    /// </summary>
    [Collection("RegulationArea")]
    public class ManualChoiceLabelTests
    {
        [Fact]
        public void EachRowOfADevicesManualChoiceHasItsLabel()
        {
            using (var project = new KernelNetworkScope())
            {
                project.AddEveryBlockTheKernelBuilds();

                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                var controllers = new List<ManualChoiceController>();
                foreach (ElectricalNetworkComponent component in project.Network.ElectricalComponents.Values.ToList())
                {
                    try
                    {
                        create.LaunchUseCase(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase);
                    }
                    catch (Exception)
                    {
                        // A component with no manual choice (a load, a busbar, a source).
                        continue;
                    }

                    if (create.CreatedManualChoiceController != null)
                    {
                        controllers.Add(create.CreatedManualChoiceController);
                    }
                }

                Assert.Contains(controllers, c => c is FuseManualChoiceController);
                Assert.Contains(controllers, c => c is UpsManualChoiceController);
                Assert.All(controllers, controller => Assert.All(controller.ChooseOrderList.Concat(controller.ResultOrderList).Concat(controller.SecondResultOrderList ?? Enumerable.Empty<ElectricalProperty>()),
                    row => Assert.False(string.IsNullOrEmpty(row.ShortLabel), controller.GetType().Name + " " + row.Key)));
            }
        }

        /// <summary>
        /// The motor starter's window, opened through 063's use case as the grid's starter cell opens it, heads each of its choices
        /// and its start-up's starting current ratio with a label (068's dictionary held none for its controller: every row was blank).
        /// </summary>
        [Fact]
        public void EachRowOfTheMotorStartersWindowHasItsLabel()
        {
            using (var project = new KernelNetworkScope())
            {
                var motor = (MotorLoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType)[2];
                var create = (CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                Assert.True(create.LaunchUseCase(motor));
                MotorStarterChoiceController wizard = create.CreatedManualChoiceController;

                Assert.All(wizard.ChooseOrderList.Concat(new ElectricalProperty[] { wizard.ILRDividedByIr }), row => Assert.False(string.IsNullOrEmpty(row.ShortLabel), row.Key));
                Assert.Equal("Starting current ILR/Ir", wizard.ILRDividedByIr.ShortLabel);
            }
        }

        /// <summary>
        /// The starter window's choices (start-ups, overload protection, contactor, coordination, trip class, the drive's entries)
        /// are shown by their label from 068's dictionary, and a label chosen in its list sets the catalogue's name (they showed
        /// the raw names, "DirectOnLine").
        /// </summary>
        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType, "Yes", "Star-delta", "StarDeltaAuto")]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableVSDMotorLoadBlockType, "No", "Variable speed drive", "VariableSpeedDrive")]
        public void TheMotorStartersWindowShowsItsChoicesByTheirLabels(FunctionalBlockTypeEnumeration motorType, string overloadProtection, string label, string startUp)
        {
            using (var project = new KernelNetworkScope())
            {
                var motor = (MotorLoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, motorType)[2];
                var create = (CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases.UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                Assert.True(create.LaunchUseCase(motor));
                MotorStarterChoiceController wizard = create.CreatedManualChoiceController;

                // Chosen in each row's list, as the window's combo box offers them.
                Assert.Contains(overloadProtection, wizard.HasUpstreamProtectionBooleanProperty.AllowedDisplayedValues);
                wizard.HasUpstreamProtectionBooleanProperty.DisplayedValue = overloadProtection;
                Assert.Contains(label, wizard.StartUpTypeOf.AllowedDisplayedValues);
                wizard.StartUpTypeOf.DisplayedValue = label;
                Assert.Equal(startUp, wizard.StartUpTypeOf.Value);
                foreach (var row in wizard.ChooseOrderList.OfType<ManualChoiceStringCollectionElectricalProperty>().Where(row => row.IsApplicable))
                {
                    foreach (string value in row.GetValueList().Keys)
                    {
                        Assert.True(string.IsNullOrEmpty(value) || row.AssemblyResources.Dictionary.GetString(row.Key + "." + nameof(MotorStarterChoiceController) + "." + value) == (string)row.GetValueList()[value], row.Key + " " + value);
                    }
                }
            }
        }

        [Fact]
        public void ASwitchsManualChoiceFromTheCatalogueBuildsTheSwitchItsRowsName()
        {
            using (var project = new KernelNetworkScope())
            {
                NetSwitch component = project.Add(FunctionalBlockTypeEnumeration.CBCableSwitchInterconnexionBlockType).ElectricalComponents.Values.OfType<NetSwitch>().Single();
                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);

                // The catalogue's rating is a whole number of amperes, as 068 reads it (it threw InvalidCastException).
                Assert.True(create.LaunchUseCase(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
                var controller = (SwitchManualChoiceController)create.CreatedManualChoiceController;
                var solution = (SwitchSolution)controller.BuildSelectedSolution();
                Assert.Equal(controller.Designation.Value, solution.Designation);
                Assert.Equal(double.Parse(controller.Rating.Value, System.Globalization.CultureInfo.CurrentCulture), solution.Rating);
            }
        }
    }
}
