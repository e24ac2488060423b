// Stand-in for the paid Aspose.Words library (tables, fields, shapes, document builder).
// Written from the callers in 053 DocumentGenerator; only the members they use.
namespace Aspose.Words.Tables
{
    using System.Collections.Generic;

    public class TableCollection : NodeCollection<Table>
    {
        internal TableCollection(CompositeNode container) : base(container, NodeType.Table)
        {
        }
    }

    public class Table : CompositeNode
    {
        public Table(DocumentBase doc) : base(doc)
        {
        }

        public override NodeType NodeType { get { return NodeType.Table; } }

        public RowCollection Rows { get { return new RowCollection(this); } }

        public Row FirstRow { get { return (Row)GetChildNodes(NodeType.Row, false).ToList().Find(n => true); } }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitTableStart(this), () => visitor.VisitTableEnd(this));
        }
    }

    public class RowCollection : NodeCollection<Row>
    {
        internal RowCollection(CompositeNode container) : base(container, NodeType.Row)
        {
        }
    }

    public class Row : CompositeNode
    {
        public Row(DocumentBase doc) : base(doc)
        {
        }

        public override NodeType NodeType { get { return NodeType.Row; } }

        public CellCollection Cells { get { return new CellCollection(this); } }

        public Table ParentTable { get { return ParentNode as Table; } }

        public int IndexOf(Cell cell)
        {
            return children.IndexOf(cell);
        }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitRowStart(this), () => visitor.VisitRowEnd(this));
        }
    }

    public class CellCollection : NodeCollection<Cell>
    {
        internal CellCollection(CompositeNode container) : base(container, NodeType.Cell)
        {
        }
    }

    public class CellFormat
    {
        public double Width { get; set; }
    }

    public class Cell : Story
    {
        private CellFormat cellFormat = new CellFormat();

        public Cell(DocumentBase doc) : base(doc)
        {
        }

        public override NodeType NodeType { get { return NodeType.Cell; } }

        public CellFormat CellFormat { get { return cellFormat; } }

        internal override Node CloneTo(DocumentBase doc, bool deep)
        {
            Cell copy = (Cell)base.CloneTo(doc, deep);
            copy.cellFormat = new CellFormat { Width = cellFormat.Width };
            return copy;
        }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitCellStart(this), () => visitor.VisitCellEnd(this));
        }
    }
}

namespace Aspose.Words.Fields
{
    public enum FieldType { FieldNone = 0, FieldComments = 19, FieldMergeField = 59, FieldPage = 33, FieldNumPages = 26, FieldDate = 31, FieldOther = 1000 }

    public abstract class FieldChar : Inline
    {
        protected FieldChar(DocumentBase doc, FieldType fieldType) : base(doc)
        {
            FieldType = fieldType;
        }

        public FieldType FieldType { get; internal set; }
    }

    public class FieldStart : FieldChar
    {
        public FieldStart(DocumentBase doc, FieldType fieldType) : base(doc, fieldType)
        {
        }

        public override NodeType NodeType { get { return NodeType.FieldStart; } }

        public override string GetText()
        {
            return "\u0013";
        }

        public override bool Accept(DocumentVisitor visitor)
        {
            return visitor.VisitFieldStart(this) != VisitorAction.Stop;
        }
    }

    public class FieldSeparator : FieldChar
    {
        public FieldSeparator(DocumentBase doc, FieldType fieldType) : base(doc, fieldType)
        {
        }

        public override NodeType NodeType { get { return NodeType.FieldSeparator; } }

        public override string GetText()
        {
            return "\u0014";
        }

        public override bool Accept(DocumentVisitor visitor)
        {
            return visitor.VisitFieldSeparator(this) != VisitorAction.Stop;
        }
    }

    public class FieldEnd : FieldChar
    {
        public FieldEnd(DocumentBase doc, FieldType fieldType) : base(doc, fieldType)
        {
        }

        public override NodeType NodeType { get { return NodeType.FieldEnd; } }

        public override string GetText()
        {
            return "\u0015";
        }

        public override bool Accept(DocumentVisitor visitor)
        {
            return visitor.VisitFieldEnd(this) != VisitorAction.Stop;
        }
    }

    public class FormField : Inline
    {
        public FormField(DocumentBase doc) : base(doc)
        {
        }

        public string Name { get; set; }

        public override NodeType NodeType { get { return NodeType.FormField; } }

        public override bool Accept(DocumentVisitor visitor)
        {
            return visitor.VisitFormField(this) != VisitorAction.Stop;
        }
    }
}

namespace Aspose.Words.Drawing
{
    public enum ShapeType { NonPrimitive = 0, Rectangle = 1, TextBox = 202, Image = 75, Group = -1 }

