namespace JaldeMex.Tests.ElectricalEquipment
{
    using System;
    using System.Collections.ObjectModel;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using Xunit;

    /// <summary>The thermal-magnetic equation, with its constants named as the curve database names them.</summary>
    public class ElectricalEquipmentThermalMagneticCurveTests
    {
        private static ThermalMagneticEquation Build(double rating, double a, double b, double c)
        {
            var constants = new Collection<Constant>();
            foreach (var symbol in new[] { Tuple.Create("A", a), Tuple.Create("B", b), Tuple.Create("C", c), Tuple.Create("Isd", rating), Tuple.Create("Ir2", 1.3 * rating), Tuple.Create("IMagMin", 5 * rating) })
            {
                constants.Add(new Constant(symbol.Item1, symbol.Item2, symbol.Item1));
            }
            return new ThermalMagneticEquation(constants);
        }

        [Fact]
        public void TripTimeFallsAsTheCurrentRises()
        {
            // 100 A rating, log10(I / 100) = 0.05 + 1 * e^(-1 * log10 t).
            ThermalMagneticEquation equation = Build(100, 0.05, 1, 1);

            // At 10 s: log10(I / 100) = 0.05 + e^-1, I = 100 * 10^0.41788 = 261.7 A.
            Assert.Equal(100 * Math.Pow(10, 0.05 + Math.Exp(-1)), equation.GetCurrent(10), 6);
            foreach (double delay in new[] { 1.0, 10.0, 1000.0 })
            {
                Assert.Equal(delay, equation.GetTimeDelay(equation.GetCurrent(delay)), 6);
            }
            Assert.True(equation.GetTimeDelay(200) > equation.GetTimeDelay(300));
            Assert.Equal(equation.GetTimeDelay(300), equation.GetTimeDelayMin(300, 0, 0));
            // Just above 100 * 10^0.05 = 112.2 A the delay grows without bound: 113 A takes about 6e5 s.
            Assert.True(equation.GetTimeDelay(113) > 1e5);
        }

        [Fact]
        public void AnElectronicCurveFindsItsInstantaneousStageUnderTheTypeTheCatalogueGivesIt()
        {
            // 073's curve reading types a catalogue "Inst" fragment FragmentTypeEnum.Instantaneous; the
            // electronic protection functions and 070's discrimination read it through the electronic curve.
            var curve = new ElectronicTrippingCurve(null);
            foreach (FragmentTypeEnum type in new[] { FragmentTypeEnum.Long, FragmentTypeEnum.Short, FragmentTypeEnum.Instantaneous })
            {
                curve.FragmentCollection.Add(new ElectronicFragment { Type = type });
            }

            Assert.NotNull(curve.InstantenousFragment);
            Assert.Same(((ITrippingCurve)curve).InstantenousFragment, curve.InstantenousFragment);
        }

        [Fact]
        public void TheVipDefiniteTimeStepTripsOnlyFromEightToTwentyTimesTheSetting()
        {
            var step = new MVRelayVIPThirdFragmentEquation(0.6);

            Assert.Equal(0.6, step.DelayFromCurrent(10));
            // Below 8 and above 20 times the 1 A setting it does not trip (it gave 0.6 s and minus infinity).
            Assert.Equal(double.PositiveInfinity, step.DelayFromCurrent(5));
            Assert.Equal(double.PositiveInfinity, step.DelayFromCurrent(25));
        }

        [Fact]
        public void AStepSettingRefusesAValuePastItsMaximum()
        {
            // 1 to 2.8 by 0.5 offers 1, 1.5, 2 and 2.5; 3 was taken as valid.
            StepComputedParameter k = StepComputedParameter.CreateStepComputedParameter("K", ParameterSymbol.K, 1, 2.8, 0.5);

            k.Value = 2.5;
            Assert.Throws<ArgumentOutOfRangeException>(() => k.Value = 3);
            Assert.Equal(2.5, k.Value);
        }

        [Fact]
        public void ABandOfOnePointKeepsItsCurrentAndTimeWhenRefined()
        {
            var fragment = new ThermalMagneticFragment();
            fragment.CurrentAdjustmentWrap.PointListLowWrap.Add(new JaldeMex.CustomerSoftware.Kernel.Mathematics.Point(100, 10));

            fragment.RefineLowCurve();

            // Nothing to interpolate, so the point stays 100 A at 10 s (it was left as its logarithms, 2 and 1).
            Assert.Equal(100, fragment.CurrentAdjustmentWrap.PointListLowWrap[0].X, 9);
            Assert.Equal(10, fragment.CurrentAdjustmentWrap.PointListLowWrap[0].Y, 9);
        }

