namespace JaldeMex.Tests.UserDataManagement
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;
    using System.Threading.Tasks;
    using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;
    using Xunit;

    [Serializable]
    public class UserDataManagementSample
    {
        public string Name;
        public List<int> Values;
    }

    public class UserDataManagementTests : IDisposable
    {
        private readonly UserData data = new UserData(Environment.SpecialFolder.LocalApplicationData, "JaldeMexTests" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            data.Directory.Delete(true);
        }

        [Fact]
        public void PerUserAndSharedFolders()
        {
            Assert.Equal(UserDataAccessType.Private, data.Type);
            Assert.True(data.Directory.Exists);
            var shared = UserData.GetSharedData(true, false);
            Assert.Equal(UserDataAccessType.Public, shared.Type);
            Assert.Equal("Common", shared.Directory.Name);
            Assert.Equal(shared.Directory.Parent.FullName, data.Directory.Parent.FullName);

            var sub = data.CreateSubUserData("Projects");
            Assert.True(data.Contains("Projects"));
            Assert.Equal(sub.Directory.FullName, data["Projects"].Directory.FullName);
            Assert.Null(data["Missing"]);
        }

        [Fact]
        public void StoredValueComesBackPlainOrSecured()
        {
            var sample = new UserDataManagementSample { Name = "site", Values = new List<int> { 1, 2 } };

            Assert.True(data.Store("plain", sample, false));
            Assert.True(data.Store("secret", sample, true, false));
            Assert.False(data.Store("plain", new UserDataManagementSample { Name = "other" }, false));

            Assert.Equal(new[] { 1, 2 }, data.Retrieve<UserDataManagementSample>("plain").Values);
            Assert.Equal("site", data.Retrieve<UserDataManagementSample>("secret").Name);
            Assert.True(File.Exists(Path.Combine(data.Directory.FullName, "secret.susd")));
            Assert.Throws<KeyNotFoundException>(() => data.Retrieve<UserDataManagementSample>("none"));
        }

        [Fact]
        public void KeysAreSearchedAndRemoved()
        {
            data.Store("alpha", 1, false);
            data.Store("beta", 2, true, false);
            data.Store("alphabet", 3, false);

            Assert.Equal(new[] { "alpha", "alphabet" }, Sorted(data.GetKeys("alpha", SearchOperator.StartsWith)));
            Assert.Equal(new[] { "alphabet", "beta" }, Sorted(data.GetKeys("bet", SearchOperator.Contains)));
            Assert.True(data.Remove("beta"));
            Assert.False(data.ContainsKey("beta"));
            Assert.Throws<FormatException>(() => data.ContainsKey("a" + Path.DirectorySeparatorChar + "b"));
        }

        [Fact]
        public void StoredFileIsRetrievedUnderItsName()
        {
            var source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(source, "cable list");
            try
            {
                var file = new FileInfo(source);
                Assert.True(data.StoreFile(file, true, false));
                Assert.False(data.StoreFile(file, false));

                var retrieved = data.RetrieveFile(file.Name);
                Assert.Equal(file.Name, retrieved.Name);
                Assert.Equal("cable list", File.ReadAllText(retrieved.FullName));
                Assert.Equal(EncryptionManagement.ComputeHashCode(source), EncryptionManagement.ComputeHashCode(retrieved.FullName));

                Assert.True(data.StoreFile(file, true));
                Assert.False(File.Exists(Path.Combine(data.Directory.FullName, file.Name + ".susd")));
                using (new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.None))
                    Assert.ThrowsAny<IOException>(() => data.StoreFile(file, true));
                Assert.True(Task.Run(() => data.StoreFile(file, true)).Wait(5000));
            }
            finally
            {
                File.Delete(source);
            }
        }

        [Fact]
        public void FailedDecryptionLeavesFilesFree()
        {
            var source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            var target = source + ".out";
            File.WriteAllText(source, "not encrypted");
            Assert.ThrowsAny<CryptographicException>(() => EncryptionManagement.DecryptFile(source, target));
            new FileStream(source, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            new FileStream(target, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            File.Delete(source);
            File.Delete(target);
        }

        [Fact]
        public void SubKeyJoinsWithSeparatorAndInvalidKeysFail()
        {
            Assert.Equal(Path.Combine("root", "child"), new UserDataKey("root").CreateSubKey("child").ToString());
            Assert.Equal(Path.Combine("root", "child"), new UserDataKey("root").CreateSubKey(Path.DirectorySeparatorChar + "child").ToString());
            Assert.Throws<FormatException>(() => new UserDataKey("  "));
            Assert.Throws<FormatException>(() => new UserDataKey(new string('k', 256)));
        }

        private static List<string> Sorted(IList<string> keys)
        {
            var list = new List<string>(keys);
            list.Sort(StringComparer.Ordinal);
            return list;
        }
    }
}
