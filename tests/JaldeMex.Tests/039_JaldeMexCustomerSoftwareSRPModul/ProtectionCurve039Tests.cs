namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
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
        [InlineData("3P+N")]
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
    }
}
