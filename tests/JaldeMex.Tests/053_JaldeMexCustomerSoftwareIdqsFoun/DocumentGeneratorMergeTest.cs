using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using Xunit;

namespace JaldeMex.Tests.DocumentGenerator
{
    public class DocumentGeneratorMergeTest : IDisposable
    {
        public class Order
        {
            public string Item { get; set; }
        }

        public class Customer
        {
            public string Name { get; set; }
            public bool Vip { get; set; }
            public List<Order> Orders { get; set; }
            public double Width { get; set; }
            public int Order { get; set; }

            public IEnumerable<Order> Pending
            {
                get
                {
                    foreach (Order order in Orders)
                        yield return order;
                }
            }
        }

        public class Model
        {
            public Customer Customer { get; set; }
        }

        private readonly DirectoryInfo folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dg053_" + Guid.NewGuid().ToString("N")));

        public void Dispose()
        {
            folder.Delete(true);
        }

        /// <summary>Word's COMMENTS field holding one directive, as a template author types it.</summary>
        private static IEnumerable<OpenXmlElement> Directive(string directive)
        {
            yield return new Run(new FieldChar { FieldCharType = FieldCharValues.Begin });
            yield return new Run(new FieldCode(" COMMENTS \"" + directive.Replace("\"", "\\\"") + "\" ") { Space = SpaceProcessingModeValues.Preserve });
            yield return new Run(new FieldChar { FieldCharType = FieldCharValues.Separate });
            yield return new Run(new Text(directive));
            yield return new Run(new FieldChar { FieldCharType = FieldCharValues.End });
        }

        private static Paragraph Para(params object[] parts)
        {
            Paragraph paragraph = new Paragraph();
            foreach (object part in parts)
            {
                if (part is string)
                    paragraph.Append(new Run(new Text((string)part) { Space = SpaceProcessingModeValues.Preserve }));
                else
                    paragraph.Append((IEnumerable<OpenXmlElement>)part);
            }
            return paragraph;
        }

        /// <summary>A template file; with a header paragraph, its section gets a primary header.</summary>
        private FileInfo WriteTemplate(string name, params OpenXmlElement[] blocks)
        {
            return WriteTemplate(name, null, blocks);
        }

        private FileInfo WriteTemplate(string name, Paragraph header, OpenXmlElement[] blocks)
        {
            string path = Path.Combine(folder.FullName, name);
            using (WordprocessingDocument word = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = word.AddMainDocumentPart();
                Body body = new Body(blocks);
                if (header != null)
                {
                    HeaderPart headerPart = main.AddNewPart<HeaderPart>();
                    headerPart.Header = new Header(header);
                    body.Append(new SectionProperties(new HeaderReference { Type = HeaderFooterValues.Default, Id = main.GetIdOfPart(headerPart) }));
                }
                main.Document = new Document(body);
            }
            return new FileInfo(path);
        }

        private static TableRow Row(params Paragraph[] cells)
        {
            return new TableRow(cells.Select(p => new TableCell(p)));
        }

        private static string[] ParagraphTexts(FileInfo file)
        {
            using (WordprocessingDocument word = WordprocessingDocument.Open(file.FullName, false))
            {
                return word.MainDocumentPart.Document.Body.Elements<Paragraph>()
                    .Select(p => string.Concat(p.Descendants<Text>().Select(t => t.Text))).ToArray();
            }
        }

        private static ReportElement Element(FileInfo template)
        {
            return new ReportElement(new GlobalObject<string>(CultureInfo.InvariantCulture, template.Name), new GlobalFileInfo(template.Name, template.Directory));
        }

        private MergeResult Merge(FileInfo template, Model model, DocumentSettings settings = null)
        {
            ReportTemplate report = new ReportTemplate(new GlobalObject<string>(CultureInfo.InvariantCulture, "report"));
            TemplateItem item = new TemplateItem(Element(template), report);
            if (settings != null)
                item.DocumentSettings = settings;
            var generator = new JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator.DocumentGenerator(CultureInfo.InvariantCulture);
            generator.DataDelimiter = '.';
            FileInfo output = new FileInfo(Path.Combine(folder.FullName, "report.docx"));
            var errors = generator.Merge(new ReflectionResolver(model), report, output, DocumentFileFormat.Word);
            return new MergeResult { Errors = errors.Cast<object>().ToList(), Texts = ParagraphTexts(output), File = output };
        }

        private class MergeResult
        {
            public List<object> Errors;
            public string[] Texts;
            public FileInfo File;
        }

        private static Model Ada(bool vip)
        {
            return new Model { Customer = new Customer { Name = "Ada", Vip = vip, Orders = new List<Order> { new Order { Item = "cable" }, new Order { Item = "breaker" } } } };
        }

