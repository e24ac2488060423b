namespace JaldeMex.Tests.ElectricalEquipment
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>A value typed into a load's property grid that is no number, on a load block the
    /// kernel's palette adds: the property keeps its value and the user gets the dictionary's message.</summary>
    [Collection("RegulationArea")]
    public class WrongInputMessageTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void TextTypedAsALoadsPowerKeepsThePowerAndShowsTheWrongInputMessage()
        {
            var controller = new KernelController();
            Assert.True(((UseCaseNewProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject)).LaunchUseCase());
            var add = (UseCaseElectricalNetworkAddFunctionalBlock)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType));
            var load = (AbstractLoad)controller.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.Values.OfType<LoadBlock>().Single().LoadItem.ElectricalComponent;
            double power = load.Pr.Value;
            MessagesNotifier.Instance.ClearAll();

            load.Pr.DisplayedValue = "abc";

            Assert.Equal(power, load.Pr.Value);
            LocalizedMessage message = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "Message.WrongInput.FormatException");
            Assert.Equal(MessageCriticity.Error, message.Criticity);
            Assert.False(string.IsNullOrEmpty(message.Text));
        }
    }
}
