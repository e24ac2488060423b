namespace JaldeMex.Tests.XmlToEacConverter
{
    using System;
    using System.IO;
    using System.Xml;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Project;
    using JaldeMex.CustomerSoftware.LANVELIN.XmlToEacConverterWrapper;
    using JaldeMex.Tests.Ecodial34Compatibility031;
    using Xunit;

    /// <summary>
    /// The converter program, laid out as the wrapper (046) starts it (its binaries in &lt;VersionDirectory&gt;/&lt;engine&gt;/bin,
    /// the kernel's param and db folders beside them), converts a file of the older version into a project file.
    /// </summary>
    [Collection("XmlToEacConverterWrapper config")]
    public class XmlToEacConverterTests : IDisposable
    {
        private readonly string configPath = typeof(Wrapper).Assembly.Location + ".config";
        private readonly string shippedConfig;
        private readonly string dir = Directory.CreateTempSubdirectory().FullName;

        public XmlToEacConverterTests()
        {
            shippedConfig = File.ReadAllText(configPath);
        }

        public void Dispose()
        {
            File.WriteAllText(configPath, shippedConfig);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WrapperRunsTheConverterWhichWritesTheProjectAndTheImportStatus()
        {
            string binaries = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.Combine(dir, "4.1"));
            Directory.CreateSymbolicLink(Path.Combine(dir, "4.1", "bin"), binaries);
            Directory.CreateSymbolicLink(Path.Combine(dir, "4.1", "param"), Path.Combine(binaries, "..", "param"));
            Directory.CreateSymbolicLink(Path.Combine(dir, "4.1", "db"), Path.Combine(binaries, "..", "db"));
            var doc = new XmlDocument();
            doc.LoadXml(shippedConfig);
            var settings = doc.SelectSingleNode("/configuration/applicationSettings/*");
            settings.SelectSingleNode("setting[@name='VersionDirectory']/value").InnerText = dir + "/";
            settings.SelectSingleNode("setting[@name='ConverterPath']/value").InnerText = "/bin/JaldeMex.LANVELIN.XmlToEacConverter";
            // The shipped parameter files are EuropeCenelec's.
            ((XmlElement)settings.SelectSingleNode("//Version[@engine='4.1']")).SetAttribute("regulationArea", "EuropeCenelec");
            doc.Save(configPath);
            string xml = Path.Combine(dir, "plant.xml"), eac = Path.Combine(dir, "plant.eac"), log = Path.Combine(dir, "plant.log");
            File.WriteAllText(xml, Ecodial031Samples.Workshop());

            Assert.Equal(ConversionStatus.Warning, Wrapper.StartConversion("Ecodial Advance Calculation 4.1 FRA", "en-GB", xml, eac, log));

            Assert.True(new FileInfo(eac).Length > 0);
            // The project carries the application's family (0.495), as the application's own files do: marked 0.48, each
            // open in the application ran the 0.48 steps on it.
            using (FileStream stream = File.OpenRead(eac))
            {
                Assert.Equal(0.495, BinSerializer.Load((KernelProjectContext)null, stream).UsedApplicationVersion);
            }
            Assert.Contains("The value PVC is not applicable to Insulation.", File.ReadAllLines(log));
        }
    }
}
