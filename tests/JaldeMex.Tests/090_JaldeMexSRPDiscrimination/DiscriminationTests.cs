namespace JaldeMex.Tests.Discrimination
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
    using JaldeMex.SRP.Discrimination;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>The discrimination library's catalogue look-ups, over rows the test supplies through
    /// the provider the catalogue is opened with. (Building a breaker or fuse solution, its curves
    /// and their couple needs the component parameter files and curve data of the catalogue; those
    /// are not here.)</summary>
    [Collection("RegulationArea")]
    public class DiscriminationCatalogueTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = new ElectricalDataApiCatalogueScope();
        private readonly ElectricalDataApiFakeFactory provider = ElectricalDataApiFakeFactory.UseAsCatalogue();

        public void Dispose()
        {
            this.scope.Dispose();
        }
        private readonly DiscriminationManagerEnhanced manager = new DiscriminationManagerEnhanced();

        public DiscriminationCatalogueTests()
        {
            BaseCacheManager.ClearAllCacheManager(true);
        }

        private static DataTable Table(string columns, params object[][] rows)
        {
            var table = new DataTable();
            string[] names = columns.Split(',');
            for (int i = 0; i < names.Length; i++)
            {
                table.Columns.Add(names[i], rows.Length > 0 && rows[0][i] != DBNull.Value ? rows[0][i].GetType() : typeof(object));
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        private object[] Bound()
        {
            return this.provider.LastParameters.Select(p => p.Value).ToArray();
        }

        [Fact]
        public void FusesAreOfferedFromIbUpToIbWithItsMargin()
        {
            this.provider.Result = sql => Table("FuseType,FuseTechnology,FuseSize,Rating", new object[] { "gG", "DIN", "22x58", 63.0 });

            List<FuseDevice> fuses = this.manager.GetProtectionFuses(400, 58, 50);

            // The margin falls from 100 % at 16 A to 5 % at 100 A: 52.5 % of 58 A gives 88.45 A.
            Assert.Equal(new object[] { 58.0, 88.45, 88.45, 58.0, 400, 400, 50.0 },
                         this.Bound().Select(v => v is double ? (object)Math.Round((double)v, 6) : v).ToArray());
            FuseDevice fuse = Assert.Single(fuses);
            Assert.Equal(new object[] { "DIN", "gG", "22x58", 63.0 }, new object[] { fuse.FuseTechnology, fuse.FuseType, fuse.FuseSize, fuse.FuseRating });
        }

        [Fact]
        public void CapacitorsAreSearchedInVarAndNamedByTheirKindAndEnclosure()
        {
            this.provider.Result = sql => Table("Range,BatteryType,Accord,Qr,QrDecomposed,CompensationType,SeparatedEnclosure",
                new object[] { "VarSet", "H", DBNull.Value, 30000.0, "15+15", "F", true },
                new object[] { "VarSet", "SAH", 190, 50000.0, "25+25", "A", false });

            List<Capacitor> capacitors = this.manager.GetCapacitors(25, 400, 50);

            Assert.Equal(new object[] { 25000.0, 400, 400, 50 }, this.Bound());
            Assert.Equal(new[] { "Comfort", "Harmony" }, capacitors.Select(c => c.CapacitorBatteryType).ToArray());
            Assert.Equal(new[] { 0, 190 }, capacitors.Select(c => c.CapacitorAccord).ToArray());
            Assert.Equal(new[] { 30.0, 50.0 }, capacitors.Select(c => c.CapacitorReactivePowerInstalled).ToArray());
            Assert.Equal(new[] { "Fixed", "Automatic" }, capacitors.Select(c => c.CapacitorNature).ToArray());
            Assert.Equal(new[] { "Separated", "Integrated" }, capacitors.Select(c => c.CapacitorInstallationType).ToArray());
        }

        [Fact]
        public void CascadingGivesTheEnhancedCapacityInTensOrNotCascaded()
        {
            this.provider.Result = sql => Table("EnhancedBrkCap", new object[] { 36.0 });
            CascadingCbResult cascaded = this.manager.GetCascsadingCbWithCb("NSX250", 250, "iC60N", 32, 400);

            Assert.Equal(new object[] { "NSX250", "iC60N", 250.0, 250.0, 32.0, 32.0, 400, 400, 400, 400 }, this.Bound());
            Assert.Equal(30.0, cascaded.CascadingValue);
            Assert.Equal(CascadingResult.Ok, cascaded.CascadingResult);

            this.provider.Result = sql => Table("EnhancedBrkCap");
            CascadingCbResult notCascaded = this.manager.GetCascsadingCbWithCb("NSX250", 250, "iC60N", 80, 400);
            Assert.True(double.IsNaN(notCascaded.CascadingValue));
            Assert.Equal(CascadingResult.NotOk, notCascaded.CascadingResult);
        }

        [Fact]
        public void FuseToFuseSelectivityLooksDownstreamUpToTheRatingOverTheFactor()
        {
            this.provider.Result = sql => Table("DownFuseType,DownFuseTechnology,Limit,DownRatingMin,DownRatingMax",
                new object[] { "gG", "DIN", "T", 2.0, 63.0 });

            List<DiscriminationFuse> fuses = this.manager.GetDiscriminationFuseWithUpStreamFuse("gG", "DIN", 400, 100, null);

            // 100 A over the default factor 1.6 is 62.5, rounded up to 63.
            Assert.Equal(new object[] { 400, 400, 100.0, 100.0, 63.0, "gG", "DIN" }, this.Bound());
            DiscriminationFuse fuse = Assert.Single(fuses);
            Assert.Equal("2 - 63", fuse.RatingRange);
            Assert.Throws<ArgumentException>(() => this.manager.GetDiscriminationFuseWithUpStreamFuse("gG", "DIN", 400, 100, 0));
        }
    }

    /// <summary>The session a discrimination result is asked in.</summary>
    [Collection("RegulationArea")]
    public class DiscriminationSessionTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = new ElectricalDataApiCatalogueScope();
        private readonly ElectricalDataApiFakeFactory provider = ElectricalDataApiFakeFactory.UseAsCatalogue();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void AResultNeedsAnOpenSessionOnAnExistingCatalogue()
        {
            var manager = new DiscriminationManager();
            var upstream = new CircuiBreakerDevice("NSX", "NSX250F", 250, PolesTypeEnum.Poles_3P3d, "TM-D", 250, null);
            var downstream = new CircuiBreakerDevice("iC60", "iC60N", 32, PolesTypeEnum.Poles_3P3d, "C", 32, null);

            Assert.Throws<DiscriminationException>(() => manager.GetDiscriminationResult(upstream, downstream, 400, 10000));
            Assert.Throws<FileNotFoundException>(() => manager.Open(new JaldeMex.SRP.Discrimination.DatabaseInfo { Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mdb") }));

            string catalogue = Path.GetTempFileName();
            try
            {
                Assert.True(manager.Open(new JaldeMex.SRP.Discrimination.DatabaseInfo { Path = catalogue }));
                Assert.False(manager.Open(new JaldeMex.SRP.Discrimination.DatabaseInfo { Path = catalogue }));
                Assert.Throws<ArgumentException>(() => manager.GetDiscriminationResult(upstream, downstream, 0, 10000));
                Assert.True(manager.Close());
                Assert.False(manager.Close());
            }
            finally
            {
                File.Delete(catalogue);
            }
        }
    }
}

namespace JaldeMex.Tests.Discrimination
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.SRP.Discrimination;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>A breaker of the shipped catalogue, under the standard its list names: its breaking
    /// capacity and its poles.</summary>
    [Collection("RegulationArea")]
    public class DiscriminationShippedBreakerTests
    {
        [Fact]
        public void AnIndustrialBreakerGivesItsIcu()
        {
            using (ElectricalDataApiCatalogueScope.Shipped("InternationalIec"))
            {
                var manager = new DiscriminationManagerEnhanced();
                var breaker = new CircuiBreakerDevice("CaseB", "CaseB250", 250, PolesTypeEnum.Poles_3P3d, "E250", 250, null);

                // The list names the standard Industrial; such a breaker has an Icu and no Icn.
                Assert.Equal(36000.0, manager.GetBreakingCapacity(breaker, "Industrial", 400));
            }
        }

        /// <summary>The catalogue's trip units carry the neutral flags 0, the flags the pole read back
        /// is looked up under: a pole offered is the catalogue's and finds its trip unit.</summary>
        [Fact]
        public void ABreakersPolesAreTheCataloguesAndFindTheirTripUnit()
        {
            using (ElectricalDataApiCatalogueScope.Shipped("InternationalIec"))
            {
                var manager = new DiscriminationManagerEnhanced();

                Assert.Equal(new[] { "3P3d", "4P3d", "4P4d" }, manager.GetPoles("Industrial", "CaseB", "CaseB400", 400, 400));
                Assert.Equal(new[] { "E400" }, manager.GetProtections("Industrial", "CaseB", "CaseB400", 400, "3P3d", 400));
            }
        }

        /// <summary>The discrimination tables name their column Limit, a word the engine's SQL must read as
        /// a name: the downstream breakers of an upstream one are looked up with their limit.</summary>
        [Fact]
        public void AnUpstreamBreakerFindsItsDownstreamBreakersInTheDiscriminationTable()
        {
            using (ElectricalDataApiCatalogueScope.Shipped("InternationalIec"))
            {
                var manager = new DiscriminationManagerEnhanced();

                List<DiscriminationCB> found = manager.GetDiscriminationCBWithUpStreamCB("CaseB400", false, "Industrial", "E400", 400, 400);

                Assert.Contains(found, d => d.Designation == "MiniB16" && d.Limit == "-1");
            }
        }

        /// <summary>The upstream breakers of a downstream breaker or fuse are read with their setting range,
        /// columns the discrimination tables now hold (the look-ups threw on the missing UPSettingMin).</summary>
        [Fact]
        public void ADownstreamBreakerOrFuseFindsItsUpstreamBreakersWithTheirSettingRange()
        {
            using (ElectricalDataApiCatalogueScope.Shipped("InternationalIec"))
            {
                var manager = new DiscriminationManagerEnhanced();

                List<DiscriminationCB> aboveBreaker = manager.GetDiscriminationCBWithDownStreamCB("CaseB100", false, "Industrial", "E100", 400, 100);
                Assert.Contains(aboveBreaker, d => d.Designation == "CaseB400" && d.Limit == "6000" && d.RatingRange == "320 - 630");

                List<DiscriminationCB> aboveFuse = manager.GetDiscriminationCBWithDownStreamFuse("gG", false, "Industrial", "DIN", 400, 63);
                Assert.Contains(aboveFuse, d => d.Designation == "CaseB630" && d.Limit == "8000" && d.RatingRange == "400 - 630");
            }
        }

        /// <summary>A breaker's settings are read back from its solution's curve, the short-time delay
        /// with the short-time threshold (the threshold was read twice and the delay kept the caller's).</summary>
        [Fact]
        public void ABreakerTakesItsShortTimeDelayFromItsSolution()
        {
            using (ElectricalDataApiCatalogueScope.Shipped("InternationalIec"))
            {
                var breaker = new CircuiBreakerDevice("CaseB", "CaseB400", 400, PolesTypeEnum.Poles_3P3d, "E400", 400, null);
                var solution = (SwitchgearSolution)SwitchgearManualChoiceController.BuildDbSolutionFromUserSelection(breaker, SwitchgearStandardTypeOf.IEC, 400);
                CurveController.UpdateSolutionCurve(solution, false);
                breaker.MagneticSettings.TShortDelay = -1;

                new DiscriminationManager().ApplySettings(breaker, solution);

                var magnetic = solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings;
                Assert.Equal(Convert.ToDouble(magnetic.TShortDelay.DisplayedValue), breaker.MagneticSettings.TShortDelay);
                Assert.Equal(Convert.ToDouble(magnetic.IShortThreshold.DisplayedValue), breaker.MagneticSettings.IShortDelay);
            }
        }

        /// <summary>A Micrologic trip unit without motor protection (no M in its variant) keeps the trip class it
        /// names, upstream and downstream; only an M or E-M unit takes its first class ("Micrologic" holds an M). The shipped
        /// catalogue, its E400 and E630 named Micrologic 5.0 E with a second trip class.</summary>
        [Fact]
        public void AMicrologicTripUnitWithoutMKeepsItsTripClass()
        {
            string catalogue = Path.GetTempFileName();
            try
            {
                using (ElectricalDataApiCatalogueScope.Shipped("InternationalIec"))
                {
                    File.WriteAllText(catalogue, File.ReadAllText(RuntimeDatabaseManager.KernelManager.DatabaseInfo.FileName)
                        + "UPDATE CBTripUnit SET Designation = 'Micrologic 5.0 E' WHERE Designation IN ('E400', 'E630');"
                        + "INSERT INTO CurveToCircuitBreaker SELECT CurveId, CBTripUnitId, CBBreakerId, 'Type_20' FROM CurveToCircuitBreaker WHERE CBTripUnitId IN (6, 7);");
                    ElectricalResourcesResources.Instance.IsRegulationAreaSupported = false;
                    ElectricalResourcesResources.Instance.DatabasePath = catalogue;
                    ElectricalDataApiCatalogueScope.Reopen();
                    var upstream = new CircuiBreakerDevice("CaseB", "CaseB630", 630, PolesTypeEnum.Poles_3P3d, "Micrologic 5.0 E", 630, "Type_20");
                    var downstream = new CircuiBreakerDevice("CaseB", "CaseB400", 400, PolesTypeEnum.Poles_3P3d, "Micrologic 5.0 E", 400, "Type_20");

                    // The couple built last holds WPF curve points, which do not load here; the trip classes are chosen before.
                    Assert.Throws<FileNotFoundException>(() => new DiscriminationManagerEnhanced().GetCurve(upstream, downstream, 400, "Industrial", false, false));

                    Assert.Equal(new[] { "Type_20", "Type_20" }, new[] { upstream.TripClass, downstream.TripClass });
                }
            }
            finally
            {
                File.Delete(catalogue);
            }
        }
    }
}

namespace JaldeMex.Tests.Discrimination
{
    using JaldeMex.SRP.Discrimination;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>The medium voltages offered on the shipped catalogue, and what is found under them.</summary>
    [Collection("RegulationArea")]
    public class DiscriminationShippedMvTests
    {
        /// <summary>The feeder's voltage list is the catalogue's 20 kV, which its transformers and MV fuses
        /// carry (it offered the low voltages 400/230/690, under which nothing is found).</summary>
        [Fact]
        public void TheMvVoltageOfferedFindsTheTransformersAndFusesOfTheCatalogue()
        {
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                var manager = new DiscriminationManagerEnhanced();

                string mv = Assert.Single(manager.GetMVVoltageList());
                Assert.Contains(400000.0, manager.GetPowerTransfo(mv, 400, null, "MineralOil", "Normal"));
                Assert.Equal(new[] { 25.0 }, manager.GetMVFuseRating(mv, 400, "Din", "MVFuseA", 24000));
            }
        }
    }
}
