// Stand-in for the paid Aspose.Words library (document, sections, stories, paragraphs, inlines,
// formatting, builder, licence). Written from the callers in 053 DocumentGenerator; only the
// members they use. Formatting values are kept on the nodes; DocxIO.cs writes the ones a Word
// file needs.
namespace Aspose.Words
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;

    public enum SaveFormat { Unknown, Doc, Docx, Pdf, Xps, Html, Text }

    public enum ImportFormatMode { UseDestinationStyles, KeepSourceFormatting, KeepDifferentStyles }

    public enum HeaderFooterType { HeaderEven, HeaderPrimary, FooterEven, FooterPrimary, HeaderFirst, FooterFirst }

    public enum Orientation { Portrait = 1, Landscape = 2 }

    public enum LineStyle { None, Single, Thick, Double, Hairline, Dot, DashLargeGap, DotDash, DotDotDash, Triple }

    public enum TextureIndex { TextureNone, TextureSolid }

    public enum Underline { None, Single, Words, Double, Dotted, Thick, Dash }

    public enum TextEffect { None, LasVegasLights, BlinkingBackground, SparkleText, MarchingBlackAnts, MarchingRedAnts, Shimmer }

    public enum StyleIdentifier { Normal = 0, Heading1 = 1, Heading2 = 2, Heading3 = 3, User = 4094, Nil = 4095 }

    public enum PaperSize { A3, A4, A5, B4, B5, Executive, Folio, Ledger, Legal, Letter, EnvelopeDL, Quarto, Statement, Tabloid, Paper10x14, Paper11x17, Custom }

    public enum ParagraphAlignment { Left, Center, Right, Justify, Distributed }

    public enum LineSpacingRule { AtLeast, Exactly, Multiple }

    /// <summary>The licence of the real library. This stand-in has no licensed mode: SetLicense grants nothing.</summary>
    public class License
    {
        public void SetLicense(string licenseName)
        {
        }
    }

    public abstract class DocumentBase : CompositeNode
    {
        protected DocumentBase() : base(null)
        {
        }

        public Node ImportNode(Node srcNode, bool isImportChildren)
        {
            return srcNode.CloneTo(this, isImportChildren);
        }

        public Node ImportNode(Node srcNode, bool isImportChildren, ImportFormatMode importFormatMode)
        {
            return ImportNode(srcNode, isImportChildren);
        }
    }

    public class Document : DocumentBase
    {
        public Document()
        {
            Section section = new Section(this);
            AppendChild(section);
            section.AppendChild(new Body(this));
            section.Body.AppendChild(new Paragraph(this));
        }

        public Document(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
                DocxIO.Load(this, stream);
        }

        public Document(Stream stream)
        {
            DocxIO.Load(this, stream);
        }

        public override NodeType NodeType { get { return NodeType.Document; } }

        public SectionCollection Sections { get { return new SectionCollection(this); } }

        public Section FirstSection { get { return (Section)FirstChild; } }

        public Section LastSection { get { return (Section)LastChild; } }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitDocumentStart(this), () => visitor.VisitDocumentEnd(this));
        }

        /// <summary>Table layout is computed by Word when the file opens; nothing to do in memory.</summary>
        public void UpdateTableLayout()
        {
        }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            using (FileStream stream = File.Create(fileName))
                Save(stream, saveFormat);
        }

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            switch (saveFormat)
            {
                case SaveFormat.Doc:
                case SaveFormat.Docx:
                    DocxIO.Save(this, stream);
                    break;
                case SaveFormat.Text:
                    using (StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.UTF8, 1024, true))
                        writer.Write(ToTxt());
                    break;
                case SaveFormat.Html:
                    HtmlWriter.Save(this, stream);
                    break;
                default:
                    // PDF and XPS need a page layout renderer, which this stand-in does not have.
                    throw new NotSupportedException("The Aspose.Words stand-in saves Word files only, not " + saveFormat + ".");
            }
        }
    }

    public class SectionCollection : NodeCollection<Section>
    {
        internal SectionCollection(Document doc) : base(doc, NodeType.Section)
        {
        }
    }

    public class Section : CompositeNode
    {
        private readonly PageSetup pageSetup = new PageSetup();

        public Section(DocumentBase doc) : base(doc)
        {
        }

        public override NodeType NodeType { get { return NodeType.Section; } }

        public Body Body { get { return (Body)GetChildNodes(NodeType.Body, false).ToList().Find(n => true); } }

        public HeaderFooterCollection HeadersFooters { get { return new HeaderFooterCollection(this); } }

        public PageSetup PageSetup { get { return pageSetup; } }

        public void AppendContent(Section sourceSection)
        {
            foreach (Node node in sourceSection.Body.ChildNodes)
                Body.AppendChild(node);
        }

        internal override Node CloneTo(DocumentBase doc, bool deep)
        {
            Section copy = (Section)base.CloneTo(doc, deep);
            typeof(Section).GetField("pageSetup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(copy, pageSetup.Copy());
            return copy;
        }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitSectionStart(this), () => visitor.VisitSectionEnd(this));
        }
    }

    public class HeaderFooterCollection : NodeCollection<HeaderFooter>
    {
        internal HeaderFooterCollection(Section section) : base(section, NodeType.HeaderFooter)
        {
        }
    }

    public class PageSetup
    {
        public PageSetup()
        {
            PageWidth = 595.3;
            PageHeight = 841.9;
            TopMargin = BottomMargin = 72;
            LeftMargin = RightMargin = 90;
            Orientation = Orientation.Portrait;
            PageStartingNumber = 1;
        }

        public double PageWidth { get; set; }
        public double PageHeight { get; set; }
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public Orientation Orientation { get; set; }
        public bool RestartPageNumbering { get; set; }
        public int PageStartingNumber { get; set; }

        /// <summary>The named size that the page's width and height match, else Custom.</summary>
        public PaperSize PaperSize
        {
            get
            {
                double width = Math.Min(PageWidth, PageHeight), height = Math.Max(PageWidth, PageHeight);
                if (Math.Abs(width - 595.3) < 2 && Math.Abs(height - 841.9) < 2) return PaperSize.A4;
                if (Math.Abs(width - 841.9) < 2 && Math.Abs(height - 1190.6) < 2) return PaperSize.A3;
                if (Math.Abs(width - 419.6) < 2 && Math.Abs(height - 595.3) < 2) return PaperSize.A5;
                if (Math.Abs(width - 612) < 2 && Math.Abs(height - 792) < 2) return PaperSize.Letter;
                if (Math.Abs(width - 612) < 2 && Math.Abs(height - 1008) < 2) return PaperSize.Legal;
                return PaperSize.Custom;
            }
        }

        internal PageSetup Copy()
        {
            return (PageSetup)MemberwiseClone();
        }
    }

    public abstract class Story : CompositeNode
    {
        protected Story(DocumentBase doc) : base(doc)
        {
        }

        public ParagraphCollection Paragraphs { get { return new ParagraphCollection(this); } }

        public Tables.TableCollection Tables { get { return new Tables.TableCollection(this); } }

        public Paragraph FirstParagraph { get { return (Paragraph)GetChildNodes(NodeType.Paragraph, false).ToList().Find(n => true); } }

        public Paragraph LastParagraph { get { return (Paragraph)GetChildNodes(NodeType.Paragraph, false).ToList().FindLast(n => true); } }
    }

    public class Body : Story
    {
        public Body(DocumentBase doc) : base(doc)
        {
        }

        public override NodeType NodeType { get { return NodeType.Body; } }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitBodyStart(this), () => visitor.VisitBodyEnd(this));
        }
    }

    public class HeaderFooter : Story
    {
        public HeaderFooter(DocumentBase doc, HeaderFooterType headerFooterType) : base(doc)
        {
            HeaderFooterType = headerFooterType;
        }

        public override NodeType NodeType { get { return NodeType.HeaderFooter; } }

        public HeaderFooterType HeaderFooterType { get; private set; }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitHeaderFooterStart(this), () => visitor.VisitHeaderFooterEnd(this));
        }
    }

    public class ParagraphCollection : NodeCollection<Paragraph>
    {
        internal ParagraphCollection(CompositeNode container) : base(container, NodeType.Paragraph)
        {
        }
    }

    public class Paragraph : CompositeNode
    {
        private ParagraphFormat paragraphFormat = new ParagraphFormat();

        public Paragraph(DocumentBase doc) : base(doc)
        {
        }

        public override NodeType NodeType { get { return NodeType.Paragraph; } }

        public ParagraphFormat ParagraphFormat { get { return paragraphFormat; } }

        public bool IsEndOfSection
        {
            get { return ParentNode is Body && ParentNode.LastChild == this && ParentNode.ParentNode is Section; }
        }

        public override string GetText()
        {
            return base.GetText() + "\r";
        }

        internal override Node CloneTo(DocumentBase doc, bool deep)
        {
            Paragraph copy = (Paragraph)base.CloneTo(doc, deep);
            copy.paragraphFormat = paragraphFormat.Copy();
            return copy;
        }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitParagraphStart(this), () => visitor.VisitParagraphEnd(this));
        }
    }

    public class ParagraphFormat
    {
        private Border borders = new Border();
        private Shading shading = new Shading();

        public ParagraphAlignment Alignment { get; set; }
        public bool Bidi { get; set; }
        public double FirstLineIndent { get; set; }
        public double LeftIndent { get; set; }
        public double RightIndent { get; set; }
        public bool KeepTogether { get; set; }
        public bool KeepWithNext { get; set; }
        public double LineSpacing { get; set; }
        public LineSpacingRule LineSpacingRule { get; set; }
        public bool NoSpaceBetweenParagraphsOfSameStyle { get; set; }
        public bool PageBreakBefore { get; set; }
        public double SpaceAfter { get; set; }
        public bool SpaceAfterAuto { get; set; }
        public double SpaceBefore { get; set; }
        public bool SpaceBeforeAuto { get; set; }
        public StyleIdentifier StyleIdentifier { get; set; }
        public string StyleName { get; set; }
        public Border Borders { get { return borders; } }
        public Shading Shading { get { return shading; } }

        internal ParagraphFormat Copy()
        {
            ParagraphFormat copy = (ParagraphFormat)MemberwiseClone();
            copy.borders = (Border)borders.Copy();
            copy.shading = (Shading)shading.Copy();
            return copy;
        }
    }

    public class Border
    {
        public Color Color { get; set; }
        public double DistanceFromText { get; set; }
        public LineStyle LineStyle { get; set; }
        public double LineWidth { get; set; }
        public bool Shadow { get; set; }

        internal object Copy()
        {
            return MemberwiseClone();
        }
    }

    public class Shading
    {
        public Color BackgroundPatternColor { get; set; }
        public Color ForegroundPatternColor { get; set; }
        public TextureIndex Texture { get; set; }

        internal object Copy()
        {
            return MemberwiseClone();
        }
    }

    public class Font
    {
        private Border border = new Border();
        private Shading shading = new Shading();

        /// <summary>A run with no font of its own shows the document default: Times New Roman, 12 points.</summary>
        public Font()
        {
            Name = DefaultName;
            Size = DefaultSize;
        }

        internal const string DefaultName = "Times New Roman";
        internal const double DefaultSize = 12;

        public bool AllCaps { get; set; }
        public string Name { get; set; }
        public bool Bold { get; set; }
        public bool Bidi { get; set; }
        public bool BoldBi { get; set; }
        public Border Border { get { return border; } }
        public Color Color { get; set; }
        public bool DoubleStrikeThrough { get; set; }
        public bool Emboss { get; set; }
        public bool Engrave { get; set; }
        public bool Hidden { get; set; }
        public Color HighlightColor { get; set; }
        public bool Italic { get; set; }
        public bool ItalicBi { get; set; }
        public double Kerning { get; set; }
        public int LocaleId { get; set; }
        public int LocaleIdBi { get; set; }
        public int LocaleIdFarEast { get; set; }
        public string NameAscii { get; set; }
        public string NameBi { get; set; }
        public string NameFarEast { get; set; }
        public string NameOther { get; set; }
        public bool NoProofing { get; set; }
        public bool Outline { get; set; }
        public double Position { get; set; }
        public int Scaling { get; set; }
        public Shading Shading { get { return shading; } }
        public bool Shadow { get; set; }
        public double Size { get; set; }
        public double SizeBi { get; set; }
        public bool SmallCaps { get; set; }
        public double Spacing { get; set; }
        public bool StrikeThrough { get; set; }
        public object Style { get; set; }
        public StyleIdentifier StyleIdentifier { get; set; }
        public string StyleName { get; set; }
        public bool Subscript { get; set; }
        public bool Superscript { get; set; }
        public TextEffect TextEffect { get; set; }
        public Underline Underline { get; set; }
        public Color UnderlineColor { get; set; }

        internal Font Copy()
        {
            Font copy = (Font)MemberwiseClone();
            copy.border = (Border)border.Copy();
            copy.shading = (Shading)shading.Copy();
            return copy;
        }
    }

    public abstract class Inline : Node
    {
        private Font font = new Font();

        protected Inline(DocumentBase doc) : base(doc)
        {
        }

        public Font Font { get { return font; } }

        public Paragraph ParentParagraph { get { return ParentNode as Paragraph; } }

        internal override Node CloneTo(DocumentBase doc, bool deep)
        {
            Inline copy = (Inline)base.CloneTo(doc, deep);
            copy.font = font.Copy();
            return copy;
        }
    }

    public class Run : Inline
    {
        public Run(DocumentBase doc) : this(doc, string.Empty)
        {
        }

        public Run(DocumentBase doc, string text) : base(doc)
        {
            Text = text;
        }

        public override NodeType NodeType { get { return NodeType.Run; } }

        public string Text { get; set; }

        public override string GetText()
        {
            return Text;
        }

        public override bool Accept(DocumentVisitor visitor)
        {
            return visitor.VisitRun(this) != VisitorAction.Stop;
        }
    }

    public class SpecialChar : Inline
    {
        private readonly string text;

        public SpecialChar(DocumentBase doc, string text) : base(doc)
        {
            this.text = text;
        }

        public override NodeType NodeType { get { return NodeType.SpecialChar; } }

        public override string GetText()
        {
            return text;
        }

        public override bool Accept(DocumentVisitor visitor)
        {
            return visitor.VisitSpecialChar(this) != VisitorAction.Stop;
        }
    }

    public class BookmarkStart : Node
    {
        public BookmarkStart(DocumentBase doc, string name) : base(doc)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override NodeType NodeType { get { return NodeType.BookmarkStart; } }

        public override bool Accept(DocumentVisitor visitor)
        {
            return visitor.VisitBookmarkStart(this) != VisitorAction.Stop;
        }
    }

    public class BookmarkEnd : Node
    {
        public BookmarkEnd(DocumentBase doc, string name) : base(doc)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override NodeType NodeType { get { return NodeType.BookmarkEnd; } }

        public override bool Accept(DocumentVisitor visitor)
        {
            return visitor.VisitBookmarkEnd(this) != VisitorAction.Stop;
        }
    }

    public class Comment : CompositeNode
    {
        public Comment(DocumentBase doc) : base(doc)
        {
        }

        public override NodeType NodeType { get { return NodeType.Comment; } }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitCommentStart(this), () => visitor.VisitCommentEnd(this));
        }
    }

    public class Footnote : CompositeNode
    {
        public Footnote(DocumentBase doc) : base(doc)
        {
        }

        public override NodeType NodeType { get { return NodeType.Footnote; } }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitFootnoteStart(this), () => visitor.VisitFootnoteEnd(this));
        }
    }

    public class NodeImporter
    {
        private readonly DocumentBase destination;

        public NodeImporter(DocumentBase srcDoc, DocumentBase dstDoc, ImportFormatMode importFormatMode)
        {
            destination = dstDoc;
        }

        public Node ImportNode(Node srcNode, bool isImportChildren)
        {
            return destination.ImportNode(srcNode, isImportChildren);
        }
    }
}
