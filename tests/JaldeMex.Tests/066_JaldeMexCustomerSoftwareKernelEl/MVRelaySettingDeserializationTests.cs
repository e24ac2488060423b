namespace JaldeMex.Tests.ElectricalEquipment
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
    using Xunit;

    /// <summary>An MV relay's settings read back by the kernel's own binary copy (project open, copy and paste).</summary>
    [Collection("RegulationArea")]
    public class MVRelaySettingDeserializationTests
    {
        [Fact]
        public void ARelayReadBackNamesItsRatingAndFragmentSettingsAsBefore()
        {
            var fragment = new MVRelayGenericCurveFragmentSettings(null);
            var setting = new MVRelayProtectionFunctionSetting(null, fragment, null, null, null);

            var copy = CustomerSoftware.Kernel.Controller.KernelFunctionalBlockStorage.Clone(setting);

            // 039's curve settings show the rating and each fragment's threshold and delay under their labels
            // (each threw NullReferenceException).
            Assert.Equal(setting.RatingCurrentValue.ShortLabel, copy.RatingCurrentValue.ShortLabel);
            var copiedFragment = (MVRelayCurveFragmentSettings)copy.FirstFragmentSettings;
            Assert.Equal(fragment.ILongThreshold.ShortLabel, copiedFragment.ILongThreshold.ShortLabel);
            Assert.Equal(fragment.TLongDelay.ShortLabel, copiedFragment.TLongDelay.ShortLabel);
        }
    }
}
