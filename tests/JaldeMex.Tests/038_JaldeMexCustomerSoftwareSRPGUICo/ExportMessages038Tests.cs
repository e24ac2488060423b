namespace JaldeMex.Tests.GuiController038
{
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources;
    using Xunit;

    /// <summary>
    /// The end message of the DXF export is also the one the neutral-file export (038) and the grid's
    /// Excel export (039) show when they end; the message dialogs themselves are WPF.
    /// </summary>
    public class ExportMessages038Tests
    {
        [Fact]
        public void TheSharedEndMessages_NameNoOneExportsFormat()
        {
            Assert.DoesNotContain("DXF", GuiControllerResource.ExportToDxfSucceed);
            Assert.DoesNotContain("DXF", GuiControllerResource.ExportToDxfNotSucceed);
        }
    }
}
