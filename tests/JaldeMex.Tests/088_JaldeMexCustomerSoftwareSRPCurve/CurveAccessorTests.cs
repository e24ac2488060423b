namespace JaldeMex.Tests.CurveAccessor
{
    using System;
    using System.Linq;
    using JaldeMex.Tests.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.SRP.CurveAccessor;
    using Xunit;

    /// <summary>The curve library over the shipped catalogue, which its session opens for the
    /// InternationalIec area through the Access stand-in; the catalogue scope puts the area and path
    /// back afterwards. (The discrimination of two breakers builds WPF
    /// curve geometry in its protection couple: it does not run here.)</summary>
    [Collection("RegulationArea")]
    public class CurveAccessorCatalogueTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope catalogue = ElectricalDataApiCatalogueScope.Shipped("InternationalIec");
        private readonly CurveManager manager = new CurveManager();

        public void Dispose()
        {
            this.manager.CloseSession();
            this.catalogue.Dispose();
        }

        [Fact]
        public void ASessionOpensOnceAndBrowsingNeedsIt()
        {
            Assert.Throws<SessionNotOpenException>(() => this.manager.GetRanges(UsageTypes.Industrial));
            Assert.True(this.manager.OpenSession("FR"));
            Assert.False(this.manager.OpenSession("FR"));
            Assert.Equal(new[] { UsageTypes.Domestic, UsageTypes.Industrial }, this.manager.GetUsages());
            Assert.True(this.manager.CloseSession());
            Assert.False(this.manager.CloseSession());
            Assert.Throws<SessionNotOpenException>(() => this.manager.GetBreakers(UsageTypes.Industrial, "CaseB"));
        }

        [Fact]
        public void TheCatalogueIsBrowsedStepByStep()
        {
            this.manager.OpenSession("FR");

            Assert.Equal(new[] { "MiniB", "CaseB" }, this.manager.GetRanges(UsageTypes.Industrial));
            Assert.Equal(new[] { "CaseB100", "CaseB250", "CaseB400", "CaseB630" }, this.manager.GetBreakers(UsageTypes.Industrial, "CaseB"));
            Assert.Equal(new[] { 400.0 }, this.manager.GetRatings(UsageTypes.Industrial, "CaseB", "CaseB400"));
            Assert.Equal(new[] { PoleTypes.Poles_3P3d, PoleTypes.Poles_4P3d, PoleTypes.Poles_4P4d }, this.manager.GetPoles(UsageTypes.Industrial, "CaseB", "CaseB400", 400));
            Assert.Equal(new[] { "E400" }, this.manager.GetProtections(UsageTypes.Industrial, "CaseB", "CaseB400", 400, PoleTypes.Poles_3P3d));
            Assert.Equal(new[] { 400.0 }, this.manager.GetProtectionRating(UsageTypes.Industrial, "CaseB", "CaseB400", 400, PoleTypes.Poles_3P3d, "E400"));
        }

        /// <summary>Each breaker of the catalogue, in each of its poles and trip units, carries its curve (the solution
        /// swallows the curve search's error into an empty curve: CaseB100 and CaseB250, whose trip units serve the
        /// drive and soft starter too, had two curve rows and none).</summary>
        [Fact]
        public void ABreakerSolutionCarriesItsTrippingCurve()
        {
            this.manager.OpenSession("FR");

            var usage = UsageTypes.Industrial;
            Assert.Empty(from range in this.manager.GetRanges(usage)
                         from breaker in this.manager.GetBreakers(usage, range)
                         from rating in this.manager.GetRatings(usage, range, breaker)
                         from pole in this.manager.GetPoles(usage, range, breaker, rating)
                         from protection in this.manager.GetProtections(usage, range, breaker, rating, pole)
                         from protectionRating in this.manager.GetProtectionRating(usage, range, breaker, rating, pole, protection)
                         let found = this.manager.GetSwitchgearSolution(usage, range, breaker, rating, pole, protection, protectionRating).ProtectionCurve
                         where found.HighPoints.Count == 0 || found.LowPoints.Count == 0
                         select breaker + " " + pole + " " + protection);

            SwitchgearSolution solution = this.manager.GetSwitchgearSolution(UsageTypes.Industrial, "MiniB", "MiniB32", 32, PoleTypes.Poles_3P3d, "C32", 32);

            // The catalogue's points are in multiples of the rating: the long time starts at 1.13 In
            // on the low curve and 1.45 In on the high one, 36 A and 46 A for 32 A.
            ProtectionCurve curve = solution.ProtectionCurve;
            Assert.NotEmpty(curve.HighPoints);
            Assert.Equal(1.13 * 32, curve.LowPoints.First().X, 6);
            Assert.True(curve.HighPoints.Zip(curve.LowPoints, (high, low) => high.Y >= low.Y).All(above => above));

            this.manager.UpdateSolutionCurve(solution);
            Assert.NotSame(curve, solution.ProtectionCurve);
            Assert.Equal(curve.HighPoints.Count, solution.ProtectionCurve.HighPoints.Count);
        }

        /// <summary>A settable trip unit's settings hold the solution's values (they read 0, and an update wrote
        /// that 0 back for every setting the caller had not set).</summary>
        [Fact]
        public void ABreakerSolutionCarriesItsCurrentSettings()
        {
            this.manager.OpenSession("FR");

            SwitchgearSolution solution = this.manager.GetSwitchgearSolution(UsageTypes.Industrial, "CaseB", "CaseB400", 400, PoleTypes.Poles_3P3d, "E400", 400);

            ProtectionFunctionSettings settings = solution.ProtectionCurve.Settings;
            Assert.True(settings.ThermalSettings.IsILongDelayApplicable);
            Assert.Equal(400.0, settings.ThermalSettings.ILongThreshold);
            Assert.Equal(4000.0, settings.MagneticSettings.IShortThreshold);
        }

        /// <summary>A breaker the catalogue does not hold: the manual choice under the browser tells the
        /// user through the manual-choice dictionary.</summary>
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
