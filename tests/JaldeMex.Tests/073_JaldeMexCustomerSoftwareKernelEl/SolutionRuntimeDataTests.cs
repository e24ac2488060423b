namespace JaldeMex.Tests.ElectricalSolutionRuntimeData
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>The catalogue reads of 073 over rows the test supplies through the provider the
    /// catalogue is opened with.</summary>
    [Collection("RegulationArea")]
    public class SolutionRuntimeDataCatalogueTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = new ElectricalDataApiCatalogueScope();
        private readonly ElectricalDataApiFakeFactory provider = ElectricalDataApiFakeFactory.UseAsCatalogue();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        public SolutionRuntimeDataCatalogueTests()
        {
            BaseCacheManager.ClearAllCacheManager(true);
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

        [Fact]
        public void FuseOffersAreReadWithTheirApplicationsAndCached()
        {
            int flags = (int)(IProtectApplication.ProtectMotorApplication | IProtectApplication.CutOffGeneralApplication);
            this.provider.Result = sql => Table(
                "FuseId,FuseType,FuseTechnology,FuseSize,Rating,RatingMin,RatingMax,VoltageMin,VoltageMax,PDC,ApplicationFlags,MarketingOrder",
                new object[] { 7, "aM", "DIN", "14x51", 25.0, 2.0, 50.0, 230.0, 690.0, 100.0, flags, 3 },
                new object[] { 8, "gG", "DIN", "10x38", 16.0, 2.0, 32.0, 230.0, 400.0, 120.0, 7, 1 });

            List<FuseOfferMainData> offers = FuseCombinationUnitRuntimeDatabase.ReadFuseOfferData(400, -1);

            Assert.Equal(new object[] { 400.0, 400.0 }, this.provider.LastParameters.Select(p => p.Value).ToArray());
            FuseOfferMainData motorFuse = offers[0];
            Assert.Equal(FuseTypeOf.aM, motorFuse.FuseType);
            Assert.Equal(FuseTechnologyTypeOf.DIN, motorFuse.FuseTechnology);
            Assert.Equal("14x51", motorFuse.FuseSize);
            Assert.Equal(100.0, motorFuse.BreakingCapacity);
            Assert.Equal(new[] { IProtectApplication.CutOffGeneralApplication, IProtectApplication.ProtectMotorApplication },
                         motorFuse.ApplicationTypeDictionary.Keys.OrderBy(key => key.ToString()).ToArray());
            // A flags value of exactly 7 marks the fuse for separate expulsion.
            Assert.True(offers[1].ApplicationTypeDictionary.ContainsKey(IProtectApplication.ExpulsionSeparate));

            // The second read of the same voltage and id comes from the cache.
            this.provider.Result = sql => { throw new InvalidOperationException("queried again"); };
            Assert.Same(offers, FuseCombinationUnitRuntimeDatabase.ReadFuseOfferData(400, -1));
        }

        [Fact]
        public void FuseCarrierOffersHoldTheFusesTheyTakeAndTheirMakingCapacities()
        {
            this.provider.Result = sql =>
            {
                if (sql.Contains("FuseCarrierIcm"))
                {
                    return Table("FuseCarrierId,Designation,Icm,VoltageMin,VoltageMax",
                                 new object[] { 1, "C10", 20.0, 230.0, 400.0 },
                                 new object[] { 1, "C10", 10.0, 401.0, 690.0 });
                }
                if (sql.Contains("FROM FuseCarrierToFuse"))
                {
                    return Table("FuseCarrierId,FuseType,FuseTechnology,FuseSize,VoltageMin,VoltageMax,RatingMin,RatingMax",
                                 new object[] { 1, "gG", "DIN", "10x38", 230.0, 400.0, 2.0, 25.0 },
                                 new object[] { 1, "gG", "DIN", "10x38", 230.0, 400.0, 2.0, 32.0 },
                                 new object[] { 1, "aM", "DIN", "14x51", 401.0, 690.0, 4.0, 50.0 });
                }
                return Table("FuseCarrierId,FuseCarrierRange,FuseCarrierDesignation,FuseTechnology,nbPoles,IntegratedRCD,SeparatedRCD,FuseCarrierRangeDesignation,MarketingOrder,IsInter,IsSect,IsMobil,ApplicationFlags",
                             new object[] { 1, "TeSys", "C10", "DIN", "3P", false, true, "TeSys DF", 2, true, false, false, (int)IProtectApplication.ProtectGeneralApplication },
                             new object[] { 2, "TeSys", "C22", "DIN", "1P", false, true, "TeSys DF", 1, true, false, false, 0 });
            };

            // Carrier 2 takes no fuse, so it has no voltage range and no voltage keeps it.
            FuseCarrierOfferMainData carrier = Assert.Single(FuseCombinationUnitRuntimeDatabase.ReadFuseCarrierOfferDataFilteredByVoltage(400, -1));

            Assert.Equal("C10", carrier.FuseCarrierDesignation);
            Assert.Equal("TeSys DF", carrier.FuseCarrierRangeDesignation);
            Assert.Equal(3, carrier.Polarity.InterruptedPoles);
            Assert.True(carrier.ApplicationTypeDictionary.ContainsKey(IProtectApplication.ProtectGeneralApplication));
            Assert.Equal(230.0, carrier.MinVoltageMin);
            Assert.Equal(690.0, carrier.MaxVoltageMax);
            Assert.Equal(32.0, carrier.MinRatingMax);

            // A repeated fuse and voltage range keeps the larger maximum rating.
            VoltageRatingSizeDictionary fuses = carrier.FuseTypeTechnoSizeVoltageRatingDictionary;
            Assert.Equal(32.0, fuses.FindRatingMax(FuseTypeOf.gG, FuseTechnologyTypeOf.DIN, "10x38", 400));
            Assert.Equal(-1.0, fuses.FindRatingMax(FuseTypeOf.gG, FuseTechnologyTypeOf.DIN, "10x38", 690));
            Assert.Single(fuses.FilterWith(FuseTypeOf.gG, FuseTechnologyTypeOf.DIN, new List<string> { "10x38" }, 400, 32));
            Assert.Empty(fuses.FilterWith(FuseTypeOf.gG, FuseTechnologyTypeOf.DIN, new List<string> { "10x38" }, 400, 40));
            Assert.Empty(fuses.FilterWith(FuseTypeOf.gG, FuseTechnologyTypeOf.DIN, new List<string> { "14x51" }, 500, 40));
            Assert.Single(fuses.FilterWith(FuseTechnologyTypeOf.DIN, new List<string> { "14x51" }, 500, 40));

            // The making capacity is the first one for the voltage that withstands the peak current.
            Assert.Equal(20.0, carrier.FuseCarrierDesignationVoltageIcmDictionary.GetFirstIcmWith(400, 15));
            Assert.Equal(0.0, carrier.FuseCarrierDesignationVoltageIcmDictionary.GetFirstIcmWith(500, 15));
        }

        [Fact]
        public void FuseBusbarIntegrationsAreGroupedPerFuse()
        {
            this.provider.Result = sql => Table("BtsRange,BtsRatingMin,BtsRatingMax,FuseTechnology,FuseSize,FuseType,FuseRatingMax",
                                                new object[] { "KS", 100.0, 250.0, "DIN", "NH00", "gG", 125.0 },
                                                new object[] { "KS", 250.0, 400.0, "DIN", "NH00", "gG", 160.0 },
                                                new object[] { "KN", 40.0, 160.0, "DIN", "10x38", "gG", 32.0 });

            FuseBtsIntegrationDictionary integrations = FuseCombinationUnitRuntimeDatabase.ReadFuseBtsIntegrationInformation();

            Assert.Equal(2, integrations.Count);
            List<FuseBtsIntegration> nh00 = integrations[FuseBtsIntegrationDictionary.BuildFuseBtsIntegrationKey("DIN", "gG", "NH00")];
            Assert.Equal(new[] { 125.0, 160.0 }, nh00.Select(integration => integration.FuseRatingMax).ToArray());
        }

        [Fact]
        public void ManualCableChoiceNarrowsInsulationsAndSectionsByTheChoicesMadeBefore()
        {
            this.provider.Result = sql => Table("InsulationType", new object[] { "Pvc" }, new object[] { "hal90" });

            Assert.Equal(new List<string> { "Pvc", "HepR90" },
                         ManualChoiceCableRuntimeDatabase.ReadManualChoiceInsulation(true, false, true, true, false, false, false));
            Assert.Equal(new object[] { true, true, true, false, false }, this.provider.LastParameters.Select(p => p.Value).ToArray());

            // The PE sections go with the chosen phase and neutral sections and with the PE core.
            this.provider.Result = sql => Table("Size_Earth", new object[] { 16.0 }, new object[] { 25.0 });
            List<string> peSections = ManualChoiceCableRuntimeDatabase.ReadManualChoiceCrossSection(
                CableInsulation.Pvc, CableConductors.PE, true, false, true, true, false, false,
                DistributedConstantConductorCore.Copper, DistributedConstantConductorCore.Copper, DistributedConstantConductorCore.Aluminium, 35, 35, false);

            Assert.Equal(new List<string> { 16.0.ToString(), 25.0.ToString() }, peSections);
            Assert.Contains("SELECT DISTINCT Size_Earth FROM Cable", this.provider.LastCommandText);
            Assert.EndsWith("ORDER BY Size_Earth", this.provider.LastCommandText);
            Assert.Equal(new object[] { true, true, true, false, false, "Pvc", "Copper", "Alu", 35.0, 35.0 },
                         this.provider.LastParameters.Select(p => p.Value).ToArray());
        }

        [Fact]
        public void CapacitorBanksAreReadWithTheirDesignationForTheirEnclosure()
        {
            var table = new DataTable();
            foreach (string column in "CapacitorBatteryId,Frequency,VoltageMin,VoltageMax,Accord,Step,MarketingOrder".Split(','))
            {
                table.Columns.Add(column, typeof(int));
            }
            foreach (string column in "Range,BatteryType,QrDecomposed,CompensationType,CommRefWithoutCB,CommRefWithCB".Split(','))
            {
                table.Columns.Add(column, typeof(string));
            }
            table.Columns.Add("Qr", typeof(double));
            table.Columns.Add("SeparatedEnclosure", typeof(bool));
            table.Rows.Add(4, 50, 380, 415, DBNull.Value, DBNull.Value, 1, "VarSet", "H", "50", "A", "VLVAW1", "VLVAF1", 50.0, true);
            this.provider.Result = sql => table;

            CapacitorSolution capacitor = Assert.Single(CapacitorRuntimeDatabase.GetAllCapacitors);

            Assert.Equal(CapacitorNature.Automatic, capacitor.Nature);
            Assert.Equal(CapacitorType.Comfort, capacitor.Type);
            Assert.Equal(1, capacitor.Gradins);
            Assert.Equal(0, capacitor.Accord);
            Assert.Equal(CapacitorInstallationType.NotIntegrated, capacitor.InstallationType);
            Assert.Equal("VLVAF1", capacitor.CapacitorDesignation);
        }

        [Fact]
        public void ManualSwitchChoiceMatchingSeveralSwitchesIsADataError()
        {
            this.provider.Result = sql => Table("SwitchId,Range", new object[] { 1, "INS" }, new object[] { 2, "INS" });

            DataErrorException error = Assert.Throws<DataErrorException>(() =>
                SwitchRuntimeDatabase.GetManualChoiceSwitchSolutionInformation("INS", "INS100", 100, 3, false, false, false, false, 20));

            Assert.StartsWith("More than one catalogue device matches the manual choice.", error.Message);
            Assert.Contains("designation=[INS100]", error.Message);

            this.provider.Result = sql => Table("SwitchId,Range", new object[] { 1, "INS" });
            Assert.Equal(1, SwitchRuntimeDatabase.GetManualChoiceSwitchSolutionInformation("INS", "INS100", 100, 3, false, false, false, false, 20).Rows.Count);
        }
    }
}
