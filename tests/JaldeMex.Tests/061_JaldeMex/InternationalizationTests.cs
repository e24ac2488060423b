namespace JaldeMex.Tests.Internationalization
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Resources;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using Xunit;

    public class InternationalizationGlobalObjectTests
    {
        [Fact]
        public void ValueByCultureElseDefault()
        {
            var text = new GlobalObject<string>(new CultureInfo("en"), "door");
            text.Add(new CultureInfo("fr"), "porte");

            Assert.Equal("porte", text[new CultureInfo("fr")]);
            Assert.Equal("porte", text[new CultureInfo("fr-CA")]);
            Assert.Equal("door", text[new CultureInfo("de-DE")]);
            Assert.Throws<ArgumentException>(() => text.Add(new CultureInfo("fr"), "huis"));

            var count = new GlobalObject<int>(new CultureInfo("en"), 5);
            count.Add(new CultureInfo("fr"), 0);
            Assert.Equal(0, count[new CultureInfo("fr")]);
        }

        [Fact]
        public void CompareToOrdersByDefaultAndRejectsOtherTypes()
        {
            var a = new GlobalObject<int>(CultureInfo.InvariantCulture, 1);
            var b = new GlobalObject<int>(new CultureInfo("fr"), 2);

            Assert.True(a < b);
            Assert.True(a == new GlobalObject<int>(new CultureInfo("de"), 1));
            var ex = Assert.Throws<ArgumentException>(() => a.CompareTo("1"));
            Assert.Equal("Argument must be of type GlobalObject<T>.", ex.Message);
        }
    }

    public class InternationalizationFormattedStringTests
    {
        [Fact]
        public void FormatsPerCultureWithGlobalArgumentsAndCommentsRemoved()
        {
            var format = new GlobalObject<string>(CultureInfo.InvariantCulture, "{length=0} m of {cable=1}");
            format.Add(new CultureInfo("fr"), "{length=0} m de {cable=1}");
            var cable = new GlobalObject<string>(CultureInfo.InvariantCulture, "cable");
            cable.Add(new CultureInfo("fr"), "câble");
            var text = new FormattedString(format, new object[] { 1.5, cable });

            Assert.Equal("1,5 m de câble", text[new CultureInfo("fr")]);
            Assert.Equal("1.5 m of cable", text.Default);
        }
    }

    public class InternationalizationGlobalFileInfoTests
    {
        [Fact]
        public void CultureFolderCopyElseBaseFile()
        {
            var dir = Directory.CreateTempSubdirectory();
            try
            {
                File.WriteAllText(Path.Combine(dir.FullName, "help.txt"), "base");
                Directory.CreateDirectory(Path.Combine(dir.FullName, "fr-FR"));
                File.WriteAllText(Path.Combine(dir.FullName, "fr-FR", "help.txt"), "fr");

                var file = new GlobalFileInfo("help.txt", dir);

                Assert.Equal(Path.Combine(dir.FullName, "fr-FR", "help.txt"), file[new CultureInfo("fr-FR")].FullName);
                Assert.Equal(Path.Combine(dir.FullName, "help.txt"), file[new CultureInfo("it-IT")].FullName);
                Assert.Equal(0, file.CompareTo(new GlobalFileInfo("help.txt", dir)));
            }
            finally
            {
                dir.Delete(true);
            }
        }
    }

    public class InternationalizationResourceBasedStringsTests
    {
        [Fact]
        public void EntryReadsResourceAndMissingIdIsNull()
        {
            var manager = new ResourceManager("JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization.ExceptionMessage", typeof(GlobalObject<>).Assembly);
            var strings = new ResourceBasedStrings(manager);

            Assert.Equal("Argument must be of type GlobalObject<T>.", strings["CompareToArgumentException"].Default);
            Assert.Null(strings["NoSuchId"]);
        }
    }
}