        [Fact]
        public void MergeResolvesTextIfAndForDirectives()
        {
            FileInfo template = WriteTemplate("letter.docx",
                Para("Dear ", Directive("<TEXT value=\"Customer.Name\">"), ","),
                Para(Directive("<IF cond=\"Customer.Vip\">"), "Thank you for being a VIP.", Directive("</IF>")),
                Para(Directive("<FOR list=\"Customer.Orders\" var=\"i\">"), "[", Directive("<TEXT value=\"Customer.Orders.i.Item\">"), "]", Directive("</FOR>")),
                Para("End."));
            var result = Merge(template, Ada(true));

            Assert.Empty(result.Errors);
            Assert.Equal(new[] { "Dear Ada,", "Thank you for being a VIP.", "[cable][breaker]", "End." }, result.Texts);
        }
    
        [Fact]
        public void MergeRepeatsALoopOverALazilyProducedList()
        {
            FileInfo template = WriteTemplate("lazy.docx",
                Para(Directive("<FOR list=\"Customer.Pending\" var=\"i\">"), "[order]", Directive("</FOR>")));

            var result = Merge(template, Ada(true));

            Assert.Empty(result.Errors);
            Assert.Equal(new[] { "[order][order]" }, result.Texts);
        }

        [Fact]
        public void TemplateManagerFindsATemplateByTheIdItWasBuiltWith()
        {
            var manager = new TemplateManager();
            var stored = new StoredTemplate("stored-template-id");
            manager.AddReportTemplate(stored);

            Assert.Same(stored, manager.GetReportTemplate("stored-template-id"));
        }

        private class StoredTemplate : AbstractReportTemplate, IReportTemplate
        {
            public StoredTemplate(string id) : base(id, new GlobalObject<string>(CultureInfo.InvariantCulture, "stored"))
            {
            }
        }
    
        [Fact]
        public void MergeTakesElseBranchAndReportsUndefinedReferenceWithoutStopping()
        {
            FileInfo template = WriteTemplate("else.docx",
                Para(Directive("<IF cond=\"Customer.Vip\">"), "VIP", Directive("<ELSE>"), "Regular", Directive("</IF>")),
                Para("Phone: ", Directive("<TEXT value=\"Customer.Phone\">")),
                Para("Name: ", Directive("<TEXT value=\"Customer.Name\">")));

            var result = Merge(template, Ada(false));

            Assert.Equal("Regular", result.Texts[0]);
            Assert.Equal("Name: Ada", result.Texts[2]);
            Assert.IsType<DocumentGeneratorException>(Assert.Single(result.Errors));
        }

        [Fact]
        public void MergeRepeatsTheTemplateRowOfATableOncePerItem()
        {
            FileInfo template = WriteTemplate("table.docx",
                new Table(
                    Row(Para(Directive("<TABLE list=\"Customer.Orders\" var=\"i\">"))),
                    Row(Para(Directive("<TEXT value=\"Customer.Orders.i.Item\">"))),
                    Row(Para("Total"))));

            var result = Merge(template, Ada(true));

            Assert.Empty(result.Errors);
            using (WordprocessingDocument word = WordprocessingDocument.Open(result.File.FullName, false))
            {
                var rows = word.MainDocumentPart.Document.Body.Descendants<TableRow>().Select(r => r.InnerText).ToArray();
                Assert.Equal(new[] { "cable", "breaker", "Total" }, rows);
            }
        }

        [Fact]
        public void MergeReportsANegativeColumnWidthOrOrderNamingTheColumn()
        {
            FileInfo template = WriteTemplate("columns.docx",
                new Table(
                    Row(Para(Directive("<HEADERCOLUMN visibility=\"Customer.Vip\" width=\"Customer.Width\" order=\"Customer.Order\">"), "Item")),
                    Row(Para("cable"))));
            Model model = Ada(true);

            model.Customer.Width = -1;
            var width = Assert.IsType<DocumentGeneratorException>(Assert.Single(Merge(template, model).Errors));
            Assert.Equal("Column 'Customer.Width' has a negative width.", width.Message);

            model.Customer.Width = 2;
            model.Customer.Order = -1;
            var order = Assert.IsType<DocumentGeneratorException>(Assert.Single(Merge(template, model).Errors));
            Assert.Equal("Column 'Customer.Order' has a negative order.", order.Message);
        }

