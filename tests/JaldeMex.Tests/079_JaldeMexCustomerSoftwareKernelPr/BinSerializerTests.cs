namespace JaldeMex.Tests.KernelProject
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Resources;
    using System.Runtime.Serialization;

    using JaldeMex.CustomerSoftware.Kernel.Project;
    using JaldeMex.CustomerSoftware.Kernel.Project.Exceptions;
    using Xunit;

    public class ProjectBinSerializerTests
    {
        [Serializable]
        public class ProjectTestNode
        {
            public string Name;
            public double Power;
            public ProjectTestNode Upstream;
            public List<ProjectTestNode> Downstream = new List<ProjectTestNode>();
        }

        [Serializable]
        public class ProjectTestOwner
        {
            public Type OwnerType;
            public event EventHandler Changed;
            public int Calls;

            public void Raise()
            {
                this.Changed(this, EventArgs.Empty);
            }

            public void Count(object sender, EventArgs e)
            {
                this.Calls++;
            }

            public static void CountStatic(object sender, EventArgs e)
            {
                ((ProjectTestOwner)sender).Calls += 10;
            }
        }

        /// <summary>A component that reads its texts in the user's language when it is loaded (as the kernel's value lists do).</summary>
        [Serializable]
        public class ProjectTestLabelled
        {
            [NonSerialized]
            public string Label;

            [OnDeserialized]
            private void ReadLabel(StreamingContext context)
            {
                // A resource manager of its own looks for the language's texts assembly afresh.
                this.Label = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.Project.Exceptions.PersistenceObjectException", typeof(BinSerializer).Assembly)
                    .GetString("PersistenceObject.FileNotFound", new CultureInfo("fr-CA"));
            }
        }

        public class ProjectTestNotSerializable
        {
            public void Count(object sender, EventArgs e)
            {
            }
        }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ProjectTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ProjectPathIsCheckedBeforeOpenAndSave()
        {
            string folder = NewFolder();
            string project = Path.Combine(folder, "network.eac");
            string other = Path.Combine(folder, "network.txt");
            File.WriteAllText(project, "x");
            File.WriteAllText(other, "x");

            Assert.True(BinSerializer.CheckIfFileProjectOk(project, false));
            Assert.True(BinSerializer.CheckIfFileProjectOk(Path.Combine(folder, "new.eac"), true));
            // The save dialog keeps a name typed with ".EAC" (it compares the extension ignoring case), so the open takes it.
            File.WriteAllText(Path.Combine(folder, "SAVED.EAC"), "x");
            Assert.True(BinSerializer.CheckIfFileProjectOk(Path.Combine(folder, "SAVED.EAC"), false));

            PersistenceObjectException wrongExtension = Assert.Throws<PersistenceObjectException>(() => BinSerializer.CheckIfFileProjectOk(other, false));
            Assert.Equal("PersistenceObject.UnknownFileExtension", wrongExtension.LocalizedMessage.Identifier);
            Assert.Equal("The file " + other + " is not a project file (.eac).", wrongExtension.Message);

            PersistenceObjectException missing = Assert.Throws<PersistenceObjectException>(() => BinSerializer.CheckIfFileProjectOk(Path.Combine(folder, "gone.eac"), false));
            Assert.Equal("PersistenceObject.FileNotFound", missing.LocalizedMessage.Identifier);

            new FileInfo(project).IsReadOnly = true;
            PersistenceObjectException readOnly = Assert.Throws<PersistenceObjectException>(() => BinSerializer.CheckIfFileProjectOk(project, true));
            Assert.Equal("PersistenceObject.FileIsReadOnlyActionSave", readOnly.LocalizedMessage.Identifier);
            new FileInfo(project).IsReadOnly = false;
        }

        [Fact]
        public void SavedGraphLoadsBackPastTheObjectsBeforeIt()
        {
            ProjectTestNode source = new ProjectTestNode { Name = "TR1", Power = 630 };
            ProjectTestNode feeder = new ProjectTestNode { Name = "Q1", Power = 250, Upstream = source };
            source.Downstream.Add(feeder);

            MemoryStream stream = new MemoryStream();
            Assert.True(BinSerializer.Save("settings", stream));
            Assert.True(BinSerializer.Save(source, stream));
            stream.Position = 0;

            ProjectTestNode loaded = BinSerializer.Load<ProjectTestNode>(null, stream);

            Assert.Equal("TR1", loaded.Name);
            Assert.Equal(630, loaded.Power);
            ProjectTestNode loadedFeeder = Assert.Single(loaded.Downstream);
            Assert.Equal("Q1", loadedFeeder.Name);
            Assert.Same(loaded, loadedFeeder.Upstream);
        }

        [Fact]
        public void SavedComponentReadsItsTextsInTheUsersLanguageWhenLoaded()
        {
            MemoryStream stream = new MemoryStream();
            Assert.True(BinSerializer.Save(new ProjectTestLabelled(), stream));
            stream.Position = 0;

            // No French texts are shipped: the lookup falls back to the neutral ones.
            Assert.StartsWith("The file {0}", BinSerializer.Load<ProjectTestLabelled>(null, stream).Label);
        }

        [Fact]
        public void SavedGraphKeepsItsTypesAndTheHandlersOfSerializableTargets()
        {
            ProjectTestOwner owner = new ProjectTestOwner { OwnerType = typeof(ProjectTestNode) };
            ProjectTestOwner listener = new ProjectTestOwner();
            owner.Changed += listener.Count;
            owner.Changed += ProjectTestOwner.CountStatic;

            MemoryStream stream = new MemoryStream();
            Assert.True(BinSerializer.Save(new object[] { owner, listener }, stream));
            stream.Position = 0;
            object[] loaded = BinSerializer.Load<object[]>(null, stream);

            ProjectTestOwner loadedOwner = (ProjectTestOwner)loaded[0];
            ProjectTestOwner loadedListener = (ProjectTestOwner)loaded[1];
            Assert.Same(typeof(ProjectTestNode), loadedOwner.OwnerType);
            loadedOwner.Raise();
            // Both handlers come back, in order, the instance one on the loaded listener.
            Assert.Equal(1, loadedListener.Calls);
            Assert.Equal(10, loadedOwner.Calls);
            Assert.Equal(0, listener.Calls);

            // A handler whose target is not serializable fails the save, as it always did.
            owner.Changed += new ProjectTestNotSerializable().Count;
            Assert.Throws<SerializationException>(() => BinSerializer.Save(owner, new MemoryStream()));
        }

        [Fact]
        public void DamagedStreamFailsWithALocalizedLoadError()
        {
            MemoryStream stream = new MemoryStream(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });

            PersistenceObjectException exception = Assert.Throws<PersistenceObjectException>(() => BinSerializer.Load<ProjectTestNode>(null, stream));

            Assert.Equal("PersistenceObject.LoadSerializationFailed", exception.LocalizedMessage.Identifier);
            Assert.StartsWith("The project could not be loaded: ", exception.Message);

            // A graph holding a type that no project is written with fails the same way.
            MemoryStream foreign = new MemoryStream();
            Assert.True(BinSerializer.Save(new object[] { new ProjectTestNode(), new Version(2, 1) }, foreign));
            foreign.Position = 0;
            exception = Assert.Throws<PersistenceObjectException>(() => BinSerializer.Load<object[]>(null, foreign));
            Assert.Equal("PersistenceObject.LoadSerializationFailed", exception.LocalizedMessage.Identifier);
        }
    }
}
