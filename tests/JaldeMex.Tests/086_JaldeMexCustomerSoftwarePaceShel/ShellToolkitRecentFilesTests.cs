namespace JaldeMex.Tests.ShellToolkit
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Xml.Serialization;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Services;
    using Xunit;

    /// <summary>
    /// The recent-files list is one shared instance that saves itself in the background, so its tests
    /// run one after another in this class, each in a folder of its own.
    /// </summary>
    public class ShellToolkitRecentFilesTests : IDisposable
    {
        private readonly RecentFilesManager manager = RecentFilesManager.Instance;
        private readonly DirectoryInfo folder = new DirectoryInfo(Path.Combine(Path.GetTempPath(), "ShellToolkitRecent" + Guid.NewGuid().ToString("N")));

        public ShellToolkitRecentFilesTests()
        {
            manager.CurrentDirectory = folder;
            manager.Clear();
        }

        public void Dispose()
        {
            if (folder.Exists)
            {
                folder.Delete(true);
            }
        }

        private static string PathOf(string name)
        {
            return Path.Combine(Path.GetTempPath(), name + ".xps");
        }

        private List<string> Listed()
        {
            return manager.Files.Select(f => f.FullName).ToList();
        }

        private string SavedFile
        {
            get { return Path.Combine(folder.FullName, manager.FileName); }
        }

        /// <summary>Waits for the background saves to write the expected list.</summary>
        private List<string> WaitForSaved(List<string> expected)
        {
            var serializer = new XmlSerializer(typeof(List<string>));
            var watch = Stopwatch.StartNew();
            List<string> saved = null;
            while (watch.ElapsedMilliseconds < 5000)
            {
                try
                {
                    using (var reader = new StreamReader(SavedFile))
                    {
                        saved = (List<string>)serializer.Deserialize(reader);
                    }

                    if (saved.SequenceEqual(expected))
                    {
                        break;
                    }
                }
                catch (IOException)
                {
                }
                catch (InvalidOperationException)
                {
                }

                Thread.Sleep(20);
            }

            return saved;
        }

        [Fact]
        public void AddPutsNewestFirstMovesKnownPathsAndDropsTheOldestAtTheLimit()
        {
            manager.MaximumOfFiles = 3;
            manager.Add(new FileInfo(PathOf("a")));
            manager.Add(new FileInfo(PathOf("b")));
            manager.Add(new FileInfo(PathOf("c")));
            Assert.Equal(new[] { PathOf("c"), PathOf("b"), PathOf("a") }, Listed());

            // Another object for a listed path moves that entry to the front, without a duplicate.
            manager.Add(new FileInfo(PathOf("a")));
            Assert.Equal(new[] { PathOf("a"), PathOf("c"), PathOf("b") }, Listed());

            manager.Add(new FileInfo(PathOf("d")));
            Assert.Equal(new[] { PathOf("d"), PathOf("a"), PathOf("c") }, Listed());

            manager.Remove(new FileInfo(PathOf("a")));
            manager.Remove(new FileInfo(PathOf("unknown")));
            Assert.Equal(new[] { PathOf("d"), PathOf("c") }, Listed());
            Assert.Equal(Listed(), WaitForSaved(Listed()));
        }

        [Fact]
        public void LoweringTheLimitDropsTheOldestAndSaves()
        {
            manager.MaximumOfFiles = 10;
            foreach (string name in new[] { "a", "b", "c", "d" })
            {
                manager.Add(new FileInfo(PathOf(name)));
            }

            manager.MaximumOfFiles = 2;
            Assert.Equal(new[] { PathOf("d"), PathOf("c") }, Listed());
            Assert.Equal(Listed(), WaitForSaved(Listed()));
        }

        [Fact]
        public void AddAfterLoadingMoreThanTheLimitCutsTheListToTheLimit()
        {
            manager.MaximumOfFiles = 2;
            folder.Create();
            using (var writer = new StreamWriter(SavedFile, false))
            {
                new XmlSerializer(typeof(List<string>)).Serialize(writer, new List<string> { PathOf("a"), PathOf("b"), PathOf("c") });
            }

            manager.Load();
            manager.Add(new FileInfo(PathOf("d")));
            Assert.Equal(new[] { PathOf("d"), PathOf("a") }, Listed());
            Assert.Equal(Listed(), WaitForSaved(Listed()));
        }

        [Fact]
        public void LoadReadsTheSavedListSkipsRepeatsAndKeepsTheListOnABadFile()
        {
            // Written by hand: a background save still in flight would write the current list over it.
            manager.MaximumOfFiles = 10;
            var saved = new List<string> { PathOf("a"), PathOf("b") };
            var serializer = new XmlSerializer(typeof(List<string>));
            folder.Create();
            using (var writer = new StreamWriter(SavedFile, false))
            {
                serializer.Serialize(writer, saved);
            }

            manager.Load();
            Assert.Equal(saved, Listed());

            // A path listed twice is loaded once, and removing the entry after it removes that one.
            using (var writer = new StreamWriter(SavedFile, false))
            {
                serializer.Serialize(writer, new List<string> { PathOf("x"), PathOf("x"), PathOf("y") });
            }

            manager.Load();
            Assert.Equal(new[] { PathOf("x"), PathOf("y") }, Listed());
            manager.Remove(new FileInfo(PathOf("y")));
            Assert.Equal(new[] { PathOf("x") }, Listed());
            Assert.Equal(Listed(), WaitForSaved(Listed()));

            File.WriteAllText(SavedFile, "<not a list");
            manager.Load();
            Assert.Equal(new[] { PathOf("x") }, Listed());
        }
    }
}
