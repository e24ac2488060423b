namespace JaldeMex.Tests.ElectricalEquipment
{
    using System;
    using System.IO;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;
    using Lighting = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Lighting;

    /// <summary>A lighting circuit's current by its polarity, entered as the property grid does, and its entries in a reopened project.</summary>
    [Collection("RegulationArea")]
    public class LightingCurrentTests
    {
        [Fact]
        public void TwentyLuminairesDrawTheirCurrentOnOnePhaseOrSpreadOverThree()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad()[1];
                var block = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType);
                Assert.True(project.Connect(busbar, block));
                var lighting = (Lighting)block.LoadItem.ElectricalComponent;
                lighting.NLights.DisplayedValue = "20";
                lighting.Polarity.DisplayedValue = "1P+N";
                // 20 x (36 W + 3.6 W ballast) = 792 W at cos phi 0.5, on one phase and neutral:
                // 792 / (230.9 x 0.5) = 6.86 A (it gave the three-phase current of 7 luminaires, 2.40 A).
                Assert.Equal(792, lighting.Pr.Value, 6);
                Assert.Equal(792 / (400 / Math.Sqrt(3) * 0.5), lighting.Ir.Value, 6);
                Assert.Equal(792 / 0.5, lighting.Sr.Value, 6);

                // Spread over three phases and neutral, the most loaded phase holds 7 luminaires: 2.40 A
                // (it gave all twenty on one phase, 6.86 A).
                lighting.Polarity.DisplayedValue = "3P+N";
                Assert.Equal(7 * 39.6 / (400 / Math.Sqrt(3) * 0.5), lighting.Ir.Value, 6);
            }
        }

        [Fact]
        public void AReopenedLightingKeepsItsBallastPower()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock load = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType, FunctionalBlockTypeEnumeration.CBBtsLightingLoadBlockType)[2];
                var lighting = (Lighting)((LoadBlock)load).LoadItem.ElectricalComponent;
                lighting.PnBallast.DisplayedValue = "5";
                var stream = new MemoryStream();
                Assert.True(((UseCaseSaveProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
                stream.Position = 0;
                var controller = new KernelController();
                // The test host saves its files as 0.48, so the open runs the lighting's 0.491 step.
                Assert.True(((UseCaseOpenProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));

                var reopened = (Lighting)controller.CurrentProject.CurrentElectricalNetwork.ElectricalComponents[((LoadBlock)load).LoadItem.Id].ElectricalComponent;
                // 5 W typed on the 36 W fluorescent lamp (it reopened with the file's default, 3.6 W).
                Assert.Equal(5, reopened.PnBallast.Value, 9);
                Assert.Equal(10 * (36 + 5), reopened.Pr.Value, 6);
            }
        }
    }
}
