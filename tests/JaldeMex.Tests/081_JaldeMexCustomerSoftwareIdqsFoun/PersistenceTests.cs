using System;
using System.Collections.Generic;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;
using Xunit;

namespace JaldeMex.Tests.Persistence
{
    [Format("T81.Point")]
    [FormatField("Point.X", DataFieldType.Integer32, "1,2", MinCount = 1, MaxCount = 1)]
    [FormatField("Point.Label", DataFieldType.String, "2", MinCount = 0, MaxCount = 1)]
    [MatchingFieldsProvider("T81.Point", "1,2")]
    [PreferredFormat("T81.Point", 2)]
    public class PersistenceTestPoint
    {
        [MatchingField("Point.X", "T81.Point", "1,2")]
        public int X;

        [MatchingField("Point.Label", "T81.Point", "2")]
        public string Label;

        public int PostActionCalls;

        [PostAction(1)]
        private void AfterRead()
        {
            PostActionCalls++;
        }
    }

    [ImplicitFormat("T81.Shape")]
    [PreferredFormat("T81.Shape", 2)]
    public class PersistenceTestShape
    {
        [PersistentField("Shape.Name", DataFieldType.String, "1,2", false)]
        public string Name;

        [CollectionHandler("Shape.Tag", typeof(string), "2", PersistenceCollectionType.List)]
        public List<string> Tags;
    }

    [ImplicitFormat("T81.Circle")]
    [PreferredFormat("T81.Circle", 1)]
    public class PersistenceTestCircle : PersistenceTestShape
    {
        [PersistentField("Circle.Radius", DataFieldType.Float64, "1", false)]
        public double Radius;
    }

    [ImplicitFormat("T81.Switch")]
    [PreferredFormat("T81.Switch", 1)]
    public class PersistenceTestSwitch
    {
        [PersistentField("Switch.Closed", DataFieldType.Boolean, "1", false)]
        public bool Closed;

        [PersistentField("Switch.Rating", DataFieldType.Float64, "1", false)]
        public double Rating;
    }

    /// <summary>The persistence tests share the global format registry, so they run one after another.</summary>
    [Collection("Persistence registry")]
    public class PersistencePersistenceTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "t81_" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            File.Delete(file);
        }

        private static PersistenceManager CreateManager()
        {
            AssemblyScanner scanner = new AssemblyScanner(AppDomain.CurrentDomain, null, false);
            PersistenceManager manager = new PersistenceManager(scanner);
            DataFormatRegistry.Instance.Init(scanner, true);
            return manager;
        }

        private IList<object> WriteAndReadBack(PersistenceManager manager, object root)
        {
            OutputDocument output = new OutputDocument(manager.CreateDefaultContext());
            output.AddRoot(root);
            output.Seal();
            new GenericXmlStore(file).Write(output);

            InputDocument input = (InputDocument)new GenericXmlStore(file).Read();
            IObjectGraphBuilder builder = input.CreateGraphBuilder(manager.CreateDefaultContext());
            builder.Build();
            return builder.Roots;
        }

        [Fact]
        public void MatchingFields_RoundTripThroughXmlStore_RunsPostActions()
        {
            PersistenceManager manager = CreateManager();

            IList<object> roots = WriteAndReadBack(manager, new PersistenceTestPoint { X = 7, Label = "seven" });

            PersistenceTestPoint point = Assert.IsType<PersistenceTestPoint>(Assert.Single(roots));
            Assert.Equal(7, point.X);
            Assert.Equal("seven", point.Label);
            Assert.Equal(1, point.PostActionCalls);
            Assert.Contains("format=\"T81.Point\" version=\"2\"", File.ReadAllText(file));
        }

        [Fact]
        public void MatchingFields_OlderVersionIsReadWithoutItsMissingField()
        {
            PersistenceManager manager = CreateManager();
            WriteAndReadBack(manager, new PersistenceTestPoint { X = 3, Label = "new" });
            string text = File.ReadAllText(file).Replace("version=\"2\"", "version=\"1\"");
            text = System.Text.RegularExpressions.Regex.Replace(text, "\\s*<Value name=\"Point.Label\"[^>]*>[^<]*</Value>", "");
            File.WriteAllText(file, text);

            InputDocument input = (InputDocument)new GenericXmlStore(file).Read();
            IObjectGraphBuilder builder = input.CreateGraphBuilder(manager.CreateDefaultContext());
            builder.Build();

            PersistenceTestPoint point = Assert.IsType<PersistenceTestPoint>(Assert.Single(builder.Roots));
            Assert.Equal(3, point.X);
            Assert.Null(point.Label);
        }

        [Fact]
        public void FieldHandlers_DerivedTypeKeepsBasePartAndCollection()
        {
            PersistenceManager manager = CreateManager();
            PersistenceTestCircle circle = new PersistenceTestCircle { Name = "c", Radius = 2.5, Tags = new List<string> { "a", "b" } };

            IList<object> roots = WriteAndReadBack(manager, circle);

            PersistenceTestCircle read = Assert.IsType<PersistenceTestCircle>(Assert.Single(roots));
            Assert.Equal(2.5, read.Radius);
            Assert.Equal("c", read.Name);
            Assert.Equal(new[] { "a", "b" }, read.Tags);
            Assert.Contains("<Child name=\"super\" format=\"T81.Shape\" version=\"2\"", File.ReadAllText(file));
        }

        [Fact]
        public void XmlStore_BooleanAndInfiniteValuesReadBackAsWritten()
        {
            PersistenceManager manager = CreateManager();

            IList<object> roots = WriteAndReadBack(manager, new PersistenceTestSwitch { Closed = true, Rating = double.PositiveInfinity });

            PersistenceTestSwitch read = Assert.IsType<PersistenceTestSwitch>(Assert.Single(roots));
            Assert.True(read.Closed);
            Assert.Equal(double.PositiveInfinity, read.Rating);
        }

        [Fact]
        public void XmlStore_CorruptFile_ThrowsStorageDataException()
        {
            File.WriteAllText(file, "<PersistentDocument><Items><Item id=\"x\"");

            Assert.Throws<StorageDataException>(() => new GenericXmlStore(file).Read());
        }
    }
}
