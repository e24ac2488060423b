namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>
    /// The curves pane (039's protection curve presenter and view), which needs WPF to run: its XAML and its
    /// presenter's polarity switch are read, the polarities from the kernel as the application builds a network.
    /// </summary>
    [Collection("RegulationArea")]
    public class ProtectionCurve039Tests
    {
        private const string Folder = "039_JaldeMexCustomerSoftwareSRPModul/src/";

        /// <summary>The canvas draws what its properties hold: each is bound to the presenter's value of the view shown.</summary>
        [Fact]
        public void TheCurveCanvasShowsThePresentersCurvesAxesAndZoom()
        {
            XElement canvas = XDocument.Load(Path.Combine(ScreenBindingTests.Root(), Folder + "ModuleProtectionCurve/View/Controls/SE_WPF_ModuleProtectionCurveUserControl.xaml"))
                .Descendants().Single(e => e.Name.LocalName == "ProtectionCurveCanvas");
            var expected = new Dictionary<string, string>
            {
                { "ShapeCollection", "ProtectionCurveCollection" }, { "ConductorThermalCurveCollection", "ConductorThermalCurveCollection" },
                { "SecondConductorThermalCurveCollection", "SecondConductorThermalCurveCollection" }, { "DecoratorCurveCollection", "DecoratorCurveCollection" },
                { "RcdCurveCollection", "RcdCurveCollection" }, { "MinX", "MinX" }, { "MaxX", "MaxX" }, { "MinY", "MinY" }, { "MaxY", "MaxY" },
                { "AxisAbsisceLabel", "AxisAbscisceLabel" }, { "AxisOrdinateLabel", "AxisOrdinateLabel" }, { "Zoom", "Zoom" },
            };

            foreach (KeyValuePair<string, string> property in expected)
            {
                Assert.Equal("{Binding " + property.Value + "}", (string)canvas.Attribute(property.Key));
            }
        }

        /// <summary>
        /// A protection's short circuits (the curves' Ik markers, and the Ik max and min the report prints) are chosen
        /// by its polarity: each polarity the kernel gives a protective device has its case in the presenter.
        /// </summary>
        [Theory]
        // A 3P load makes its source's breaker 3P too; behind a 1P+N load the source's breaker stays 3P+N.
        [InlineData("3P")]
        [InlineData("1P+N")]
        public void TheShortCircuitsShownFollowThePolaritiesOfTheKernelsProtections(string loadPolarity)
        {
            string presenter = File.ReadAllText(Path.Combine(ScreenBindingTests.Root(), Folder + "View/SE_WPF_ModuleProtectionCurvePresenter.cs"));
            using (var project = new KernelNetworkScope())
            {
                var load = (LoadBlock)project.SourceBusbarAndLoad()[2];
                load.LoadItem.ElectricalComponent.Polarity.DisplayedValue = loadPolarity;
                foreach (ElectricalNetworkComponent protection in project.Network.FunctionalBlocks.Values.SelectMany(b => b.ElectricalComponents.Values).Where(c => c is IHasSelectivity))
                {
                    Assert.Contains("case PolarityEnumeration." + protection.ElectricalComponent.PolarityAsEnum + ":", presenter);
                }
            }
        }

        /// <summary>
        /// The pane states a protection or RCD couple's discrimination by the state 070 gives the couple (a total one
        /// falls to the protection switch's default, full discrimination): each has its case and its text.
        /// </summary>
        [Theory]
        [InlineData("protectionCouple", "Limited", "Protection_LimitedDiscrimination")]
        [InlineData("protectionCouple", "NonApplicable", "Protection_DiscrimanationNonApplicable")]
        [InlineData("protectionCouple", "NonApplicableForLvLvTransformer", "Protection_DiscrimanationNonApplicableForLvLvTransformer")]
        [InlineData("protectionCouple", "NonApplicableForMutualisation", "Protection_DiscrimanationNonApplicableForMutualisation")]
        [InlineData("protectionCouple", "NonApplicableForCoupling", "Protection_DiscrimanationNonApplicableForCoupling")]
        [InlineData("rcdCouple", "Limited", "Rcd_LimitedDiscrimination")]
        [InlineData("rcdCouple", "None", "Rcd_NoDiscrimination")]
        [InlineData("rcdCouple", "NonApplicable", "Rcd_NonApplicableDiscrimination")]
        public void TheDiscriminationShownIsThatOfTheKernelsCoupleState(string couple, string state, string text)
        {
            string presenter = File.ReadAllText(Path.Combine(ScreenBindingTests.Root(), Folder + "View/SE_WPF_ModuleProtectionCurvePresenter.cs"));
            int start = presenter.IndexOf("switch (" + couple + ".Selectivity)", StringComparison.Ordinal);
            string selectivitySwitch = presenter.Substring(start, presenter.IndexOf("SelectivityStatus;", start, StringComparison.Ordinal) - start);
            int label = selectivitySwitch.IndexOf("case SelectivityStates." + state + ":", StringComparison.Ordinal);
            Assert.True(label >= 0, state);
            Assert.Equal("CurveModule_" + text, Regex.Match(selectivitySwitch.Substring(label), @"CurveModule_\w+").Value);
        }
    }
}