        [Fact]
        public void AnArgosCurveKeepsItsUpperIsdAfterATimeIsReadBetweenItsPoints()
        {
            var curve = new ArgosTrippingCurve(null, null, null);
            var fragment = new ArgosFragment { Type = FragmentTypeEnum.Short, VerticalAsymptote = 0 };
            foreach (var point in new[] { Tuple.Create(1000.0, 1.0), Tuple.Create(1100.0, 0.01), Tuple.Create(5000.0, 0.005) })
            {
                fragment.MinimumPointList.Add(new JaldeMex.CustomerSoftware.Kernel.Mathematics.Point(point.Item1, point.Item2));
                fragment.MaximumPointList.Add(new JaldeMex.CustomerSoftware.Kernel.Mathematics.Point(point.Item1, point.Item2));
            }
            curve.FragmentCollection.Add(fragment);

            // The drop from 1 s to 0.01 s ends at 1100 A; reading 1010 A (0.62 s) leaves it there
            // (the read was kept as a point, a steeper drop to 1010 A).
            Assert.Equal(1100, curve.CalculateUpperIsd());
            Assert.Equal(Math.Pow(10, 2 / Math.Log10(1000 / 1100.0) * Math.Log10(1.01)), curve.GetTimeDelay(1010), 9);
            Assert.Equal(1100, curve.CalculateUpperIsd());
            Assert.Equal(3, fragment.MaximumPointList.Count);
        }
    }

    /// <summary>The component factory of the current regulation area, from the settings.</summary>
    [Collection("RegulationArea")]
    public class ElectricalEquipmentFactoryTests
    {
        [Fact]
        public void FactoryFollowsTheRegulationArea()
        {
            var resources = ElectricalResourcesResources.Instance;
            string previous = resources.RegulationAreaSetting;
            try
            {
                resources.RegulationAreaSetting = "BelgiumNfc";
                Assert.IsType<CustomerSoftware.Kernel.ElectricalEquipment.BelgiumNfc.Utilities.ElectricalComponentFactory>(ElectricalEquipmentResources.BuildElectricalComponentFactoryInstance());
                // SpainCenelec and China have no factory of their own: their parent's is taken.
                resources.RegulationAreaSetting = "SpainCenelec";
                Assert.IsType<CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities.ElectricalComponentFactory>(ElectricalEquipmentResources.BuildElectricalComponentFactoryInstance());
                resources.RegulationAreaSetting = "China";
                Assert.IsType<CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities.ElectricalComponentFactory>(ElectricalEquipmentResources.BuildElectricalComponentFactoryInstance());
            }
            finally
            {
                resources.RegulationAreaSetting = previous;
            }
        }
    }
    /// <summary>A component made by the factory of the shipped area, with the defaults of the area's
    /// per-type property files: each property is read from the most derived type's file that names it.</summary>
    [Collection("RegulationArea")]
    public class ElectricalEquipmentShippedDefaultsTests
    {
        [Fact]
        public void FactoryCableTakesItsDefaultsFromTheTypeFilesUpItsHierarchy()
        {
            using (JaldeMex.Tests.ElectricalDataApi.ElectricalDataApiCatalogueScope.Shipped("EuropeCenelec"))
            {
                Cable cable = ElectricalEquipmentResources.Instance.ElectricalComponentFactory.CreateCable();

                Assert.IsType<CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Cable>(cable);
                // Cable.xml: multi-core, the first of its two values.
                Assert.Equal("Multi_core", cable.LiveConductorType.Value);
                Assert.Equal(new[] { "Multi_core", "Single_core" }, cable.LiveConductorType.ValueList.Keys);
                // DistributedConstant.xml, one level down.
                Assert.Equal("Equal", cable.NeutralPhaseCsaRequested.Value);
                Assert.Equal(0.2, cable.ProtectionHTTime.Value);
                // ElectricalComponent.xml, the root of the hierarchy.
                Assert.Equal("Copper", cable.PhaseConductorCore.Value);
            }
        }

        [Fact]
        public void AFactoryCableTakesBackTheTextsItShows()
        {
            using (JaldeMex.Tests.ElectricalDataApi.ElectricalDataApiCatalogueScope.Shipped("EuropeCenelec"))
            {
                Cable cable = ElectricalEquipmentResources.Instance.ElectricalComponentFactory.CreateCable();

                // The section choices are in mm², as the section itself (they listed 4E-06 for 4 mm²).
                string firstChoice = cable.CsaMaxRequested.DisplayedValueStringCollection[0];
                cable.CsaMaxRequested.DisplayedValue = firstChoice;
                Assert.Equal(firstChoice, cable.CsaMaxRequested.DisplayedValue);
                Assert.Contains(cable.CsaMaxRequested.DisplayedValue, cable.CsaMaxRequested.DisplayedValueStringCollection);

                // No conductor flag set shows an empty text, which can be typed back (it threw).
                Assert.Equal(string.Empty, cable.Conductors.DisplayedValue);
                cable.Conductors.DisplayedValue = cable.Conductors.DisplayedValue;
                Assert.Equal(string.Empty, cable.Conductors.DisplayedValue);
            }
        }

        [Fact]
        public void AFactoryBreakerIsModularOnlyWithATripCurveType()
        {
            using (JaldeMex.Tests.ElectricalDataApi.ElectricalDataApiCatalogueScope.Shipped("EuropeCenelec"))
            {
                CircuitBreaker breaker = ElectricalEquipmentResources.Instance.ElectricalComponentFactory.CreateCircuitBreaker();

                // A miniature breaker's catalogue row carries its curve letter (it read as not modular).
                breaker.CurveType = "C";
                Assert.True(breaker.IsModular);
                breaker.CurveType = null;
                Assert.False(breaker.IsModular);
            }
        }
    }
}
