using System;
using System.IO;
using JaldeMex.Omega.Services.AppSettings.CatalogImport;
using Xunit;

namespace JaldeMex.Tests.ServicesAppSettings
{
    public class CatalogImportHelperTests
    {
        // A 7z catalogue: Catalog/{Devices,Loads,Config.txt "Version: 2.3.4"}, ChangeLog.txt,
        // CountryCatalog.json, ETS6/ProductStore/M-0064/p.xml, FirmwareImages/f.bin.
        internal const string CatalogArchive = "N3q8ryccAARki2XQQQEAAAAAAAAiAAAAAAAAAL9Ye+4BACJWZXJzaW9uOiAyLjMuNGRldgpsb2FkCmxvZwp7fQpwCmZ3CgAAAIEzB64P0Hif/J8/R0EFh4ajQDx9FwCOdJWoMT+ivXo6Hphz1ZEtDYrHJ5mz0UzNoGGQPkuSR1lgkYdNMSuyEYHMa94gzdl7rcPqlbms+S3LPyEZ6teae/yjNSTYpZSaaUizS3B9Icn9QMZvDI7eBG88sJGEU3tKVwvG1svQ+4UBecMddI8VVU8yN5r9z5I865+QX8F5QlDdjFdKT3a8AHWHpe4pWF3rCmm4qVbeVoXn4dkYiZZX/el7m4wyUyiXwBI06gYrYtxaVHh5iRt5zY6j3seot58WiW2HVe2Ikk+7c5vJ0M1nF8py+LtcxXuPmOUfiRK2PrFVtzI8tQe3tABPmWgL3SRM1rTyfIdneL3uoN3MfkYAAAAXBicBCYEaAAcLAQABIwMBAQVdABAAAAyC/goBehaogwAA";

        internal static string WriteCatalog(string folder)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "catalog.7z");
            File.WriteAllBytes(path, Convert.FromBase64String(CatalogArchive));
            return path;
        }

        [Fact]
        public void CatalogIsCheckedAndItsVersionRead()
        {
            string path = WriteCatalog(Path.Combine(Path.GetTempPath(), "cat_" + Guid.NewGuid().ToString("N")));
            CatalogImportHelper.CheckCatalogArchiveFile(path);
            Assert.Equal(new Version(2, 3, 4), CatalogImportHelper.GetCatalogVersionFromFile(path));
        }

        [Fact]
        public void IncompleteOrBrokenArchiveIsRejected()
        {
            // The same catalogue without Catalog/Loads.
            var noLoads = new MemoryStream(Convert.FromBase64String("N3q8ryccAAQhOyBZzwAAAAAAAAAiAAAAAAAAAKSXwdIBABhWZXJzaW9uOiAyLjMuNGRldgpsb2cKe30KAAAAgTMHrg/P2W+8D+vqnL82Pf53Qe42XRupowZPNLFtin0ySAy0HUrKwy0DDScIHNdJq8c0bQHibzbQNzwuSeXOufxVGvw4koLzfsp/NEDRzYurZeTroxSkTR7rsc3FarJsflYzscpgjTi442IfP7y9eYuj1AiA7LBCTGOR3Alk11m+fRLsejlBsVjFNd+2U1u62Nyp3HdljzMGtAqvawsx0GLtFd2pg9tRQWeOaCAAAAAXBh0BCYCyAAcLAQABIwMBAQVdABAAAAyBQgoBima7YwAA"));
            Assert.Equal(CatalogImportErrorCode.MissingLoadsDirectory,
                         Assert.Throws<CatalogImportException>(() => CatalogImportHelper.CheckCatalogArchiveFromStream(noLoads)).Code);

            var bytes = new byte[64];
            new Random(1).NextBytes(bytes);
            var ex = Assert.Throws<CatalogImportException>(() => CatalogImportHelper.GetCatalogVersionFromStream(new MemoryStream(bytes)));
            Assert.Equal(CatalogImportErrorCode.CorruptedArchiveFile, ex.Code);
            Assert.Throws<CatalogImportException>(() => CatalogImportHelper.CheckCatalogArchiveFromStream(new MemoryStream(bytes)));
        }
    }
}
