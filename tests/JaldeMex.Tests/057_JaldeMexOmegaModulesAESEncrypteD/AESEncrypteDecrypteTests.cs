namespace JaldeMex.Tests.AESEncrypteDecrypte
{
    using System;
    using System.IO;
    using JaldeMex.Omega.Modules.AESEncrypteDecrypte;
    using Xunit;

    public class AESEncrypteDecrypteTests
    {
        [Fact]
        public void StringWithPasswordComesBack()
        {
            var text = "{\"Server\":\"db01\"} é " + new string('x', 5000);
            var cipher = AESEncrypteDecrypte.EncrypteStringWithPassword(text, "secret");

            Assert.NotEqual(text, cipher);
            Assert.Equal(text, AESEncrypteDecrypte.DecrypteStringWithPassword(cipher, "secret"));
            Assert.Equal(cipher, AESEncrypteDecrypte.EncrypteStringWithPassword(text, "secret"));
            Assert.NotEqual(cipher, AESEncrypteDecrypte.EncrypteStringWithPassword(text, "other"));
        }

        [Fact]
        public void FileComesBack()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            try
            {
                var plain = Path.Combine(dir, "plain.txt");
                var bytes = new byte[10000];
                new Random(1).NextBytes(bytes);
                File.WriteAllBytes(plain, bytes);

                AESEncrypteDecrypte.EncryptFile("0123456789abcdef", "fedcba9876543210", plain, Path.Combine(dir, "c.bin"));
                AESEncrypteDecrypte.DecryptFile("0123456789abcdef", "fedcba9876543210", Path.Combine(dir, "c.bin"), Path.Combine(dir, "back.txt"));

                Assert.NotEqual(bytes, File.ReadAllBytes(Path.Combine(dir, "c.bin")));
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "back.txt")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
