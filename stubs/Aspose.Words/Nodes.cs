// Stand-in for the paid Aspose.Words library (document object model: nodes, composites, visitor).
// Written from the callers in 053 DocumentGenerator; only the members they use. The tree lives in
// memory; DocxIO.cs loads and saves it as a Word file through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;

    public enum NodeType
    {
        Any, Document, Section, Body, HeaderFooter, Table, Row, Cell, Paragraph, BookmarkStart, BookmarkEnd,
        GroupShape, Shape, Comment, Footnote, Run, FieldStart, FieldSeparator, FieldEnd, FormField, SpecialChar
    }

    public enum VisitorAction { Continue, SkipThisNode, Stop }

    public abstract class Node
    {
        private readonly DocumentBase document;
        internal CompositeNode parent;

        protected Node(DocumentBase doc)
        {
            document = doc;
        }

        public abstract NodeType NodeType { get; }

        public CompositeNode ParentNode { get { return parent; } }

        public DocumentBase Document { get { return document ?? this as DocumentBase; } }

        public Node NextSibling
        {
            get
            {
                if (parent == null) return null;
                int i = parent.children.IndexOf(this);
                return i + 1 < parent.children.Count ? parent.children[i + 1] : null;
            }
        }

        public virtual bool IsComposite { get { return false; } }

        public void Remove()
        {
            if (parent != null)
                parent.RemoveChild(this);
        }

        public CompositeNode GetAncestor(NodeType ancestorType)
        {
            CompositeNode node = parent;
            while (node != null && node.NodeType != ancestorType)
                node = node.parent;
            return node;
        }

        public CompositeNode GetAncestor(Type ancestorType)
        {
            CompositeNode node = parent;
            while (node != null && !ancestorType.IsInstanceOfType(node))
                node = node.parent;
            return node;
        }

        public Node Clone(bool isCloneChildren)
        {
            return CloneTo(document, isCloneChildren);
        }

        internal virtual Node CloneTo(DocumentBase doc, bool deep)
        {
            Node copy = (Node)MemberwiseClone();
            copy.parent = null;
            typeof(Node).GetField("document", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(copy, doc);
            return copy;
        }

        public virtual string GetText()
        {
            return string.Empty;
        }

        public abstract bool Accept(DocumentVisitor visitor);

        /// <summary>The node as plain text: field characters dropped, paragraph ends as line breaks.</summary>
        public string ToTxt()
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in GetText())
            {
                if (c == '\r') sb.Append(Environment.NewLine);
                else if (c != '\u0013' && c != '\u0014' && c != '\u0015') sb.Append(c);
            }
            return sb.ToString();
        }

        public Range Range { get { return new Range(this); } }

        internal static bool Stop(VisitorAction action)
        {
            return action == VisitorAction.Stop;
        }
    }

    public abstract class CompositeNode : Node, IEnumerable
    {
        internal readonly List<Node> children = new List<Node>();

        protected CompositeNode(DocumentBase doc) : base(doc)
        {
        }

        public override bool IsComposite { get { return true; } }

        public NodeCollection ChildNodes { get { return new NodeCollection(this, NodeType.Any, false); } }

        public Node FirstChild { get { return children.Count > 0 ? children[0] : null; } }

        public Node LastChild { get { return children.Count > 0 ? children[children.Count - 1] : null; } }

        public bool HasChildNodes { get { return children.Count > 0; } }

        public Node AppendChild(Node newChild)
        {
            return InsertAt(children.Count, newChild);
        }

        public Node InsertBefore(Node newChild, Node refChild)
        {
            return InsertAt(refChild == null ? children.Count : IndexOf(refChild), newChild);
        }

        public Node InsertAfter(Node newChild, Node refChild)
        {
            return InsertAt(refChild == null ? 0 : IndexOf(refChild) + 1, newChild);
        }

        public Node RemoveChild(Node oldChild)
        {
            children.Remove(oldChild);
            oldChild.parent = null;
            return oldChild;
        }

        public void RemoveAllChildren()
        {
            foreach (Node child in children)
                child.parent = null;
            children.Clear();
        }

        public int IndexOf(Node child)
        {
            int index = children.IndexOf(child);
            if (index < 0)
                throw new ArgumentException("The reference node is not a child of this node.");
            return index;
        }

        private Node InsertAt(int index, Node newChild)
        {
            if (newChild.parent != null)
            {
                if (newChild.parent == this && children.IndexOf(newChild) < index) index--;
                newChild.parent.RemoveChild(newChild);
            }
            children.Insert(index, newChild);
            newChild.parent = this;
            return newChild;
        }

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep)
        {
            return new NodeCollection(this, nodeType, isDeep);
        }

        /// <summary>The collection is always live here: it reads the tree on each use.</summary>
        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep, bool isLive)
        {
            return new NodeCollection(this, nodeType, isDeep);
        }

        /// <summary>Supports the forms that the callers use: "//Name" (every node of that type in the
        /// document, as XPath reads it) and ".//Name" (every descendant of this node).</summary>
        public NodeList SelectNodes(string xpath)
        {
            CompositeNode root = xpath.StartsWith(".") ? this : (CompositeNode)Document;
            string name = xpath.TrimStart('.', '/');
            NodeType type = (NodeType)Enum.Parse(typeof(NodeType), name, true);
            return new NodeList(new NodeCollection(root, type, true).ToList());
        }

        internal override Node CloneTo(DocumentBase doc, bool deep)
        {
            CompositeNode copy = (CompositeNode)base.CloneTo(doc, deep);
            typeof(CompositeNode).GetField("children", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(copy, new List<Node>());
            if (deep)
                foreach (Node child in children)
                    copy.AppendChild(child.CloneTo(doc, true));
            return copy;
        }

        public override string GetText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Node child in children)
                sb.Append(child.GetText());
            return sb.ToString();
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        /// <summary>Visits the children in order, as long as the visitor does not stop.</summary>
        internal bool AcceptChildren(DocumentVisitor visitor)
        {
            foreach (Node child in children.ToArray())
            {
                if (child.parent != this) continue;
                if (!child.Accept(visitor)) return false;
            }
            return true;
        }

        /// <summary>Start, children unless skipped, end; false once the visitor stops.</summary>
        internal bool AcceptComposite(DocumentVisitor visitor, Func<VisitorAction> start, Func<VisitorAction> end)
        {
            VisitorAction action = start();
            if (action == VisitorAction.Stop) return false;
            if (action == VisitorAction.Continue && !AcceptChildren(visitor)) return false;
            return end() != VisitorAction.Stop;
        }
    }

    public class NodeCollection : IEnumerable
    {
        private readonly CompositeNode container;
        private readonly NodeType nodeType;
        private readonly bool isDeep;

        internal NodeCollection(CompositeNode container, NodeType nodeType, bool isDeep)
        {
            this.container = container;
            this.nodeType = nodeType;
            this.isDeep = isDeep;
        }

        internal CompositeNode Container { get { return container; } }

        internal List<Node> ToList()
        {
            List<Node> list = new List<Node>();
            Collect(container, list);
            return list;
        }

        private void Collect(CompositeNode node, List<Node> list)
        {
            foreach (Node child in node.children)
            {
                if (nodeType == NodeType.Any || child.NodeType == nodeType)
                    list.Add(child);
                if (isDeep && child is CompositeNode)
                    Collect((CompositeNode)child, list);
            }
        }

        public int Count { get { return ToList().Count; } }

        public Node this[int index]
        {
            get
            {
                List<Node> list = ToList();
                return list[index < 0 ? list.Count + index : index];
            }
        }

        public void Add(Node node)
        {
            container.AppendChild(node);
        }

        public void Insert(int index, Node node)
        {
            if (index >= Count) container.AppendChild(node);
            else container.InsertBefore(node, this[index]);
        }

        public void Remove(Node node)
        {
            node.Remove();
        }

        public void Clear()
        {
            foreach (Node node in ToList())
                node.Remove();
        }

        public int IndexOf(Node node)
        {
            return ToList().IndexOf(node);
        }

        public Node[] ToArray()
        {
            return ToList().ToArray();
        }

        public IEnumerator GetEnumerator()
        {
            return ToList().GetEnumerator();
        }
    }

    public class NodeCollection<T> : NodeCollection, IEnumerable<T> where T : Node
    {
        internal NodeCollection(CompositeNode container, NodeType nodeType) : base(container, nodeType, false)
        {
        }

        public new T this[int index] { get { return (T)base[index]; } }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            foreach (Node node in ToList())
                yield return (T)node;
        }
    }

    public class NodeList : IEnumerable
    {
        private readonly List<Node> nodes;

        internal NodeList(List<Node> nodes)
        {
            this.nodes = nodes;
        }

        public int Count { get { return nodes.Count; } }

        public Node this[int index] { get { return nodes[index]; } }

        public IEnumerator GetEnumerator()
        {
            return nodes.GetEnumerator();
        }
    }

    public class Range
    {
        private readonly Node node;

        internal Range(Node node)
        {
            this.node = node;
        }

        public string Text { get { return node.GetText(); } }
    }

    public abstract class DocumentVisitor
    {
        public virtual VisitorAction VisitDocumentStart(Document doc) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitDocumentEnd(Document doc) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitSectionStart(Section section) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitSectionEnd(Section section) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitBodyStart(Body body) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitBodyEnd(Body body) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitHeaderFooterStart(HeaderFooter headerFooter) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitHeaderFooterEnd(HeaderFooter headerFooter) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitParagraphStart(Paragraph paragraph) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitParagraphEnd(Paragraph paragraph) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitTableStart(Tables.Table table) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitTableEnd(Tables.Table table) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitRowStart(Tables.Row row) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitRowEnd(Tables.Row row) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitCellStart(Tables.Cell cell) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitCellEnd(Tables.Cell cell) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitShapeStart(Drawing.Shape shape) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitShapeEnd(Drawing.Shape shape) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitGroupShapeStart(Drawing.GroupShape groupShape) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitGroupShapeEnd(Drawing.GroupShape groupShape) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitCommentStart(Comment comment) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitCommentEnd(Comment comment) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitFootnoteStart(Footnote footnote) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitFootnoteEnd(Footnote footnote) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitRun(Run run) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitFieldStart(Fields.FieldStart fieldStart) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitFieldSeparator(Fields.FieldSeparator fieldSeparator) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitFieldEnd(Fields.FieldEnd fieldEnd) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitFormField(Fields.FormField formField) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitBookmarkStart(BookmarkStart bookmarkStart) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitBookmarkEnd(BookmarkEnd bookmarkEnd) { return VisitorAction.Continue; }
        public virtual VisitorAction VisitSpecialChar(SpecialChar specialChar) { return VisitorAction.Continue; }
    }
}
