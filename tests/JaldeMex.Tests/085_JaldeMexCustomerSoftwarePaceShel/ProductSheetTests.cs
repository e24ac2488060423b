using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.IdqsFoundations.Configuration;
using JaldeMex.CustomerSoftware.IdqsFoundations.Context;
using JaldeMex.CustomerSoftware.IdqsFoundations.CSProduct;
using JaldeMex.CustomerSoftware.IdqsFoundations.ExtensibleBOM;
using JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.Pricing;
using JaldeMex.CustomerSoftware.IdqsFoundations.ProductAccessServices;
using JaldeMex.CustomerSoftware.IdqsFoundations.ProductData;
using JaldeMex.CustomerSoftware.IdqsFoundations.Units;
using JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel;
using Xunit;

namespace JaldeMex.Tests.ShellBusinessToolkit
{
    /// <summary>
    /// The product sheet's view models over a part or a product built in code, with the services the application
    /// hands in through its execution context (the WPF window and converters are compiled, not run).
    /// </summary>
    public class ProductSheetTests : IDisposable
    {
        private static readonly Currency Euro = new Currency("EUR");
        private readonly CultureInfo previousCulture = CultureInfo.CurrentCulture;
        private readonly CultureInfo previousUICulture = CultureInfo.CurrentUICulture;
        private readonly Services services = new Services();

        static ProductSheetTests()
        {
            // WPF registers the pack scheme of the placeholder pictures; it does not run here.
            if (!UriParser.IsKnownScheme("pack"))
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);

