using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Tables;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// This class represents a loop block.
    /// </summary>
    internal class BlockLoop : Block
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockLoop"/> class.
        /// </summary>
        /// <param name="commentFor">The comment <see cref="CommentFor"/>.</param>
        /// <param name="commentEndFor">The comment <see cref="CommentEndFor"/>.</param>
        /// <exception cref="ArgumentNullException">If one of the parameter is a null object.</exception>
        public BlockLoop(CommentFor commentFor, CommentEndFor commentEndFor)
        {
            if (commentFor == null)
            {
                throw new ArgumentNullException("commentFor");
            }
            if (commentEndFor == null)
            {
                throw new ArgumentNullException("commentEndFor");
            }

            blockStart = commentFor;
            blockEnd = commentEndFor;
        }

        #endregion



        #region Methods

        /// <summary>
        /// Resolve <see cref="CommentFor"/> and <see cref="CommentEndFor"/> block.
        /// </summary>
        /// <param name="asposeTemplate">The Intermediate Representation of word document.</param>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="dataDelimiter">The data delimiter</param>
        /// <param name="culture">The culture</param>
        /// <returns>True, <see cref="CommentFor"/> has only one position variable not associated to a composite, and the resolve must be done again.</returns>
        public override bool ResolveBlock(Document asposeTemplate, IDataReferenceResolver dataResolver, char dataDelimiter, CultureInfo culture)
        {
            if (asposeTemplate == null)
            {
                throw new ArgumentNullException("asposeTemplate");
            }
            if (dataResolver == null)
            {
                throw new ArgumentNullException("dataResolver");
            }
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            CommentFor commentFor = (CommentFor)BlockStart;

            IEnumerable result = null;
            try
            {
                //Call ResolveDataReference to return an object
                result = (IEnumerable)dataResolver.Resolve(new DataReference(commentFor.Loop, dataDelimiter), culture).Content;
            }
            catch (UndefinedReferenceException exception)
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.UnableToResolveNull, "'list'"), exception);
            }
            catch (InvalidCastException exception)
            {
                throw new DocumentGeneratorException(NonLocalizedResources.InvalidParameterList, exception);
            }

            //COUNT NUMBER OF ITEM
            int numberOfItem = 0;
            // A first pass counts the items and rejects null entries before the document is
            // touched, so a null item aborts with the template unchanged.
            IEnumerator elements = result.GetEnumerator();
            while (elements.MoveNext())
            {
                if (elements.Current == null)
                {
                    throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ListItemIsNull, commentFor.Loop));
                }
                numberOfItem++;
            }

            CommentFor startComment = (CommentFor)BlockStart;
            CommentEndFor endComment = (CommentEndFor)BlockEnd;

            BlockLoopVisitor nodeVisitor = new BlockLoopVisitor(startComment, endComment);
            // The visitor records the nodes between the FOR and ENDFOR markers; every copy below
            // is cloned from this single recorded list.
            asposeTemplate.Accept(nodeVisitor);  // to record all nodes

            FieldStart position = BlockStart.FieldStart;

            //BASED ON NUMBER OF ITEM, COPY NODE
            for (int index = 0; index < numberOfItem; index++)
            {
                // Each copy is inserted before the position returned by the previous copy, so the
                // copies stay in list order. For 3 items, index takes the values 0, 1 and 2.
                position = InsertNodes(position, nodeVisitor.Nodes, startComment.Var, dataDelimiter, index);
            }

            // DELETE FOR AND ENDFOR BLOCK
            RemoveVisitor removeVisitor = new RemoveVisitor(position, endComment.FieldEnd);
            // The removal starts at the last returned position, so the original template block is
            // deleted and the inserted copies are kept. With an empty list, it starts at the FOR
            // marker itself.
            asposeTemplate.Accept(removeVisitor);  // to remove block for and end

            //Is the position variable mapped to a composite ?
            return nodeVisitor.NeedToBeResolvedAgain;
        }

        /// <summary>
        /// Insert nodes at a specified position.
        /// </summary>
        /// <param name="start">The first node.</param>
        /// <param name="nodes">The nodes.</param>
        /// <param name="var">The variable.</param>
        /// <param name="delimiter">The delimiter char.</param>
        /// <param name="index">The index</param>
        /// <returns>The last <see cref="FieldEnd"/> idientifier.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "TODO : see internal enhancement number 65454")]
        private static FieldStart InsertNodes(FieldStart start, IList<Node> nodes, string var, char delimiter, int index)
        {
            //EXTRACT COMPONENT
            CompositeNode currentComposite = start.GetAncestor(NodeType.Paragraph) as CompositeNode;
            Aspose.Words.Document currentDocument = start.GetAncestor(NodeType.Document) as Aspose.Words.Document;
            Section currentSection = start.GetAncestor(NodeType.Section) as Section;
            Body currentBody = start.GetAncestor(NodeType.Body) as Body;
            Cell currentCell = start.GetAncestor(NodeType.Cell) as Cell;
            HeaderFooter currentHeaderFooter = start.GetAncestor(NodeType.HeaderFooter) as HeaderFooter;

            Node position = start;
            for (int index2 = 0; index2 < nodes.Count; index2++)
            {
                Node node = nodes[index2];
                switch (node.NodeType)
                {
                    case NodeType.FieldStart:
                        FieldStart fieldStart = node.Clone(false) as FieldStart;
                        currentComposite.InsertBefore(fieldStart, position);
                        break;
                    case NodeType.FieldEnd:
                        FieldEnd fieldEnd = node.Clone(false) as FieldEnd;
                        currentComposite.InsertBefore(fieldEnd, position);
                        break;
                    case NodeType.FieldSeparator:
                        FieldSeparator fieldSeparator = node.Clone(false) as FieldSeparator;
                        currentComposite.InsertBefore(fieldSeparator, position);
                        break;
                    case NodeType.Run:
                        Run run = node.Clone(false) as Run;
                        // The loop variable is replaced by the item index. For example, with
                        // delimiter '.', var "i" and index 2, ".i." becomes ".2.". The form ending
                        // in an escaped quote is tried only when the delimited form is absent.
                        if (run.Text.Contains(delimiter + var + delimiter))
                        {
                            run.Text = run.Text.Replace(delimiter + var + delimiter, delimiter + index.ToString(CultureInfo.InvariantCulture) + delimiter);
                        }
                        else
                        {
                            if (run.Text.Contains(delimiter + var + "\\\""))
                            {
                                run.Text = run.Text.Replace(delimiter + var + "\\\"", delimiter + index.ToString(CultureInfo.InvariantCulture) + "\\\"");
                            }
                        }
                        currentComposite.InsertBefore(run, position);
                        break;
                    case NodeType.Table:
                        // A deep clone is needed because runs inside the table must have the
                        // variable replaced by the visitor.
                        Table table = node.Clone(true) as Table;
                        TableVisitor visitor = new TableVisitor(var, index, delimiter);
                        table.Accept(visitor);

                        Paragraph paragraph = currentComposite.Clone(false) as Paragraph;
                        // Everything from the current position to the end of the paragraph moves
                        // into a new paragraph placed after the table, so the inserted table
                        // splits the paragraph.
                        Node tmp = position;
                        while (tmp != null)
                        {
                            paragraph.AppendChild(tmp.Clone(true));
                            Node tmpRemove = tmp;
                            tmp = tmp.NextSibling;
                            tmpRemove.Remove();
                        }

                        if (currentCell != null)
                        {
                            currentCell.InsertAfter(paragraph, currentComposite);
                            // Both calls insert directly after currentComposite, so the table is
                            // inserted second and ends up before the paragraph.
                            currentCell.InsertAfter(table, currentComposite);
                        }
                        else if (currentHeaderFooter != null)
                        {
                            currentHeaderFooter.InsertAfter(paragraph, currentComposite);
                            currentHeaderFooter.InsertAfter(table, currentComposite);
                        }
                        else
                        {
                            currentBody.InsertAfter(paragraph, currentComposite);
                            currentBody.InsertAfter(table, currentComposite);
                        }

                        currentComposite = paragraph;
                        position = paragraph.FirstChild;
                        break;
                    case NodeType.Shape:
                        Shape shape = node.Clone(true) as Shape;
                        visitor = new TableVisitor(var, index, delimiter);
                        shape.Accept(visitor);
                        currentComposite.InsertBefore(shape, position);
                        break;
                    case NodeType.Paragraph:
                        // The recorded trailing paragraph is skipped, so each copy does not add an
                        // extra paragraph break at its end.
                        if (index2 == (nodes.Count - 1))
                        {
                            break;
                        }
                        paragraph = node.Clone(false) as Paragraph;
                        tmp = position;
                        while (tmp != null)
                        {
                            paragraph.AppendChild(tmp.Clone(true));
                            Node toRemove = tmp;
                            tmp = tmp.NextSibling;
                            toRemove.Remove();
                        }

                        if (currentCell != null)
                        {
                            currentCell.InsertAfter(paragraph, currentComposite);
                        }
                        else if (currentHeaderFooter != null)
                        {
                            currentHeaderFooter.InsertAfter(paragraph, currentComposite);
                        }
                        else
                        {
                            currentBody.InsertAfter(paragraph, currentComposite);
                        }

                        // The first split can leave the original paragraph empty; it is removed so
                        // no blank line is left before the copies.
                        if (index2 == 0 && currentComposite.ChildNodes.Count == 0)
                        {
                            currentComposite.Remove();
                        }

                        currentComposite = paragraph;
                        position = paragraph.FirstChild;
                        break;
                    case NodeType.Section:
                        Section section = node.Clone(false) as Section;
                        section.AppendChild(currentBody.Clone(false) as Body);
                        // stupid temporary list to store the nodes
                        // to be sure it is, don't reorganise the following block
                        IList<Node> result = new List<Node>();
                        while (position != null)
                        {
                            result.Add(position);
                            Node tmp2 = position;
                            position = tmp2.NextSibling;
                            tmp2.Remove();
                        }
                        CompositeNode newComposite = currentComposite.Clone(false) as CompositeNode;
                        foreach (Node aNode in result)
                        {
                            newComposite.AppendChild(aNode);
                        }
                        section.Body.AppendChild(newComposite);
                        tmp = currentComposite.NextSibling;
                        while (tmp != null)
                        {
                            section.Body.AppendChild(tmp.Clone(true));
                            Node toRemove = tmp;
                            tmp = tmp.NextSibling;
                            toRemove.Remove();
                        }
                        // The new section takes the rest of the paragraph and every following body
                        // node, so the content after the marker continues in the new section.
                        currentDocument.InsertAfter(section, currentSection);
                        currentSection = section;
                        currentBody = section.Body;
                        currentComposite = currentBody.FirstChild as CompositeNode;
                        position = currentComposite.FirstChild;
                        break;
                }
            }
            // This is null when the position is not a FieldStart, for example an empty paragraph
            // with no first child.
            return position as FieldStart;
        }

        #endregion
    }
}
