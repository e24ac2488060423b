namespace JaldeMex.Tests.ElectricalEquipment
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
    using Xunit;

    /// <summary>An MV relay's settings read back by the kernel's own binary copy (project open, copy and paste).</summary>
    [Collection("RegulationArea")]
    public class MVRelaySettingDeserializationTests
    {
        [Fact]
        public void ARelayReadBackNamesItsRatingAsBefore()
        {
            var setting = new MVRelayProtectionFunctionSetting(null, null, null, null, null);

            var copy = CustomerSoftware.Kernel.Controller.KernelFunctionalBlockStorage.Clone(setting);

            // 039's curve settings show the rating under its label (it threw NullReferenceException).
            Assert.Equal(setting.RatingCurrentValue.ShortLabel, copy.RatingCurrentValue.ShortLabel);
        }
    }
}