        [Fact]
        public void MergeReportsANullListItemNamingTheList()
        {
            Model model = Ada(true);
            model.Customer.Orders.Add(null);
            FileInfo loop = WriteTemplate("loop.docx",
                Para(Directive("<FOR list=\"Customer.Orders\" var=\"i\">"), Directive("<TEXT value=\"Customer.Orders.i.Item\">"), Directive("</FOR>")));
            FileInfo table = WriteTemplate("nulltable.docx",
                new Table(
                    Row(Para(Directive("<TABLE list=\"Customer.Orders\" var=\"i\">"))),
                    Row(Para(Directive("<TEXT value=\"Customer.Orders.i.Item\">")))));

            foreach (FileInfo template in new[] { loop, table })
            {
                var error = Assert.IsType<DocumentGeneratorException>(Assert.Single(Merge(template, model).Errors));
                Assert.Equal("List 'Customer.Orders' has a null or empty item.", error.Message);
            }
        }

        [Fact]
        public void MergeReportsAMissingParameterWithItsBlock()
        {
            FileInfo template = WriteTemplate("novar.docx",
                Para(Directive("<FOR list=\"Customer.Orders\">"), "x", Directive("</FOR>")));

            var error = Assert.Single(Merge(template, Ada(true)).Errors);
            Assert.Equal("Cannot find parameter 'var' in FOR block.", ((Exception)error).Message);

            FileInfo noList = WriteTemplate("nolist.docx",
                Para(Directive("<FOR var=\"order\">"), "x", Directive("</FOR>")));
            Assert.Equal("Cannot find parameter 'list' in FOR block.", ((Exception)Assert.Single(Merge(noList, Ada(true)).Errors)).Message);

            FileInfo image = WriteTemplate("nosrc.docx", Para(Directive("<IMAGE width=\"2\">")));
            var noSource = Assert.IsType<DocumentGeneratorException>(Assert.Single(Merge(image, Ada(true)).Errors));
            Assert.Equal("Cannot find parameter 'src' in IMAGE block.", noSource.Message);
        }

        [Fact]
        public void MergeAppliesTheItemsPageHeaderAndOrientation()
        {
            FileInfo header = WriteTemplate("header.docx", Para("For ", Directive("<TEXT value=\"Customer.Name\">")), new OpenXmlElement[] { Para("") });
            FileInfo template = WriteTemplate("body.docx", Para("Body"));
            DocumentSettings settings = new DocumentSettings(Element(header), null, new PageMargins(), new PageNumbers(), PageOrientation.Landscape);

            var result = Merge(template, Ada(true), settings);

            Assert.Empty(result.Errors);
            using (WordprocessingDocument word = WordprocessingDocument.Open(result.File.FullName, false))
            {
                Assert.Equal("For Ada", Assert.Single(word.MainDocumentPart.HeaderParts).Header.InnerText);
                PageSize size = word.MainDocumentPart.Document.Body.Descendants<PageSize>().Single();
                Assert.Equal(PageOrientationValues.Landscape, size.Orient.Value);
                Assert.True(size.Width.Value > size.Height.Value);
            }
        }
    
        [Fact]
        public void MergeToStreamSavesTheChosenFormatAndRefusesXml()
        {
            FileInfo template = WriteTemplate("html.docx", Para("Dear ", Directive("<TEXT value=\"Customer.Name\">"), ","));
            ReportTemplate report = new ReportTemplate(new GlobalObject<string>(CultureInfo.InvariantCulture, "report"));
            new TemplateItem(Element(template), report);
            var generator = new JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator.DocumentGenerator(CultureInfo.InvariantCulture, new MergeEngine(), '.');

            using (MemoryStream html = new MemoryStream())
            {
                Assert.Empty(generator.Merge(new ReflectionResolver(Ada(true)), report, html, DocumentFileFormat.Html));
                Assert.Contains("<p>Dear Ada,</p>", System.Text.Encoding.UTF8.GetString(html.ToArray()));
            }

            using (MemoryStream xml = new MemoryStream())
            {
                var refused = Assert.Throws<NotImplementedException>(() => generator.Merge(new ReflectionResolver(Ada(true)), report, xml, DocumentFileFormat.Xml));
                Assert.Equal("Not implemented: DocumentFileFormat.Xml", refused.Message);
                Assert.Equal(0, xml.Length);
            }
        }
    
        [Fact]
        public void CustomReportElementTakesAndDropsATemplatePerCulture()
        {
            FileInfo template = WriteTemplate("custom.docx", Para("Default"));
            FileInfo french = WriteTemplate("custom-fr.docx", Para("Français"));
            CultureInfo fr = new CultureInfo("fr-FR");

            ICustomReportElement custom = Element(template).CreateCustomReportElement();
            custom.AddWordTemplate(fr, french);

            Assert.Equal(french.FullName, custom.WordTemplate[fr].FullName);
            custom.RemoveWordTemplate(fr);
            Assert.Equal(template.FullName, custom.WordTemplate[fr].FullName);
        }
    }
}