    public enum WrapType { None, Inline, TopBottom, Square, Tight, Through }

    public enum RelativeHorizontalPosition { Margin, Page, Column, Character }

    public enum RelativeVerticalPosition { Margin, Page, Paragraph, Line }

    public enum HorizontalAlignment { None, Left, Center, Right, Inside, Outside }

    public enum VerticalAlignment { None, Top, Center, Bottom, Inside, Outside }

    public class ImageData
    {
        public byte[] ImageBytes { get; set; }
    }

    public abstract class ShapeBase : CompositeNode
    {
        protected ShapeBase(DocumentBase doc) : base(doc)
        {
            WrapType = WrapType.Inline;
        }

        public double Width { get; set; }
        public double Height { get; set; }
        public WrapType WrapType { get; set; }
        public bool BehindText { get; set; }
        public RelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        public RelativeVerticalPosition RelativeVerticalPosition { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Paragraph ParentParagraph { get { return ParentNode as Paragraph; } }
    }

    public class Shape : ShapeBase
    {
        private ImageData imageData = new ImageData();

        public Shape(DocumentBase doc, ShapeType shapeType) : base(doc)
        {
            ShapeType = shapeType;
        }

        public ShapeType ShapeType { get; private set; }

        public ImageData ImageData { get { return imageData; } }

        public override NodeType NodeType { get { return NodeType.Shape; } }

        internal override Node CloneTo(DocumentBase doc, bool deep)
        {
            Shape copy = (Shape)base.CloneTo(doc, deep);
            copy.imageData = new ImageData { ImageBytes = imageData.ImageBytes };
            return copy;
        }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitShapeStart(this), () => visitor.VisitShapeEnd(this));
        }
    }

    public class GroupShape : ShapeBase
    {
        public GroupShape(DocumentBase doc) : base(doc)
        {
        }

        public override NodeType NodeType { get { return NodeType.GroupShape; } }

        public override bool Accept(DocumentVisitor visitor)
        {
            return AcceptComposite(visitor, () => visitor.VisitGroupShapeStart(this), () => visitor.VisitGroupShapeEnd(this));
        }
    }
}

namespace Aspose.Words
{
    using System;
    using System.IO;
    using Aspose.Words.Drawing;

    /// <summary>Inserts nodes at a cursor: before a node, or at the end of a paragraph.</summary>
    public class DocumentBuilder
    {
        private readonly Document document;
        private Paragraph paragraph;
        private Node before;

        public DocumentBuilder(Document doc)
        {
            document = doc;
            MoveTo(doc.FirstSection.Body.LastParagraph ?? (Node)doc.FirstSection.Body.AppendChild(new Paragraph(doc)));
        }

        public Document Document { get { return document; } }

        public void MoveTo(Node node)
        {
            if (node is Paragraph)
            {
                paragraph = (Paragraph)node;
                before = null;
            }
            else
            {
                paragraph = (Paragraph)node.GetAncestor(NodeType.Paragraph);
                before = node;
            }
        }

        /// <summary>Moves to the paragraph of the given header or footer of the current section, creating it if needed.</summary>
        public void MoveToHeaderFooter(HeaderFooterType headerFooterType)
        {
            Section section = (Section)paragraph.GetAncestor(NodeType.Section);
            HeaderFooter headerFooter = null;
            foreach (HeaderFooter item in section.HeadersFooters)
                if (item.HeaderFooterType == headerFooterType)
                    headerFooter = item;
            if (headerFooter == null)
                headerFooter = (HeaderFooter)section.AppendChild(new HeaderFooter(document, headerFooterType));
            if (headerFooter.FirstParagraph == null)
                headerFooter.AppendChild(new Paragraph(document));
            MoveTo(headerFooter.FirstParagraph);
        }

        public void InsertNode(Node node)
        {
            if (node is Inline || node is ShapeBase)
            {
                paragraph.InsertBefore(node, before);
                return;
            }
            // A block-level node goes after the current paragraph.
            paragraph.ParentNode.InsertAfter(node, paragraph);
        }

        public Shape InsertImage(System.Drawing.Image image)
        {
            return InsertImage(image, image.Width * 72.0 / image.HorizontalResolution, image.Height * 72.0 / image.VerticalResolution);
        }

        public Shape InsertImage(System.Drawing.Image image, double width, double height)
        {
            Shape shape = new Shape(document, ShapeType.Image);
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                shape.ImageData.ImageBytes = stream.ToArray();
            }
            shape.Width = width;
            shape.Height = height;
            InsertNode(shape);
            return shape;
        }
    }
}