            // A ResourceManager reads its assembly's attributes, and the sheet's ThemeInfo attribute needs WPF to load:
            // the sheet's texts are read from the same embedded resources through a manager that skips that scan.
            Type texts = typeof(OfferItemSheetModel).Assembly.GetType("JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Resources.ProductSheetResource");
            texts.GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new EmbeddedTexts(texts));
        }

        private sealed class EmbeddedTexts : ResourceManager
        {
            private readonly ResourceSet set;

            public EmbeddedTexts(Type texts)
            {
                set = new ResourceSet(texts.Assembly.GetManifestResourceStream(texts.FullName + ".resources"));
            }

            public override string GetString(string name, CultureInfo culture)
            {
                return set.GetString(name);
            }
        }

        public ProductSheetTests()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = previousCulture;
            CultureInfo.CurrentUICulture = previousUICulture;
        }

        private static IGlobalObject<string> Text(string text)
        {
            return new NeutralObject<string>(text);
        }

        private static ConfigurableCharacteristic Characteristic(string id, params string[] values)
        {
            return new ConfigurableCharacteristic(id, new Descriptor(Text(id + " name"), null), values.Select(v => new ValueDescriptor(Text(v), null)).ToList());
        }

        private static CharacteristicGroup Group(string id, bool visible, params ConfigurableCharacteristic[] characteristics)
        {
            return new CharacteristicGroup(Text(id + " group"), characteristics.ToList(), visible, id, true);
        }

        private static ProductComponent Component(string code)
        {
            return new ProductComponent(new PartId("ZX", code, 0), Text(code));
        }

        [Fact]
        public void PartSheetShowsEachCharacteristicOnceByGroupWithPriceAndLogisticData()
        {
            var part = new Part(new PartId("ZX", "LV429", 2), Text("Breaker"));
            part.CharacteristicGroups.Add(Group("ELECTRICAL", true, Characteristic("poles", "4P", "3P"), Characteristic("rating", "40 A")));
            part.CharacteristicGroups.Add(Group("REPEATED", true, Characteristic("rating", "40 A")));
            part.CharacteristicGroups.Add(Group("HIDDEN", false, Characteristic("colour", "grey")));
            part.CharacteristicGroups.Add(Group("MECHANICAL", true, Characteristic("poles", "4P"), Characteristic("width", "70 mm")));
            services.Pricing.Prices[DefaultBomItemIdentifier.Create("ZX", "LV429", "Breaker")] = new PricingData(new PricingValue(new Price(12.5, Euro)), new PricingValue(new Price(10, Euro)));
            services.Pricing.Logistics[DefaultBomItemIdentifier.Create("ZX", "LV429", "Breaker")] = new LogisticData(5, 3);

            var sheet = new OfferItemSheetModel(part, services.Context) { DeliveryTimeOnDemand = 10 };

            Assert.True(sheet.IsComplete);
            Assert.Equal("LV429", sheet.Reference);
            Assert.Equal(2, sheet.Revision);
            Assert.Equal(new[] { "ELECTRICAL group", "MECHANICAL group" }, sheet.Groups.Select(g => g.Name));
            Assert.Equal(new[] { "poles name", "rating name" }, sheet.Groups[0].Characteristics.Select(c => c.Name));
            Assert.Equal(new[] { "3P", "4P" }, sheet.Groups[0].Characteristics[0].Values.Select(v => v.Name));
            Assert.Equal(new[] { "width name" }, sheet.Groups[1].Characteristics.Select(c => c.Name));
            Assert.Null(sheet.Description);
            Assert.Equal(string.Empty, sheet.TotalPrice);

            sheet.PriceMode = PriceMode.BeforeTax;
            Assert.Equal("12.50 EUR", sheet.TotalPrice);
            sheet.PriceMode = PriceMode.AfterTax;
            Assert.Equal("10.00 EUR", sheet.TotalNetPrice);
            Assert.Equal("5 sales units per min. orders qty", sheet.BatchQuantity);
            Assert.Equal("3 Weeks", sheet.DeliveryTime);
        }

        [Fact]
        public void DeliveryTimeReadsAvailableBeforeOnDemandBeforeWeeks()
        {
            var part = new Part(new PartId("ZX", "A9F", 0), Text("Miniature breaker"));
            services.Pricing.Logistics[DefaultBomItemIdentifier.Create("ZX", "A9F", "Miniature breaker")] = new LogisticData(1, 1);
            var sheet = new OfferItemSheetModel(part, services.Context) { DeliveryTimeOnDemand = 10 };
            Assert.Equal("1 Week", sheet.DeliveryTime);
            Assert.Equal("1 sales unit per min. order qty", sheet.BatchQuantity);

            sheet.DeliveryTimeAvailable = 1;
            Assert.Equal(" Week (from stock)", sheet.DeliveryTime);

            sheet.DeliveryTimeAvailable = 0;
            sheet.DeliveryTimeOnDemand = 1;
            Assert.Equal("  On Demand", sheet.DeliveryTime);
        }

        [Fact]
        public void ProductSheetCompactsSortsAndTotalsItsComposition()
        {
            var content = Component("ENCLOSURE");
            content.Characteristics.Add(Characteristic("ip", "IP55"));
            content.Children.Add(Component("ab-1"));
            content.Children.Add(Component("RAIL"));
            content.Children.Add(Component("AB-1"));
            content.Children.Add(Component("DOOR"));
            var product = new Product(new ProductSeed("KIT-1"), content);
            services.Offer.Currency = Euro;
            services.Pricing.Prices[DefaultBomItemIdentifier.Create("ZX", "ab-1", "ab-1")] = new PricingData(new PricingValue(new Price(3.5, Euro)), null);
            services.Pricing.Prices[DefaultBomItemIdentifier.Create("ZX", "AB-1", "AB-1")] = new PricingData(new PricingValue(new Price(3.5, Euro)), null);
            services.Pricing.Prices[DefaultBomItemIdentifier.Create("ZX", "RAIL", "RAIL")] = new PricingData(new PricingValue(new Price(20, new Currency("USD"))), null);
            services.Pricing.Prices[DefaultBomItemIdentifier.Create("ZX", "DOOR", "DOOR")] = new PricingData(new PricingValue(new Price(40, Euro)), null);
            services.Pricing.Logistics[DefaultBomItemIdentifier.Create("ZX", "RAIL", "RAIL")] = new LogisticData(null, 6);
            services.Pricing.Logistics[DefaultBomItemIdentifier.Create("ZX", "DOOR", "DOOR")] = new LogisticData(null, 2);

            var sheet = new OfferItemSheetModel(product, services.Context) { DeliveryTimeOnDemand = 10 };
            sheet.PriceMode = PriceMode.BeforeTax;

            Assert.Equal("KIT-1", sheet.Reference);
            CharacteristicGroupViewModel group = Assert.Single(sheet.Groups);
            Assert.Equal(string.Empty, group.Name);
            Assert.Equal("IP55", group.Characteristics.Single().Values.Single().Name);
            Assert.Equal(new[] { "ab-1", "RAIL", "AB-1", "DOOR" }, sheet.Composition.Select(c => c.Reference));
            Assert.Equal("47.00 EUR", sheet.TotalPrice);
            Assert.Equal("6 Weeks", sheet.DeliveryTime);

            sheet.ShowCompact = true;
            sheet.ComponentOrder = DisplayOrder.Alphabetic;
            Assert.Equal(new[] { "DOOR", "RAIL", "ab-1" }, sheet.Composition.Select(c => c.Reference));
            ComponentDetail pair = sheet.Composition[2];
            Assert.Equal(2, pair.Quantity);
            Assert.Equal("7.00 EUR", pair.TotalPrice);

            // Uncompacted, the alphabetic order sorts the composition itself; the native order puts the product's back.
            sheet.ShowCompact = false;
            Assert.Equal(new[] { "AB-1", "DOOR", "RAIL", "ab-1" }, sheet.Composition.Select(c => c.Reference));
            sheet.ComponentOrder = DisplayOrder.Native;
            Assert.Equal(new[] { "ab-1", "RAIL", "AB-1", "DOOR" }, sheet.Composition.Select(c => c.Reference));
        }

        [Fact]
        public void CompactCompositionKeepsEachChildWithoutAPartCodeOnItsOwnLine()
        {
            // A child without a part code was a null key in the compaction, which threw.
            var content = Component("ENCLOSURE");
            content.Children.Add(Component("DOOR"));
            content.Children.Add(new ProductComponent(new PartId("ZX", null, 0), Text("Label")));
            content.Children.Add(new ProductComponent(new PartId("ZX", null, 0), Text("Label")));
            var sheet = new OfferItemSheetModel(new Product(new ProductSeed("KIT-3"), content), services.Context) { ShowCompact = true };

            Assert.Equal(new[] { "DOOR", null, null }, sheet.Composition.Select(c => c.Reference));
        }

        [Fact]
        public void RepopulatedCompositionKeepsTheSheetsDisplaySettings()
        {
            var content = Component("ENCLOSURE");
            content.Children.Add(Component("DOOR"));
            var sheet = new OfferItemSheetModel(new Product(new ProductSeed("KIT-2"), content), services.Context);
            sheet.PriceMode = PriceMode.BeforeTax;
            sheet.ShowLogisticData = true;
            sheet.ShowComponentPicture = true;

            services.Pricing.RaiseSettingsChanged();

            ComponentDetail door = Assert.Single(sheet.Composition);
            Assert.Equal(PriceMode.BeforeTax, door.PriceMode);
            Assert.True(door.ShowLogisticData);
            Assert.True(door.ShowComponentPicture);
        }

        [Fact]
        public void OfferItemSheetReadsThePartOrProductTheOfferHolds()
        {
            var part = new Part(new PartId("ZX", "LV429", 1), Text("Breaker"));
            part.CharacteristicGroups.Add(Group(OfferItemSheetModel.DefaultCharacteristicGroupId, true, Characteristic("rating", "40 A")));
            services.Offer.Parts.Add(part);
            var item = new OfferItem { Name = Text("Breaker 40 A"), LongName = Text("Breaker 40 A, 4 poles"), Reference = "LV429", Content = new PartId("ZX", "LV429", 0) };
            string photo = Path.Combine(Path.GetTempPath(), "LV429.png");
            item.Picture = new LocalPicture(photo);

            var sheet = new OfferItemSheetModel(item, services.Context);

            // A local picture is read from its file (it has no address).
            Assert.Equal(new Uri(photo), sheet.Picture);
            Assert.Equal("Breaker 40 A", sheet.Name);
            Assert.Equal("Breaker 40 A, 4 poles", sheet.Description);
            Assert.Equal(1, sheet.Revision);
            Assert.Equal(string.Empty, Assert.Single(sheet.Groups).Name);
            Assert.Empty(sheet.Links);

            var content = Component("ENCLOSURE");
            content.Children.Add(Component("DOOR"));
            services.Offer.Products["KIT-3"] = new Product(new ProductSeed("KIT-3 seed"), content);
            var kit = new OfferItemSheetModel(new OfferItem { Name = Text("Kit"), Reference = "KIT-3", Content = new ProductSeed("KIT-3") }, services.Context);

            Assert.Equal("KIT-3 seed", kit.Reference);
            Assert.Equal("DOOR", Assert.Single(kit.Composition).Reference);
        }

        /// <summary>A picture on this machine, read as a file only.</summary>
        private sealed class LocalPicture : AbstractExternalResource
        {
            private readonly string file;

            public LocalPicture(string file)
                : base(file, Text(file), "image/png")
            {
                this.file = file;
            }

            public override bool IsAvailable { get { return true; } }
            public override bool IsLocal { get { return true; } }
            public override ExternalResourceAccessors AvailableAccessors { get { return ExternalResourceAccessors.File; } }
            public override FileInfo GetFile() { return new FileInfo(file); }
        }

        /// <summary>The services as the application hands them in.</summary>
        private sealed class Services : IExecutionContext
        {
            public readonly PricingContext Pricing = new PricingContext();
            public readonly OfferServices Offer = new OfferServices();

            public IExecutionContext Context
            {
                get { return this; }
            }

            public event EventHandler<EventArgs> Changed;

            public object GetService(Type serviceType)
            {
                if (serviceType == typeof(IPricingContext<DefaultBomItemIdentifier>))
                    return Pricing;
                return serviceType == typeof(IProductOfferServices) ? Offer : null;
            }
        }

        private sealed class PricingContext : IPricingContext<DefaultBomItemIdentifier>
        {
            public readonly Dictionary<DefaultBomItemIdentifier, PricingData> Prices = new Dictionary<DefaultBomItemIdentifier, PricingData>();
            public readonly Dictionary<DefaultBomItemIdentifier, LogisticData> Logistics = new Dictionary<DefaultBomItemIdentifier, LogisticData>();

            public event EventHandler<PricingSettingsChangedEventArgs<DefaultBomItemIdentifier>> PricingSettingsChanged;

            public void RaiseSettingsChanged()
            {
                PricingSettingsChanged(this, new PricingSettingsChangedEventArgs<DefaultBomItemIdentifier>());
            }

            public PricingData GetPricingData(DefaultBomItemIdentifier item)
            {
                PricingData data;
                return Prices.TryGetValue(item, out data) ? data : null;
            }

            public LogisticData GetLogisticData(DefaultBomItemIdentifier item)
            {
                LogisticData data;
                return Logistics.TryGetValue(item, out data) ? data : null;
            }
        }

        private sealed class OfferServices : IProductOfferServices
        {
            public readonly List<Part> Parts = new List<Part>();
            public readonly Dictionary<string, Product> Products = new Dictionary<string, Product>();

            public Currency Currency { get; set; }

            public Part GetPart(PartId id)
            {
                return Parts.FirstOrDefault(p => p.Id.Equals(id));
            }

            public PartData GetPartData(PartId id)
            {
                return null;
            }

            public IQueryResult GetPartsByCode(string code, StringOperator comparison, QueryOptions options, ProductOfferFilters filters)
            {
                throw new NotSupportedException();
            }

            public Product GetProduct(string reference)
            {
                Product product;
                return Products.TryGetValue(reference, out product) ? product : null;
            }

            public IEnumerable<string> GetAllHierarchyCodes()
            {
                return Enumerable.Empty<string>();
            }

            public Hierarchy GetHierarchy(string code)
            {
                throw new NotSupportedException();
            }
        }

        private sealed class OfferItem : IOfferItem
        {
            public IGlobalObject<string> Name { get; set; }
            public IGlobalObject<string> LongName { get; set; }
            public string Reference { get; set; }
            public IExternalResource Picture { get; set; }
            public object Content { get; set; }
        }
    }
}
