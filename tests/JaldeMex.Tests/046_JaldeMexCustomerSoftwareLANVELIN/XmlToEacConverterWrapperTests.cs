namespace JaldeMex.Tests.XmlToEacConverterWrapper
{
    using System;
    using System.IO;
    using System.Xml;
    using JaldeMex.CustomerSoftware.LANVELIN.XmlToEacConverterWrapper;
    using Xunit;

    /// <summary>
    /// The wrapper reads its settings from its own .dll.config on every call: each test points them at a temp folder
    /// holding a small shell script that stands in for the converter, and puts the shipped file back afterwards.
    /// </summary>
    [Collection("XmlToEacConverterWrapper config")]
    public class XmlToEacConverterWrapperTests : IDisposable
    {
        private const string Version = "Ecodial Advance Calculation 4.1 FRA";
        private readonly string configPath = typeof(Wrapper).Assembly.Location + ".config";
        private readonly string shippedConfig;
        private readonly string dir = Directory.CreateTempSubdirectory().FullName;

        public XmlToEacConverterWrapperTests()
        {
            shippedConfig = File.ReadAllText(configPath);
        }

        public void Dispose()
        {
            File.WriteAllText(configPath, shippedConfig);
            Directory.Delete(dir, true);
        }

        private void Configure(bool stubMode, string converterScript)
        {
            var doc = new XmlDocument();
            doc.LoadXml(shippedConfig);
            var settings = doc.SelectSingleNode("/configuration/applicationSettings/*");
            settings.SelectSingleNode("setting[@name='VersionDirectory']/value").InnerText = dir + "/";
            settings.SelectSingleNode("setting[@name='ConverterPath']/value").InnerText = "/bin/convert.sh";
            settings.SelectSingleNode("setting[@name='StubMode']/value").InnerText = stubMode.ToString();
            doc.Save(configPath);
            if (converterScript != null)
            {
                var script = Path.Combine(dir, "4.1", "bin", "convert.sh");
                Directory.CreateDirectory(Path.GetDirectoryName(script));
                File.WriteAllText(script, "#!/bin/sh\n" + converterScript);
                File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            }
        }

        private ConversionStatus Convert()
        {
            return Wrapper.StartConversion(Version, "en-GB", Path.Combine(dir, "in put.xml"), Path.Combine(dir, "out.eac"), Path.Combine(dir, "log.txt"));
        }

        [Fact]
        public void VersionsComeWithTheirLanguages()
        {
            var versions = Wrapper.VersionLanguages;

            Assert.Equal(3, versions.Count);
            Assert.Equal(new[] { "fr-CA", "en-GB" }, versions["Ecodial Advance Calculation 4.0 BE"].Languages);
        }

        [Fact]
        public void ConverterRunsWithArgumentsAndItsLogGivesTheStatus()
        {
            Configure(false, "for a in \"$@\"; do case \"$a\" in -logPath=*) log=\"${a#-logPath=}\";; esac; done\n"
                + "printf 'Warning\\n%s\\n' \"$*\" > \"$log\"\n");

            Assert.Equal(ConversionStatus.Warning, Convert());
            var args = File.ReadAllLines(Path.Combine(dir, "log.txt"))[1];
            Assert.Contains("-culture=en-GB -regulationArea=FranceNfc -xmlFile=" + Path.Combine(dir, "in put.xml") + " -eacFile=", args);
        }

        [Fact]
        public void UnreadableStatusIsAnErrorAndMissingConverterAParameterError()
        {
            Configure(false, "for a in \"$@\"; do case \"$a\" in -logPath=*) echo Done > \"${a#-logPath=}\";; esac; done\n");
            Assert.Equal(ConversionStatus.Error, Convert());

            File.WriteAllText(configPath, shippedConfig);
            Assert.Equal(ConversionStatus.ParameterError, Convert());
        }

        [Fact]
        public void StubModeWritesOkLogAndFakeEac()
        {
            Configure(true, null);

            Assert.Equal(ConversionStatus.Ok, Convert());
            Assert.Equal("Ok", File.ReadAllLines(Path.Combine(dir, "log.txt"))[0]);
            Assert.Equal("Fake EAC", File.ReadAllText(Path.Combine(dir, "out.eac")).Trim());
        }
    }
}
