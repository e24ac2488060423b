namespace JaldeMex.Tests.CompositeApplication
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Reflection.Metadata;
    using System.Reflection.PortableExecutable;
    using System.Xml.Linq;
    using JaldeMex.CustomerSoftware.Pace.Shell.Model;
    using Xunit;

    /// <summary>
    /// The shell's task layout as the application ships it. UserTaskManager.Load makes WPF views, so the test
    /// runs its schema check and follows each view's fullName to its type the way Load does.
    /// </summary>
    public class TaskLayoutTests
    {
        private static readonly string LayoutFile = Path.Combine(AppContext.BaseDirectory, "047_JaldeMex", "ModulesConfiguration.xml");

        /// <summary>The types of the assembly that have a public constructor without parameters, by full name.</summary>
        private static string[] ConstructibleTypes(string assemblyName)
        {
            using (var pe = new PEReader(File.OpenRead(Path.Combine(AppContext.BaseDirectory, assemblyName + ".dll"))))
            {
                MetadataReader reader = pe.GetMetadataReader();
                return reader.TypeDefinitions.Select(reader.GetTypeDefinition)
                    .Where(type => type.GetMethods().Select(reader.GetMethodDefinition).Any(method =>
                    {
                        BlobReader signature = reader.GetBlobReader(method.Signature);
                        signature.ReadSignatureHeader();
                        return reader.GetString(method.Name) == ".ctor" && (method.Attributes & MethodAttributes.Public) != 0 && signature.ReadCompressedInteger() == 0;
                    }))
                    .Select(type => reader.GetString(type.Namespace) + "." + reader.GetString(type.Name)).ToArray();
            }
        }

        [Fact]
        public void ShippedLayout_IsValid_AndShowsTheTasksTheApplicationAsksForWithViewsItCanMake()
        {
            MethodInfo validate = typeof(UserTaskManager).GetMethod("ValidateSchema", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True((bool)validate.Invoke(new UserTaskManager(), new object[] { new FileInfo(LayoutFile) }));

            XDocument layout = XDocument.Load(LayoutFile);
            XElement objective = layout.Descendants("Objective").Single();
            Assert.Equal("TaskId_ElectricalNetwork", objective.Descendants("AvailableTask").Single(t => (string)t.Attribute("isDefault") == "true").Attribute("id").Value);
            Assert.Equal(new[] { "TaskId_ElectricalNetwork", "TaskId_ProtectionCurve", "TaskId_Report" }, layout.Descendants("Task").Select(t => t.Attribute("id").Value));

            string[] constructible = ConstructibleTypes("JaldeMex.SRP.Modules.MyEcodial");
            foreach (XElement view in layout.Descendants("View"))
            {
                // fullName: type, assembly, version, culture, public key token.
                string[] fullName = view.Attribute("fullName").Value.Split(',');
                Assert.Equal(5, fullName.Length);
                Assert.Equal("JaldeMex.SRP.Modules.MyEcodial", fullName[1]);
                Assert.Contains(fullName[0], constructible);
            }
            Assert.All(layout.Descendants("AvailableView"), v => Assert.Contains(layout.Descendants("View"), view => view.Attribute("id").Value == v.Attribute("id").Value));
            // Each task displays every view it holds: no shell control shows a view that its task keeps hidden.
            Assert.All(layout.Descendants("Task"), task => Assert.Equal(
                task.Descendants("AvailableView").Select(v => v.Attribute("id").Value).OrderBy(id => id),
                layout.Descendants("TaskLayout").Single(l => l.Attribute("id").Value == task.Attribute("id").Value).Descendants("DisplayedView").Select(v => v.Attribute("id").Value).OrderBy(id => id)));
        }
    }
}
