namespace JaldeMex.Tests.ExternalResourceManager
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using Xunit;

    /// <summary>A text resource as a caller of the library hands it in: its content is a string held in memory.</summary>
    public class ExternalResourceManagerTextResource : AbstractExternalResource, ITextResource
    {
        private readonly string text;

        public ExternalResourceManagerTextResource(string id, string type, string text)
            : base(id, new NeutralObject<string>(id), type)
        {
            this.text = text;
        }

        public override bool IsAvailable { get { return true; } }
        public override bool IsLocal { get { return true; } }
        public override ExternalResourceAccessors AvailableAccessors { get { return ExternalResourceAccessors.Content; } }
        string ITextResource.Read() { return text; }
        public override object Read() { return text; }
    }

    public class ExternalResourceManagerTests
    {
        private static readonly CultureInfo En = new CultureInfo("en");
        private static readonly CultureInfo EnCa = new CultureInfo("en-CA");

        private static MutableExternalResourceManager CreateManager()
        {
            var manager = new MutableExternalResourceManager();
            var a = manager.CreateSet("A", En);
            a.Add(new ExternalResourceManagerTextResource("help", "text/plain", "Help"));
            a.Add(new ExternalResourceManagerTextResource("logo", "image/png", "logo.png"));
            manager.CreateSet("A", EnCa).Add(new ExternalResourceManagerTextResource("help", "text/plain", "Help, eh"));
            manager.CreateSet("B", En).Add(new ExternalResourceManagerTextResource("about", "text/xml", "<about/>"));
            manager.CreateSet("C", EnCa);
            return manager;
        }

        [Fact]
        public void GetResourceSetFallsBackToParentCultureOnlyWhenAsked()
        {
            var manager = CreateManager();

            Assert.Same(EnCa, manager.GetResourceSet("A", EnCa, false).Culture);
            Assert.Null(manager.GetResourceSet("B", EnCa, false));
            Assert.Equal("<about/>", manager.GetResourceSet("B", EnCa, true)["text/xml"].Read());
            Assert.Null(manager.GetResourceSet("B", new CultureInfo("fr-FR"), true));
            Assert.Null(manager.GetResourceSet("Z", En, true));
        }

        [Fact]
        public void MergeTakesEachResourceFromTheClosestCulture()
        {
            var merged = CreateManager().MergeResourceSets("A", EnCa);

            Assert.Equal(EnCa, merged.Culture);
            Assert.Equal("Help, eh", ((ITextResource)merged["text/plain"]).Read());
            Assert.Equal("logo.png", merged["image/png"].Read());
            Assert.Null(CreateManager().MergeResourceSets("B", new CultureInfo("de")));
        }

        [Fact]
        public void SetsOfACultureComeFromTheClosestCulturePerId()
        {
            var manager = CreateManager();

            Assert.Equal(new[] { "A", "B", "C" }, Sorted(manager.GetMergedResourceSetIds(EnCa)));
            var sets = new List<IExternalResourceSet>(manager.GetResourceSets(EnCa, true));
            Assert.Equal(3, sets.Count);
            Assert.Equal(EnCa, sets.Find(s => s.Id == "A").Culture);
            Assert.Equal(2, manager.GetResourceSets(EnCa, false).Count);
            Assert.Equal(4, new List<IExternalResourceSet>(manager).Count);
        }

        [Fact]
        public void DuplicatesAndChangesAfterLockAreRejected()
        {
            var manager = CreateManager();

            var ex = Assert.Throws<ArgumentException>(() => manager.CreateSet("A", En));
            Assert.StartsWith("Key already exists in the enclosing container", ex.Message);
            var set = manager.CreateSet("D", En);
            set.Add(new ExternalResourceManagerTextResource("r", "text/plain", "1"));
            ex = Assert.Throws<ArgumentException>(() => set.Add(new ExternalResourceManagerTextResource("s", "text/plain", "2")));
            Assert.Equal("Duplicate resource type: text/plain", ex.Message);

            Assert.True(manager.RemoveSet("D", En));
            Assert.Null(manager.GetResourceSet("D", En, false));

            manager.Lock();
            Assert.Throws<InvalidOperationException>(() => manager.CreateSet("E", En));
            Assert.Throws<InvalidOperationException>(() => set.Remove("text/plain"));
        }

        [Fact]
        public void RemovingAnUnknownPairFailsAndRenamingALockedSetIsRefused()
        {
            var manager = CreateManager();
            var set = manager.CreateSet("D", En);

            Assert.False(manager.RemoveSet("B", EnCa));

            manager.Lock();
            Assert.Throws<InvalidOperationException>(() => set.Name = new NeutralObject<string>("D"));
        }

        private static List<string> Sorted(ICollection<string> items)
        {
            var list = new List<string>(items);
            list.Sort(StringComparer.Ordinal);
            return list;
        }
    }
}
