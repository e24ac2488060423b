namespace JaldeMex.Tests.DataModelAccessor
{
    using System.Collections.Generic;
    using System.Globalization;
    using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
    using Xunit;

    public class DataModelAccessorResolveTests
    {
        public class Site { public string Name { get; set; } public string Note { get; set; } }
        public class Project { public Site Site { get; set; } public List<Site> Sites { get; set; } }
        public class Model { public Project Project { get; set; } }

        private static readonly Model model = new Model
        {
            Project = new Project
            {
                Site = new Site { Name = "Plant" },
                Sites = new List<Site> { new Site { Name = "North" }, new Site { Name = "South" } },
            },
        };

        private static object Resolve(IDataReferenceResolver resolver, string path)
        {
            return resolver.Resolve(new DataReference(path, '.'), CultureInfo.InvariantCulture).Content;
        }

        [Fact]
        public void IndexAndCaseInsensitiveNamesResolve()
        {
            Assert.Equal("South", Resolve(new ReflectionResolver(model), "Project.Sites.1.Name"));
            Assert.Equal("Plant", Resolve(new ReflectionResolver(model), "project.site.name"));
        }

        [Fact]
        public void UnresolvableSegmentsThrowWithTheirMessage()
        {
            var resolver = new ReflectionResolver(model);

            var ex = Assert.Throws<UndefinedReferenceException>(() => Resolve(resolver, "Project.Site.Note"));
            Assert.Equal("The property 'Note' of 'Site' is null.", ex.Message);
            ex = Assert.Throws<UndefinedReferenceException>(() => Resolve(resolver, "Project.Size"));
            Assert.Equal("The property 'Size' is not available on 'Project'.", ex.Message);
            Assert.Throws<UndefinedReferenceException>(() => Resolve(resolver, "Project.Site.2"));
            Assert.Throws<UndefinedReferenceException>(() => Resolve(resolver, "Project.Sites.99999999999"));
        }

        [Fact]
        public void SwitchRoutesFirstSegmentToItsResolver()
        {
            var root = new SwitchResolver();
            root.Add("Model", new ReflectionResolver(model));

            Assert.Equal("North", Resolve(root, "Model.Project.Sites.0.Name"));
            var ex = Assert.Throws<UndefinedReferenceException>(() => Resolve(root, "Other.Project"));
            Assert.Equal("Unable to resolve 'Other'.", ex.Message);
            Assert.Throws<System.ArgumentException>(() => root.Add("Model", new ReflectionResolver(model)));
        }
    }
}
