namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    using System;
    using Aspose.Words;
    using Aspose.Words.Fields;

    /// <summary>
    /// Visitor class that will enable block suppression.
    /// </summary>
    internal class BlockTemplateVisitor : DocumentVisitor
    {
        #region Fields

        /// <summary>
        /// Comment statement that contains information about the block to insert.
        /// </summary>
        private CommentTemplate commentTemplate;

        /// <summary>
        /// Template containing cells that are concerned.
        /// </summary>
        private Document document;

        /// <summary>
        /// Is the block visitor need to be called again.
        /// </summary>
        private bool needToBeResolvedAgain;
        #endregion Fields
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockTemplateVisitor" /> class.
        /// </summary>
        /// <param name="commentTemplate">The comment template.</param>
        /// <param name="document">The document.</param>
        /// <exception cref="System.ArgumentNullException">
        /// </exception>
        public BlockTemplateVisitor(CommentTemplate commentTemplate, Document document)
        {
            if (commentTemplate == null)
            {
                throw new ArgumentNullException("commentTemplate");
            }

            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            this.commentTemplate = commentTemplate;
            this.document = document;
        }
        #endregion Constructors
        #region Properties

        /// <summary>
        /// Gets a value indicating whether [need to be resolved again].
        /// </summary>
        /// <value>
        /// <c>true</c> if [need to be resolved again]; otherwise, <c>false</c>.
        /// </value>
        public bool NeedToBeResolvedAgain
        {
            get
            {
                return this.needToBeResolvedAgain;
            }
        }
        #endregion Properties
        #region Public methods

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Fields.FieldStart" /> node is encountered in the document.
        /// </summary>
        /// <param name="fieldStart">The node that is being visited.</param>
        /// <returns>
        /// Allows to control the continuation of the visitor algorithm when leaving the node.
        /// </returns>
        /// <remarks>
        /// The following image shows the enumerator order of the nodes in a very simple document
        /// that contains the text "Hello world" followed by a new paragraph.
        /// Each node is kept wrapped in braces inside the tree structure representing the document.
        /// <img src="..\..\Documentation\Images\OM\VisitingOrder.gif"/>
        /// </remarks>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            // Only the field start of this block's own comment triggers the insertion. Every other
            // field is passed over and the visit goes on.
            if (this.commentTemplate.FieldStart == fieldStart)
            {
                // Scans the sub-template, not the host, for statement comments. If it has any, the
                // caller must resolve the host again after insertion, because this visit stops
                // right after inserting.
                NodeList tmp = this.document.SelectNodes("//FieldStart");

                foreach (FieldStart fieldStartDoc in tmp)
                {
                    if (fieldStartDoc.FieldType == FieldType.FieldComments)
                    {
                        CommentType commentType = Comment.GetCommentType(fieldStartDoc);

                        if (commentType != CommentType.None)
                        {
                            this.needToBeResolvedAgain = true;
                            // One statement is enough to require another pass, so the scan ends
                            // there.
                            break;
                        }
                    }
                }

                DocumentBuilder builder = new DocumentBuilder(this.document);

                Node node = this.commentTemplate.FieldEnd.NextSibling;
                while (node != null)
                {
                    Node nodeToInsert = this.document.ImportNode(node, true);
                    builder.InsertNode(nodeToInsert);
                    Node nextNode = node.NextSibling;
                    node.Remove();
                    node = nextNode;
                }

                // Sub-template content goes after the paragraph that holds the comment's field
                // end, so it follows the statement in reading order.
                InsertDocument(this.commentTemplate.FieldEnd.GetAncestor(typeof(Paragraph)), this.document);

                // Remove comment
                this.commentTemplate.RemoveComment();

                // The host tree was changed under the visitor, so the visit ends here. Any
                // remaining statements are left to a later pass.
                return VisitorAction.Stop;
            }

            return VisitorAction.Continue;
        }
        #endregion Public methods
        #region Private methods

        /// <summary>
        /// Inserts a document after a specified node. Imports nodes from srcDoc if
        /// the document comes from a different document than the insertAfterNode document.
        /// The last paragraph in the body of srcDoc is not inserted.
        /// </summary>
        /// <param name="insertAfterNode">The insert after node.</param>
        /// <param name="srcDoc">The src doc.</param>
        /// <remarks>Insert document after node</remarks>
        private static void InsertDocument(Node insertAfterNode, Document srcDoc)
        {
            // Make sure that the node is either a paragraph or a table
            if ((insertAfterNode.NodeType != NodeType.Paragraph) &
                (insertAfterNode.NodeType != NodeType.Table))
            {
                throw new ArgumentException("The destination node should be either a paragraph or table.");
            }

            // Getting reference to the parent of the node
            CompositeNode dstStory = insertAfterNode.ParentNode;

            // Keep track of where to continue inserting the document
            NodeImporter importer = new NodeImporter(srcDoc, insertAfterNode.Document, ImportFormatMode.UseDestinationStyles);

            // Sections are flattened: only each section's body children are copied, so the
            // sub-template's headers, footers and page setup are not carried over. Where a style
            // name exists in both documents, the host's definition wins.
            foreach (Section srcSection in srcDoc.Sections)
            {
                foreach (Node srcNode in srcSection.Body)
                {
                    // Do not insert the last empty paragraph at the end of the section that is not specifically
                    if (srcNode.NodeType == NodeType.Paragraph)
                    {
                        Paragraph srcParagraph = (Paragraph)srcNode;
                        if (srcParagraph.IsEndOfSection && !srcParagraph.HasChildNodes)
                        {
                            // Dropping the trailing empty paragraph avoids a blank line after each
                            // inserted section. A final paragraph that has content is still
                            // inserted.
                            continue;
                        }
                    }

                    // Tell the NodeImporter to use the styles from the destination document
                    Node newNode = importer.ImportNode(srcNode, true);
                    // Each node goes after the one inserted before it, which keeps the source
                    // order. Inserting every node after the original anchor would reverse it.
                    dstStory.InsertAfter(newNode, insertAfterNode);

                    // Update insert location
                    insertAfterNode = newNode;
                }
            }
        }
        #endregion Private methods
    }
}
