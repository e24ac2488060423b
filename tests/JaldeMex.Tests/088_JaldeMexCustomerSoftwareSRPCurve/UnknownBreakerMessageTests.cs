namespace JaldeMex.Tests.CurveAccessor
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.SRP.CurveAccessor;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>The curve browser asked for a breaker the catalogue does not hold: the manual choice
    /// under it tells the user through the manual-choice dictionary.</summary>
    [Collection("RegulationArea")]
    public class UnknownBreakerMessageTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope catalogue = ElectricalDataApiCatalogueScope.Shipped("InternationalIec");
        private readonly CurveManager manager = new CurveManager();

        public void Dispose()
        {
            this.manager.CloseSession();
            this.catalogue.Dispose();
        }

        [Fact]
        public void AnUnknownBreakerGivesTheDataErrorMessage()
        {
            this.manager.OpenSession("FR");
            MessagesNotifier.Instance.ClearAll();

            this.manager.GetSwitchgearSolution(UsageTypes.Industrial, "CaseB", "CaseB999", 999, PoleTypes.Poles_3P3d, "E999", 999);

            LocalizedMessage message = MessagesNotifier.Instance.Messages.First(m => m.Identifier == "ManualChoiceController.Error.DataErrorException");
            Assert.Equal(MessageCriticity.Error, message.Criticity);
            Assert.StartsWith("The catalogue data are wrong: ", message.Text);
        }
    }
}
