// Stand-in for TX Text Control (paid word-processor control, not served). A plain Windows Forms
// control: it keeps its links and view settings, and renders nothing of the document loaded into
// it (no served package renders these formats).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TXTextControl
{
    public enum BinaryStreamType
    {
        InternalFormat,
        InternalUnicodeFormat,
        MSWord,
        RichTextFormat
    }

    public enum ViewMode
    {
        Normal,
        PageView,
        Print,
        PrintLayout
    }

    [Flags]
    public enum EditMode
    {
        Edit = 0,
        ReadOnly = 1,
        Draggable = 2
    }

    /// <summary>The place in the document that a link points to.</summary>
    public class DocumentTarget
    {
        private readonly TextControl owner;

        internal DocumentTarget(TextControl owner, int start)
        {
            this.owner = owner;
            Start = start;
        }

        /// <summary>The character position of the target, -1 when it is not in the document.</summary>
        public int Start { get; private set; }

        public void ScrollTo()
        {
            owner.ScrollLocation = new Point(owner.ScrollLocation.X, Start);
        }
    }

    public class DocumentLink
    {
        public DocumentLink(DocumentTarget documentTarget)
        {
            DocumentTarget = documentTarget;
        }

        public DocumentTarget DocumentTarget { get; private set; }
    }

    public class DocumentLinkCollection : IEnumerable
    {
        private readonly List<DocumentLink> links = new List<DocumentLink>();

        /// <summary>Removes the link; keepText tells whether the link's text stays in the document.</summary>
        public bool Remove(DocumentLink link, bool keepText)
        {
            return links.Remove(link);
        }

        public IEnumerator GetEnumerator()
        {
            return links.GetEnumerator();
        }
    }

    public class DocumentLinkEventArgs : EventArgs
    {
        public DocumentLinkEventArgs(DocumentLink documentLink)
        {
            DocumentLink = documentLink;
        }

        public DocumentLink DocumentLink { get; private set; }
    }

    public delegate void DocumentLinkEventHandler(object sender, DocumentLinkEventArgs e);

    public class TableCollection
    {
        public bool GridLines { get; set; }
    }

    public class TextControl : Control
    {
        public TextControl()
        {
            DocumentLinks = new DocumentLinkCollection();
            Tables = new TableCollection();
            PageSize = new Size(827, 1169);
        }

        public event DocumentLinkEventHandler DocumentLinkClicked;

        public ViewMode ViewMode { get; set; }

        public EditMode EditMode { get; set; }

        public bool AcceptsTab { get; set; }

        public Point ScrollLocation { get; set; }

        public Size PageSize { get; set; }

        public DocumentLinkCollection DocumentLinks { get; private set; }

        public TableCollection Tables { get; private set; }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                DocumentLinks = new DocumentLinkCollection();
                base.Text = value;
            }
        }

        public void Load(byte[] data, BinaryStreamType format)
        {
            DocumentLinks = new DocumentLinkCollection();
            ScrollLocation = Point.Empty;
            Invalidate();
        }
    }
}
