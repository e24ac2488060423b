namespace JaldeMex.Tests.ElectricalEquipment
{
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
    using JaldeMex.Tests.SRPModulesMyEcodial;
    using Xunit;

    /// <summary>The short-circuit names of a protection couple (the curves pane and the report), read from this part's dictionary.</summary>
    [Collection("RegulationArea")]
    public class ProtectionCoupleShortLabelTests
    {
        /// <summary>Each name 039's curves presenter and 091's report ask of a couple is in the dictionary (all read null before).</summary>
        [Fact]
        public void EveryShortCircuitNameTheCurvesAndTheReportAskHasItsText()
        {
            // The couple's curve geometry needs WPF: the couple is made without it, with the resources its constructor sets.
            var couple = (ProtectionCouple)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(ProtectionCouple));
            typeof(ProtectionCouple).GetField("resources", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(couple, ElectricalEquipmentResources.Instance);
            string[] keys = new[] { "039_JaldeMexCustomerSoftwareSRPModul/src/View/SE_WPF_ModuleProtectionCurvePresenter.cs", "091_JaldeMexCustomerSoftwareSRPRepor/src/TranslateTag.Resolvers.cs" }
                .SelectMany(f => Regex.Matches(File.ReadAllText(Path.Combine(ScreenBindingTests.Root(), f)), "ReadLocalizedShortLabel\\(\"([^\"]+)\"\\)").Select(m => m.Groups[1].Value))
                .Distinct().ToArray();

            Assert.Equal(8, keys.Length);
            Assert.Equal("Ik3max", couple.ReadLocalizedShortLabel("ProtectionIkMaxName.Ik3Max"));
            Assert.Equal("Ik1LVmin", couple.ReadLocalizedShortLabel("ProtectionIkminName.Ik1LVMin"));
            Assert.All(keys, key => Assert.False(string.IsNullOrEmpty(couple.ReadLocalizedShortLabel(key)), key));
        }
    }
}
