namespace JaldeMex.Tests.ElectricalDataApi
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Search;
    using Xunit;

    /// <summary>The catalogue queries and searches, over rows the test supplies through the ADO.NET
    /// provider that the catalogue database is opened with.</summary>
    [Collection("RegulationArea")]
    public class ElectricalDataApiDatabaseTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = new ElectricalDataApiCatalogueScope();
        private readonly ElectricalDataApiFakeFactory provider = ElectricalDataApiFakeFactory.UseAsCatalogue();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        private static DataTable Table(string columns, params object[][] rows)
        {
            var table = new DataTable();
            string[] names = columns.Split(',');
            for (int i = 0; i < names.Length; i++)
            {
                table.Columns.Add(names[i], rows[0][i].GetType());
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        private object[] BoundValues()
        {
            return this.provider.LastParameters.Select(p => p.Value).ToArray();
        }

        [Fact]
        public void QueryBindsItsParametersInOrderAndReturnsTheRows()
        {
            this.provider.Result = sql => Table("Sn", new object[] { 250 }, new object[] { 400 });

            using (var database = new AccessDatabase())
            {
                DatabaseInfo info = database.Open("/data/EuropeCenelec/kernelRuntime.mdb");

                Assert.True(database.IsOpened);
                Assert.Equal("/data/EuropeCenelec/kernelRuntime.mdb", info.FileName);
                Assert.Contains("Provider=Microsoft.Jet.OLEDB.4.0", this.provider.LastConnectionString);
                Assert.Contains("Data Source=/data/EuropeCenelec/kernelRuntime.mdb", this.provider.LastConnectionString);
                Assert.Contains("User Id=Admin", this.provider.LastConnectionString);

                var parameters = new List<IDbDataParameter>
                {
                    database.CreateDBDataParameter("PARAM_min", 100),
                    database.CreateDBDataParameter("PARAM_range", null),
                };
                DataTable rows = database.ExecuteQueryToDataTable("SELECT Sn FROM Generator WHERE Sn >= ? AND Range = ?", parameters);

                Assert.Equal(new object[] { 250, 400 }, rows.Rows.Cast<DataRow>().Select(row => row["Sn"]).ToArray());
                Assert.Equal("SELECT Sn FROM Generator WHERE Sn >= ? AND Range = ?", this.provider.LastCommandText);
                Assert.Equal(new[] { "@PARAM_min", "@PARAM_range" }, this.provider.LastParameters.Select(p => p.Key).ToArray());
                Assert.Equal(new object[] { 100, DBNull.Value }, this.BoundValues());

                // The same parameters are free again for the next query.
                Assert.Equal(250, database.ExecuteQueryToScalar("SELECT Sn FROM Generator WHERE Sn >= ? AND Range = ?", parameters));

                database.Close();
                Assert.False(database.IsOpened);
            }
        }

        [Fact]
        public void GeneratorPowersAreReadOnceAndAgainWhenTheCatalogueReopens()
        {
            this.provider.Result = sql => Table("Sn", new object[] { 250 }, new object[] { 400 });
            Assert.Equal(new List<double> { 250, 400 }, GeneratorSearch.PowerList);
            Assert.Equal("SELECT distinct Sn from Generator Order by Sn", this.provider.LastCommandText);

            // Reopening also reloads the switchboard ranges, which find no table here.
            this.provider.Result = sql => sql.Contains("Generator") ? Table("Sn", new object[] { 630 }) : new DataTable();
            Assert.Equal(new List<double> { 250, 400 }, GeneratorSearch.PowerList);

            RuntimeDatabaseManager.KernelManager.SwitchToTstDb();
            Assert.Equal(new List<double> { 630 }, GeneratorSearch.PowerList);
        }

        [Fact]
        public void CableSectionsAreReadAgainWhenTheCatalogueReopens()
        {
            this.provider.Result = sql => sql.Contains("from Cable") ? Table("Size_Phase", new object[] { 16.0 }) : new DataTable();
            RuntimeDatabaseManager.KernelManager.SwitchToTstDb();
            Assert.Equal(new List<double> { 16 }, CableSearch.OfferSectionsAvaibleInDb);

            this.provider.Result = sql => sql.Contains("from Cable") ? Table("Size_Phase", new object[] { 25.0 }) : new DataTable();
            RuntimeDatabaseManager.KernelManager.SwitchToTstDb();
            Assert.Equal(new List<double> { 25 }, CableSearch.OfferSectionsAvaibleInDb);
        }

        [Fact]
        public void TransformerFiltersCarryEveryValueAsAParameter()
        {
            QueryFilters locked = TransformerSearch.GenerateTransformerQueryFilters(630, null, true, 50, "Oil", 20000, 410, "Normal", "D", "yn", false);
            Assert.Equal("Sr = @ratingParameter AND  InputVoltage = @inputVoltage AND OutputTransformerNoLoadVoltage >= @vr AND Insulation = @insulationParameter"
                + " AND LossesType = @lossesTypeParameter AND Frequency = @frequencyParameter AND [PrimaryConnection] = @primaryconnectionParameter"
                + " AND [SecondaryConnection] = @secondaryconnectionParameter", locked.Filter);
            Assert.Equal(new object[] { 630.0, 20000, 410.0, "Oil", "Normal", 50, "D", "yn" }, locked.Parameters.Select(p => p.Value).ToArray());

            // Unlocked, the power demand sets a lower bound; low voltage units match a frequency flag.
            QueryFilters demand = TransformerSearch.GenerateTransformerQueryFilters(0, 500, false, 60, "Oil", 400, 230, "Normal", "D", "yn", true);
            Assert.StartsWith("Sr >= @powerDemandParameter AND ", demand.Filter);
            Assert.Contains("Is60Hz = @frequencyParameter", demand.Filter);
            Assert.Equal(500.0, demand.Parameters[0].Value);

            Assert.Throws<ArgumentOutOfRangeException>(() => TransformerSearch.GenerateTransformerQueryFilters(630, null, true, 55, "Oil", 400, 230, "Normal", "D", "yn", true));
        }

        [Fact]
        public void TransformerOutputVoltagesAreReadWithTheirFilters()
        {
            this.provider.Result = sql => Table("OutputVoltage", new object[] { 400 }, new object[] { 410 });

            Assert.Equal(new List<double> { 400, 410 }, TransformerSearch.ReadListAuthorizedVrOfTransformer(false, 50, "Normal"));
            Assert.EndsWith(" WHERE Frequency = @frequencyParameter AND LossesType = @lossesTypeParameter", this.provider.LastCommandText);
            Assert.Equal(new object[] { 50, "Normal" }, this.BoundValues());
        }

        [Fact]
        public void MotorDataIsScaledFromFourHundredVolts()
        {
            this.provider.Result = sql => Table("MotorPower,CosPhi,Efficency,IEC_400V", new object[] { 11.0, 0.85, 0.9, 20.0 }, new object[] { 5.5, 0.8, 0.88, 11.0 });
            // The motor list is read again whenever the catalogue opens, so it may hold rows read
            // before these: drop it, and the fake rows afterwards.
            FieldInfo powers = typeof(MotorSearch).GetField("powers", BindingFlags.NonPublic | BindingFlags.Static);
            powers.SetValue(null, null);
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                Assert.Contains(11.0, MotorSearch.Powers);

                double cosPhi, ie, efficiency;
                Assert.True(MotorSearch.GetCosPhiEfficiencyIrFromPmr(11, 200, out cosPhi, out ie, out efficiency));
                Assert.Equal(0.85, cosPhi);
                Assert.Equal(40.0, ie);
                Assert.Equal(0.9, efficiency);
                Assert.False(MotorSearch.GetCosPhiEfficiencyIrFromPmr(12, 200, out cosPhi, out ie, out efficiency));
                Assert.True(double.IsNaN(ie));

                // A fractional power is found under a culture that writes it with a comma.
                CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
                Assert.True(MotorSearch.GetCosPhiEfficiencyIrFromPmr(5.5, 400, out cosPhi, out ie, out efficiency));
                Assert.Equal(0.8, MotorSearch.GetCosPhiFromPmr(5.5));

                // Another catalogue opened: its motors are looked up, not the first one's.
                this.provider.Result = sql => sql.Contains("MotorPower") ? Table("MotorPower,CosPhi,Efficency,IEC_400V", new object[] { 11.0, 0.8, 0.88, 22.0 }) : new DataTable();
                RuntimeDatabaseManager.KernelManager.SwitchToTstDb();
                Assert.Equal(0.8, MotorSearch.GetCosPhiFromPmr(11));
                Assert.Equal(new List<double> { 11.0 }, MotorSearch.Powers);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                powers.SetValue(null, null);
            }
        }

        [Fact]
        public void FuseCurveIsBuiltFromItsSampledPoints()
        {
            this.provider.Result = sql => sql.Contains("CurveToFuse")
                ? Table("CurveId,CurveType,VoltageMin,VoltageMax,StorageType,SettingType", new object[] { 5, "Tripping", 0, 690, "Point", "Ir-rel" })
                : Table("DataType,FragmentId,FragmentIndex,FragmentType,FragmentCode,FragmentModuleType,FragmentModuleCode,ValueMin,ValueMax",
                    new object[] { "X0", 1, 0, "Long", "", "PT", "", 1.25, 1.6 },
                    new object[] { "Y0", 1, 0, "Long", "", "PT", "", 3600.0, 7200.0 },
                    new object[] { "X1", 1, 0, "Long", "", "PT", "", 10.0, 12.0 },
                    new object[] { "Y1", 1, 0, "Long", "", "PT", "", 0.01, 0.02 });

            CurveSolutionData curve = CurveSearch.GetFuseCurve(new FuseCurveParameter { FuseId = 7 });

            Assert.Equal(5, curve.Identifier);
            Assert.Equal(CurveStorage.Point, curve.StorageType);
            CurveDataFragment fragment = Assert.Single(curve.Fragments);
            Assert.Equal(CurveFragment.Long, fragment.Type);
            Assert.Equal("Ir", fragment.SettingType.Setting);
            Assert.False(fragment.IsCurvePointAbsolute);
            Assert.Equal(new[] { 1.25, 3600.0, 10.0, 0.01 }, fragment.PointsMin.SelectMany(p => new[] { p.PointX, p.PointY }).ToArray());
            Assert.Equal(new[] { 1.6, 7200.0, 12.0, 0.02 }, fragment.PointsMax.SelectMany(p => new[] { p.PointX, p.PointY }).ToArray());
            Assert.Equal(new object[] { 5 }, this.BoundValues());
        }
    }
}
