namespace JaldeMex.Tests.ElectricalResources
{
    using System;
    using System.Xml;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;
    using IecCableNormativeElement = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.CableNormativeElement;

    /// <summary>The shipped normative tables that the network calculation and the sizing jobs read,
    /// through the area's own readers.</summary>
    [Collection("RegulationArea")]
    public class ElectricalResourcesNormativeTableTests
    {
        [Fact]
        public void CableTablesGiveTheSectionThatCarriesTheCurrent()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var cable = (IecCableNormativeElement)ElectricalResourcesFactory.Instance.CableNormativeElement;
                // Method C, PR insulation, three loaded conductors: the table and column, then the section for 90 A.
                string reference = cable.ReadNormativeSectionReference("C", "PR", 3, "Copper");
                Assert.Equal("B-52-5§3", reference);
                var iz = cable.ReadNormativeIzAndSectionTable(reference, "C", "Copper", 90, 3, null, 0, null, false);
                Assert.Equal(16.0, iz.NormativeSection);
                Assert.Equal(96.0, iz.IzNormativeRms);
                // Free air reads its table by conductor; 40 °C and three circuits side by side derate.
                Assert.Equal("B-52-10", cable.ReadNormativeSectionReference("E", "Pvc", 3, "Copper"));
                Assert.Equal(0.91, cable.ReadF1(cable.ReadF1Reference("C"), 40, 20, "PR"), 9);
                string f2Reference;
                Assert.Equal(0.79, cable.ReadF2(CableLiveConductorType.ThreeLive, "", "", "20", "C", null, null, 1, 3, out f2Reference), 9);
                // The thermal withstand factor k of XLPE is PR's; a PE inside a large PVC cable takes the lower one.
                Assert.Equal(143.0, cable.ReadKForPhaseConductor("XLPE", "Copper", false), 9);
                Assert.Equal(103.0, cable.ReadKForPeConductor("IncludedPE", "Pvc", "Copper", true), 9);
                // Buried in ducts, a soil of 3 K.m/W derates (2.5 is the tables' own); methods out of the ground take no soil factor.
                Assert.Equal(0.96, cable.ReadF3RthSoil("D1", 0.7, 3), 9);
                Assert.Equal(1.0, cable.ReadF3RthSoil("C", 0.7, 2.5), 9);
            }
        }

        [Fact]
        public void CalculationTablesGiveConductorTemperaturesAndBreakingTimes()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var calculation = ElectricalResourcesFactory.Instance.CalculationNormativeElements;
                // XLPE takes the PR temperatures.
                Assert.Equal(250, calculation.ReadTheta(ShortCircuitCableTheta.ThetaTwo, 16, CableInsulation.XLPE));
                Assert.Equal(140, calculation.ReadTheta(ShortCircuitCableTheta.ThetaTwo, 400, CableInsulation.Pvc));
                Assert.Equal(0.4, calculation.ReadBreakingDelay(SystemEarthingArrangementEnumeration.TNS, 400 / Math.Sqrt(3), false), 9);
                Assert.Equal(0.8, calculation.ReadBreakingDelay(SystemEarthingArrangementEnumeration.IT, 400 / Math.Sqrt(3), true), 9);
                Assert.Equal(0.87, calculation.ReadIf2MaxRatio(12), 9);
            }
        }

        [Fact]
        public void SizingLimitsComeFromTheAreaTables()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var factory = ElectricalResourcesFactory.Instance;
                Assert.Equal(8.0, factory.CreateVoltageDropReader().GetMaximumVoltageDrop(true, LoadChoice.GenericPassiveLoad, false), 9);
                Assert.Throws<ArgumentOutOfRangeException>(() => factory.CreateVoltageDropReader().GetMaximumVoltageDrop(true, LoadChoice.Undefined, false));
                Assert.Equal(630000.0, factory.CreatePowerTransformerNormativeElement().ReadNormativePower(500000, PowerTransformerVoltageType.MVLV, MvLvPowerTransformerInsulation.MineralOil, PolarityEnumeration.ThreePhasesNeutral), 9);
                var poles = factory.CreatePolarityNormativeElement().ReadPolesConfiguration(PolarityTableComponentName.CircuitBreaker, SystemEarthingArrangementEnumeration.TNS, PolarityEnumeration.ThreePhasesNeutral, NeutralPhaseRatioEnum.Equal);
                Assert.Equal(new[] { 4, 3 }, new[] { poles[0].InterruptedPoles, poles[1].InterruptedPoles });
                Assert.Equal(3, poles[0].DetectedPoles);
            }
        }

        [Fact]
        public void DeviceChoicesFollowTheAreaThresholds()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var factory = ElectricalResourcesFactory.Instance;
                // The surge arrester at the origin follows the lightning risk; elsewhere one value holds.
                Assert.Equal(65.0, factory.CreateSurgeArresterImaxReader().ReadImaxValue(RiskCategoryEnumeration.High, true), 9);
                Assert.Equal(20.0, factory.CreateSurgeArresterImaxReader().ReadImaxValue(RiskCategoryEnumeration.High, false), 9);
                Assert.Equal(1, factory.CreateCanalisReader().ReadPriorityValue()["IIN"]);
                Assert.Equal(0.15, ElectricalResourcesFactory.CreateCapacitorReader().ReadCapacitorNatureThreshold(), 9);
            }
        }

        [Fact]
        public void AnAreaWithoutItsOwnFilesReadsItsParentAreas()
        {
            // SwedenCenelec ships no parameter files: its coefficients, normative tables and default
            // properties are EuropeCenelec's.
            using (ElectricalDataApiCatalogueScope.Shipped("SwedenCenelec"))
            {
                var factory = ElectricalResourcesFactory.Instance;
                Assert.Equal(1.05, factory.RetrieveCmaxValue(), 9);
                Assert.Equal(90, factory.CalculationNormativeElements.ReadTheta(ShortCircuitCableTheta.ThetaZero, 16, CableInsulation.PR));
                var node = (XmlNode)PropertyCache.GetPropertyNode(typeof(CustomerSoftware.Kernel.ElectricalEquipment.Switch), "EC.CMP.ATT.CoherenceMode");
                Assert.Equal("User", node.SelectSingleNode("RangeValues/@defaultValue").Value);
            }
        }
    }
}
