namespace JaldeMex.Tests.ShellToolkit
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input.ResourcesView.ViewModel;
    using Xunit;

    /// <summary>A resource as the program hands it in: a local file or a remote address.</summary>
    public class ShellToolkitFileResource : AbstractExternalResource
    {
        private readonly string location;
        private readonly bool isLocal;
        private readonly bool isAvailable;

        public ShellToolkitFileResource(string type, string location, bool isLocal, bool isAvailable)
            : base(location, new NeutralObject<string>(location), type)
        {
            this.location = location;
            this.isLocal = isLocal;
            this.isAvailable = isAvailable;
        }

        public override bool IsAvailable { get { return isAvailable; } }
        public override bool IsLocal { get { return isLocal; } }
        public override ExternalResourceAccessors AvailableAccessors { get { return ExternalResourceAccessors.File; } }
        public override FileInfo GetFile() { return new FileInfo(location); }
        public override Uri GetUri() { return new Uri(location); }
    }

    public class ShellToolkitResourcesViewTests : IDisposable
    {
        private static readonly CultureInfo En = new CultureInfo("en");
        private readonly CultureInfo previousCulture = CultureInfo.CurrentUICulture;
        private readonly string document = Path.Combine(Path.GetTempPath(), "ShellToolkitGuide" + Guid.NewGuid().ToString("N") + ".pdf");

        public ShellToolkitResourcesViewTests()
        {
            CultureInfo.CurrentUICulture = En;
            File.WriteAllText(document, "%PDF");
        }

        public void Dispose()
        {
            CultureInfo.CurrentUICulture = previousCulture;
            File.Delete(document);
        }

        private IExternalResourceManager CreateManager()
        {
            var manager = new MutableExternalResourceManager();
            var guide = manager.CreateSet("GUIDE", En);
            guide.Name = new NeutralObject<string>("Guide");
            guide.Comment = new NeutralObject<string>("User guide");
            guide.Add(new ShellToolkitFileResource("application/pdf", document, true, true));
            guide.Add(new ShellToolkitFileResource("text/html", "http://localhost/guide.html", false, false));
            var site = manager.CreateSet("SITE", En);
            site.Name = new NeutralObject<string>("Site");
            site.Add(new ShellToolkitFileResource("text/x/html", "http://localhost/site.html", false, true));
            var picture = manager.CreateSet("Picture", En);
            picture.Name = new NeutralObject<string>("Photo");
            picture.Add(new ShellToolkitFileResource("image/png", Path.Combine(Path.GetTempPath(), "photo.png"), true, true));
            return manager;
        }

        [Fact]
        public void ListsTheAvailableResourcesNamedAfterTheirSetAndOpensOnlyExistingFiles()
        {
            var resources = new ResourcesViewModel(CreateManager()).Resources.OrderBy(r => r.Name).ToList();

            // The unavailable HTML page is left out.
            Assert.Equal(new[] { "Guide (pdf)", "Photo (png)", "Site (text/x/html)" }, resources.Select(r => r.Name));

            var guide = resources[0];
            Assert.Equal("User guide", guide.Description);
            Assert.Equal(document, guide.Path);
            Assert.True(guide.OpenCommand.CanExecute(null));
            File.Delete(document);
            Assert.False(guide.OpenCommand.CanExecute(null));

            // A remote resource keeps its address, and a set without comment is described by its name.
            var site = resources[2];
            Assert.Equal("http://localhost/site.html", site.Path);
            Assert.Equal("Site", site.Description);
            Assert.False(site.OpenCommand.CanExecute(null));
        }

        [Fact]
        public void PicturesAreLeftOutWhenAsked()
        {
            var resources = new ResourcesViewModel(CreateManager(), false).Resources;

            Assert.Equal(new[] { "Guide (pdf)", "Site (text/x/html)" }, resources.Select(r => r.Name).OrderBy(n => n));
            Assert.Throws<ArgumentNullException>(() => new ResourcesViewModel(null));
        }
    }
}
