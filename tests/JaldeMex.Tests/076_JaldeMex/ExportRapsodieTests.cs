namespace JaldeMex.Tests.ExportRapsodie
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ExportRapsodie;
    using JaldeMex.Kernel.ExportRapsodie.Exceptions;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>
    /// What the export writes for each line, and the product codes it reads from the catalogue.
    /// </summary>
    public class ExportRapsodieLineTests
    {
        /// <summary>Opens the exporters' line hooks to the test.</summary>
        private sealed class FileExporter : ExporterRapsodie
        {
            public void Line(StreamWriter file, string key, string val1, string val2)
            {
                this.AddLine(file, key, "C", val1, val2, Guid.Empty);
            }
        }

        private sealed class NeutralExporter : ExporterRapsodieNeutralFile
        {
            public void ExpectRcd(bool applicable)
            {
                this.CheckForRCD = true;
                this.IsPRT_DIFFApplicable = applicable;
            }

            public void Line(string val1, string val2, Guid? id)
            {
                this.AddLine(null, "1", "C", val1, val2, id);
            }
        }

        [Fact]
        public void NoSwitchboardWritesNoFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rapsodie_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var exporter = new ExporterRapsodie();
                exporter.ExportElements(null, folder);
                exporter.ExportElements(new List<NetLVSwitchboard> { null }, folder);

                Assert.Empty(Directory.GetFileSystemEntries(folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FileLinesAreTabSeparatedAndAnEmptyValueIsWrittenMissing()
        {
            var buffer = new MemoryStream();
            using (var file = new StreamWriter(buffer, new UTF8Encoding(false)) { NewLine = "\n" })
            {
                var exporter = new FileExporter();
                exporter.Line(file, "1", "NF", "Q1");
                exporter.Line(file, "1", "GST_ENTR", "");
            }

            Assert.Equal("1\tC\tNF\tQ1\r\n1\tC\tGST_ENTR\tMissing\r\n", Encoding.UTF8.GetString(buffer.ToArray()));
        }

        [Fact]
        public void NeutralLinesCarryTheComponentAndOnlyTheNextDifferentialLineTakesThePreference()
        {
            var exporter = new NeutralExporter();
            exporter.DataDict.Add(string.Empty, new List<string>());
            Guid id = Guid.NewGuid();

            exporter.ExpectRcd(false);
            exporter.Line("PRT_DIFF", "Y", id);
            exporter.Line("PRT_DIFF", "Y", null);
            exporter.ExpectRcd(true);
            exporter.Line("PRT_CAL", "63", id);
            exporter.Line("PRT_DIFF", "N", id);

            Assert.Equal(new[]
            {
                "1\tC\tPRT_DIFF\tN\t" + id + "\r",
                "1\tC\tPRT_DIFF\tY\tNA\r",
                "1\tC\tPRT_CAL\t63\t" + id + "\r",
                "1\tC\tPRT_DIFF\tN\t" + id + "\r"
            }, exporter.DataDict[string.Empty]);
        }

        [Fact]
        public void FailureMessageNamesTheCause()
        {
            var exception = new ExportException("ExportException_Error", ExportExceptionDictionaryAccessor.Instance,
                                                ElectricalPropertyBuilder.Build("disk full"));

            Assert.Contains("disk full", exception.LocalizedMessage.Text);
            Assert.False(string.IsNullOrEmpty(new ExportException("ExportException_SolutionMustBeCalculated",
                                                                  ExportExceptionDictionaryAccessor.Instance).LocalizedMessage.Text));
        }
    }

    /// <summary>The product codes (GST_ENTR, installation, performance) the export reads from the
    /// catalogue, over rows the test supplies.</summary>
    [Collection("RegulationArea")]
    public class ExportRapsodieCatalogueTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = new ElectricalDataApiCatalogueScope();
        private readonly ElectricalDataApiFakeFactory provider = ElectricalDataApiFakeFactory.UseAsCatalogue();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        private sealed class Exporter : ExporterRapsodie
        {
            public string Read(int id, string table, string data, string column = null)
            {
                return this.GetDatabaseData(id, table, data, column);
            }

            public string ReadBreaker(int id, int tripUnitId)
            {
                return this.GetCBDatabaseData(id, tripUnitId, "CBBreaker", "GST_ENTR");
            }
        }

        private static DataTable Table(string column, object value)
        {
            var table = new DataTable();
            table.Columns.Add(column, typeof(string));
            if (value != null)
            {
                table.Rows.Add(value);
            }
            return table;
        }

        [Fact]
        public void ProductCodeIsReadByTheRowIdOfItsTable()
        {
            this.provider.Result = sql => Table("gst_entr", "LV429630");

            Assert.Equal("LV429630", new Exporter().Read(12, "Switch", "gst_entr"));
            Assert.Contains("FROM Switch", this.provider.LastCommandText);
            Assert.Contains("WHERE SwitchId = ?", this.provider.LastCommandText);
            Assert.Equal(new object[] { 12 }, this.provider.LastParameters.Select(p => p.Value).ToArray());

            new Exporter().Read(5, "ModularContactor", "gst_entr", "ModConId");
            Assert.Contains("WHERE ModConId = ?", this.provider.LastCommandText);
        }

        [Fact]
        public void BreakerCodeBindsBreakerThenTripUnitAndMissingRowsGiveNoCode()
        {
            this.provider.Result = sql => Table("GST_ENTR", "NSX100");

            Assert.Equal("NSX100", new Exporter().ReadBreaker(3, 8));
            Assert.Equal(new object[] { 3, 8 }, this.provider.LastParameters.Select(p => p.Value).ToArray());

            this.provider.Result = sql => Table("GST_ENTR", null);
            Assert.Equal(string.Empty, new Exporter().ReadBreaker(3, 8));
            this.provider.Result = sql => Table("gst_entr", DBNull.Value);
            Assert.Equal(string.Empty, new Exporter().Read(12, "Switch", "gst_entr"));
        }
    }
}
