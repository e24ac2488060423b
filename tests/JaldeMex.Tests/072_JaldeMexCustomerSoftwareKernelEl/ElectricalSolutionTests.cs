namespace JaldeMex.Tests.ElectricalSolution
{
    using System;
    using System.Data;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using Xunit;
    using FranceNfc = JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.FranceNfc;
    using InternationalIec = JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec;

    /// <summary>The per-area factories, picked by class name from the settings of the current regulation area.</summary>
    [Collection("RegulationArea")]
    public class ElectricalSolutionFactoryTests
    {
        [Fact]
        public void SolutionFactoriesFollowTheRegulationArea()
        {
            var resources = ElectricalResourcesResources.Instance;
            string previous = resources.RegulationAreaSetting;
            try
            {
                resources.RegulationAreaSetting = "InternationalIec";
                ElectricalSolutionRessources solutions = ElectricalSolutionRessources.Instance;
                Assert.IsType<InternationalIec.CableSolutionFactory>(solutions.CableSolutionFactory);

                // The cable factory follows a change of area and makes that area's solution and
                // conductor result, which its cable solution casts to.
                resources.RegulationAreaSetting = "FranceNfc";
                Assert.IsType<FranceNfc.CableSolutionFactory>(solutions.CableSolutionFactory);
                Assert.IsType<FranceNfc.CableSolution>(solutions.CableSolutionFactory.CreateSolution());
                Assert.IsType<FranceNfc.ConductorResult>(solutions.CableSolutionFactory.CreateConductorResult());
                Assert.IsType<InternationalIec.CircuitBreakerSolutionFactory>(solutions.CircuitBreakerSolutionFactory);

                // The other devices share the IEC factories, which hand out the neutral solutions.
                Assert.IsType<InternationalIec.SwitchSolutionFactory>(solutions.SwitchSolutionFactory);
                Assert.IsType<SwitchSolution>(solutions.SwitchSolutionFactory.CreateSwitchSolution());
                Assert.IsType<InternationalIec.ModularContactorSolutionFactory>(solutions.ModularContactorSolutionFactory);
                Assert.IsType<InternationalIec.UpsSolutionFactory>(solutions.UpsSolutionFactory);
                Assert.IsType<InternationalIec.SurgeArresterSolutionFactory>(solutions.SurgeArresterSolutionFactory);
                Assert.IsType<InternationalIec.MVProtectionSolutionFactory>(solutions.MVProtectionSolutionFactory);

                Assert.IsType<CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.InternationalIec.Utilities.DisplayResultFactory>(DisplayResultResources.BuildDisplayResultFactoryInstance());
            }
            finally
            {
                resources.RegulationAreaSetting = previous;
            }
        }
    }

    /// <summary>A component's sizing result: its solutions and the one chosen.</summary>
    public class ElectricalSolutionSizingResultTests
    {
        [Fact]
        public void ChosenSolutionJoinsTheListAndClearEmptiesIt()
        {
            var result = new ComponentSizingResult();
            var first = new TransformerSolution();
            var second = new TransformerSolution();

            result.CurrentSolution = first;
            result.CurrentSolution = second;
            Assert.Equal(2, result.SolutionList.Count);
            Assert.Same(second, result.CurrentSolution);

            // An id that is not in the list gives no current solution.
            result.CurrentSolutionId = Guid.NewGuid();
            Assert.Null(result.CurrentSolution);

            result.CurrentSolution = first;
            result.Clear();
            Assert.Empty(result.SolutionList);
            Assert.Null(result.CurrentSolution);
            Assert.Equal(Guid.Empty, result.CurrentSolutionId);
        }
    }

    /// <summary>A cable solution's sections, as 064's fault loop reads them.</summary>
    public class ElectricalSolutionCableTests
    {
        [Fact]
        public void PenOfHalfThePhaseIsHalfAsAPeIs()
        {
            CableSolutionFactory factory = ElectricalSolutionRessources.Instance.CableSolutionFactory;
            CableSolution cable = factory.CreateSolution();
            cable.PhaseConductorResult = factory.CreateConductorResult();
            cable.PhaseConductorResult.OfferConductorSection = 70;
            cable.PENConductorResult = factory.CreateConductorResult();
            cable.PENConductorResult.OfferConductorSection = 35;
            // A TN-C cable's PEN of 35 mm² under 70 mm² phases is half, as a PE of 35 mm² is.
            Assert.True(cable.IsHalfPE);
            cable.PENConductorResult.OfferConductorSection = 70;
            Assert.False(cable.IsHalfPE);
        }
    }

    /// <summary>The sizing wishes: the keys under which computed solutions are cached.</summary>
    public class ElectricalSolutionWishesTests
    {
        [Fact]
        public void CachingKeyCarriesEveryWish()
        {
            var wishes = new SurgeArresterSizingWishes { Voltage = 440, SystemEarthingArrangement = SystemEarthingArrangementEnumeration.IT, Imax = 40 };
            string key = wishes.GenerateKeyAsStringForSolutionsCaching();
            Assert.Contains("Voltage=440", key);
            Assert.Contains("Imax=40", key);
            Assert.True(wishes.IsIT440Range);

            wishes.Imax = 65;
            Assert.NotEqual(key, wishes.GenerateKeyAsStringForSolutionsCaching());
            wishes.Voltage = 400;
            Assert.False(wishes.IsIT440Range);

            var ups = new UpsSizingWishes { Redundancy = 1, SDim = 120 };
            Assert.Contains("SDim=120", ups.GenerateKeyAsStringForSolutionsCaching());
        }

        [Fact]
        public void PhaseToNeutralVoltageComesFromTheTable()
        {
            Assert.Equal(230, SizingWishes.ConvertPhasePhaseToPhaseNeutralVoltage(400));
            Assert.Equal(400, SizingWishes.ConvertPhasePhaseToPhaseNeutralVoltage(690));
            Assert.Equal(130, SizingWishes.ConvertPhasePhaseToPhaseNeutralVoltage(230));
            // A voltage that the table does not list gets 230.
            Assert.Equal(230, SizingWishes.ConvertPhasePhaseToPhaseNeutralVoltage(399));
        }
    }

    /// <summary>Catalogue rows read into solutions.</summary>
    public class ElectricalSolutionDataRowTests
    {
        private static DataRow Row(string rcdClass, object subClass)
        {
            var table = new DataTable();
            table.Columns.Add("Class", typeof(string));
            table.Columns.Add("SubClass", typeof(string));
            return table.Rows.Add(rcdClass, subClass);
        }

        [Fact]
        public void RcdClassJoinsClassAndSubClass()
        {
            Assert.Equal(RcdClass.RCD_AC, RcdDataSolution.ExtractClass(Row("RCD", "AC")));
            Assert.Equal(RcdClass.B, RcdDataSolution.ExtractClass(Row("B", DBNull.Value)));
            Assert.Throws<ArgumentException>(() => RcdDataSolution.ExtractClass(Row("RCD", "Z")));
        }
    }
}
