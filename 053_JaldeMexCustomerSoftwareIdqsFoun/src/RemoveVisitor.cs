using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Lists;
using Aspose.Words.Tables;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// This class represents a remove visitor for block loop.
    /// </summary>
    internal class RemoveVisitor : DocumentVisitor
    {
        #region Fields
        private FieldStart start;
        private FieldEnd end;
        private bool remove;
        private bool paragraphStart;
        private Stack<bool> paragraphStartStack;
        private bool sectionStart;
        private bool bodyStart;
        /// <summary>
        /// Tables can be nested, so a stack records, for each open table, whether removal was
        /// already active when that table started.
        /// </summary>
        private Stack<bool> tableStart;
        private bool cellStart;
        private bool rowStart;
        private Stack<bool> cellStartStack;
        private Stack<bool> rowStartStack;
        private bool shapeStart;
        private bool bookmarkStart;
        private bool commentStart;
        private bool footnoteStart;
        private bool groupShapeStart;
        private bool headerFooterStart;
        private bool documentStart;
        #endregion



        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveVisitor"/> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public RemoveVisitor(FieldStart start, FieldEnd end)
        {
            this.start = start;
            this.end = end;
            tableStart = new Stack<bool>();
            paragraphStartStack = new Stack<bool>();
            cellStartStack = new Stack<bool>();
            rowStartStack = new Stack<bool>();
        }
        #endregion



        #region Methods
        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Body"/> node has ended.
        /// </summary>
        /// <param name="body">The <see cref="T:Aspose.Words.Body"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitBodyEnd(Body body)
        {
            if (body == null)
            {
                throw new ArgumentNullException("body");
            }

            // A container is removed only if removal was on when it opened, so a container that
            // merely encloses the start marker survives.
            if (remove && bodyStart)
            {
                body.Remove();
            }
            // Bodies do not nest, so a single flag is cleared at the end visit; paragraphs, rows
            // and cells, which can nest, restore the enclosing one's flag from a stack.
            bodyStart = false;
            return base.VisitBodyEnd(body);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Body"/> node has began.
        /// </summary>
        /// <param name="body">The <see cref="T:Aspose.Words.Body"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitBodyStart(Body body)
        {
            if (remove)
            {
                bodyStart = true;
            }
            return base.VisitBodyStart(body);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.BookmarkEnd"/> node has ended.
        /// </summary>
        /// <param name="bookmarkEnd">The <see cref="T:Aspose.Words.BookmarkEnd"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitBookmarkEnd(BookmarkEnd bookmarkEnd)
        {
            if (bookmarkEnd == null)
            {
                throw new ArgumentNullException("bookmarkEnd");
            }

            // Bookmark start and end are separate nodes; the end is removed only when its start
            // was seen after removal began.
            if (remove && bookmarkStart)
            {
                bookmarkEnd.Remove();
            }
            bookmarkStart = false;
            return base.VisitBookmarkEnd(bookmarkEnd);
        }

        /// <summary>
        ///  Called when visiting of a <see cref="T:Aspose.Words.BookmarkStart"/> node has began.
        /// </summary>
        /// <param name="bookmarkStart">The <see cref="T:Aspose.Words.BookmarkStart"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "bookmarkStart", Justification = "this name is the most appropriate in this case according this method is public !")]
        public override VisitorAction VisitBookmarkStart(BookmarkStart bookmarkStart)
        {
            if (remove)
            {
                this.bookmarkStart = true;
            }
            return base.VisitBookmarkStart(bookmarkStart);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Tables.Cell"/> node has ended.
        /// </summary>
        /// <param name="cell">The <see cref="T:Aspose.Words.Tables.Cell"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitCellEnd(Cell cell)
        {
            if (cell == null)
            {
                throw new ArgumentNullException("cell");
            }

            if (remove && cellStart)
            {
                cell.Remove();
            }
            cellStart = cellStartStack.Pop();
            return base.VisitCellEnd(cell);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Tables.Cell"/> node has began.
        /// </summary>
        /// <param name="cell">The <see cref="T:Aspose.Words.Tables.Cell"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitCellStart(Cell cell)
        {
            cellStartStack.Push(cellStart);
            if (remove)
            {
                cellStart = true;
            }
            return base.VisitCellStart(cell);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Comment"/> node (the "[edited by.." highlighting) has ended.
        /// </summary>
        /// <param name="comment">The <see cref="T:Aspose.Words.Comment"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitCommentEnd(Aspose.Words.Comment comment)
        {
            if (comment == null)
            {
                throw new ArgumentNullException("comment");
            }

            if (remove && commentStart)
            {
                comment.Remove();
            }
            commentStart = false;
            return base.VisitCommentEnd(comment);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Comment"/> node (the "[edited by.." highlighting) has began.
        /// </summary>
        /// <param name="comment">The <see cref="T:Aspose.Words.Comment"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitCommentStart(Aspose.Words.Comment comment)
        {
            if (remove)
            {
                commentStart = true;
            }
            return base.VisitCommentStart(comment);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Document"/> node has ended.
        /// </summary>
        /// <param name="doc">The <see cref="T:Aspose.Words.Document"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitDocumentEnd(Aspose.Words.Document doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            // Removal is on at document start only if start is the document itself, so this branch
            // is not expected to fire from FOR/ENDFOR markers.
            if (remove && documentStart)
            {
                doc.Remove();
            }
            documentStart = false;
            return base.VisitDocumentEnd(doc);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Document"/> node has began.
        /// </summary>
        /// <param name="doc">The <see cref="T:Aspose.Words.Document"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitDocumentStart(Aspose.Words.Document doc)
        {
            if (remove)
            {
                documentStart = true;
            }
            return base.VisitDocumentStart(doc);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Fields.FieldEnd"/> node has been visited.
        /// </summary>
        /// <param name="fieldEnd">The <see cref="T:Aspose.Words.Fields.FieldEnd"/> node.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitFieldEnd(FieldEnd fieldEnd)
        {
            if (fieldEnd == null)
            {
                throw new ArgumentNullException("fieldEnd");
            }

            // The end field itself is removed before traversal stops, so both markers are deleted
            // together.
            if (remove)
            {
                fieldEnd.Remove();
            }
            if (fieldEnd == end)
            {
                // Stopping here leaves all content after the ENDFOR marker in place.
                return VisitorAction.Stop;
            }
            return base.VisitFieldEnd(fieldEnd);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Fields.FieldSeparator"/> node has been visited.
        /// </summary>
        /// <param name="fieldSeparator">The <see cref="T:Aspose.Words.Fields.FieldSeparator"/> node.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitFieldSeparator(FieldSeparator fieldSeparator)
        {
            if (fieldSeparator == null)
            {
                throw new ArgumentNullException("fieldSeparator");
            }

            if (remove)
            {
                fieldSeparator.Remove();
            }
            return base.VisitFieldSeparator(fieldSeparator);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Fields.FieldStart"/> node has been visited.
        /// </summary>
        /// <param name="fieldStart">The <see cref="T:Aspose.Words.Fields.FieldStart"/> node.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            // Removal starts with this node, so the start marker itself is deleted.
            if (fieldStart == start)
            {
                remove = true;
            }
            if (remove)
            {
                fieldStart.Remove();
            }
            return base.VisitFieldStart(fieldStart);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Footnote"/> node has ended.
        /// </summary>
        /// <param name="footnote">The <see cref="T:Aspose.Words.Footnote"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitFootnoteEnd(Footnote footnote)
        {
            if (footnote == null)
            {
                throw new ArgumentNullException("footnote");
            }

            if (remove && footnoteStart)
            {
                footnote.Remove();
            }
            footnoteStart = false;
            return base.VisitFootnoteEnd(footnote);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Footnote"/> node has began.
        /// </summary>
        /// <param name="footnote">The <see cref="T:Aspose.Words.Footnote"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitFootnoteStart(Footnote footnote)
        {
            if (remove)
            {
                footnoteStart = true;
            }
            return base.VisitFootnoteStart(footnote);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Fields.FormField"/> node has been visited.
        /// </summary>
        /// <param name="formField">The <see cref="T:Aspose.Words.Fields.FormField"/> node.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitFormField(FormField formField)
        {
            if (formField == null)
            {
                throw new ArgumentNullException("formField");
            }

            if (remove)
            {
                formField.Remove();
            }
            return base.VisitFormField(formField);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Drawing.GroupShape"/> node has ended.
        /// </summary>
        /// <param name="groupShape">The <see cref="T:Aspose.Words.Drawing.GroupShape"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitGroupShapeEnd(GroupShape groupShape)
        {
            if (groupShape == null)
            {
                throw new ArgumentNullException("groupShape");
            }

            if (remove && groupShapeStart)
            {
                groupShape.Remove();
            }
            groupShapeStart = false;
            return base.VisitGroupShapeEnd(groupShape);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Drawing.GroupShape"/> node has began.
        /// </summary>
        /// <param name="groupShape">The <see cref="T:Aspose.Words.Drawing.GroupShape"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitGroupShapeStart(GroupShape groupShape)
        {
            if (remove)
            {
                groupShapeStart = true;
            }
            return base.VisitGroupShapeStart(groupShape);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.HeaderFooter"/> node has ended.
        /// </summary>
        /// <param name="headerFooter">The <see cref="T:Aspose.Words.HeaderFooter"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitHeaderFooterEnd(HeaderFooter headerFooter)
        {
            if (headerFooter == null)
            {
                throw new ArgumentNullException("headerFooter");
            }

            if (remove && headerFooterStart)
            {
                headerFooter.Remove();
            }
            headerFooterStart = false;
            return base.VisitHeaderFooterEnd(headerFooter);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.HeaderFooter"/> node has began.
        /// </summary>
        /// <param name="headerFooter">The <see cref="T:Aspose.Words.HeaderFooter"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitHeaderFooterStart(HeaderFooter headerFooter)
        {
            if (remove)
            {
                headerFooterStart = true;
            }
            return base.VisitHeaderFooterStart(headerFooter);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Paragraph"/> node has ended.
        /// </summary>
        /// <param name="paragraph">The <see cref="T:Aspose.Words.Paragraph"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitParagraphEnd(Aspose.Words.Paragraph paragraph)
        {
            if (paragraph == null)
            {
                throw new ArgumentNullException("paragraph");
            }

            if (remove && paragraphStart)
            {
                paragraph.Remove();
            }
            paragraphStart = paragraphStartStack.Pop();
            return base.VisitParagraphEnd(paragraph);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Paragraph"/> node has began.
        /// </summary>
        /// <param name="paragraph">The <see cref="T:Aspose.Words.Paragraph"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitParagraphStart(Paragraph paragraph)
        {
            paragraphStartStack.Push(paragraphStart);
            if (remove)
            {
                paragraphStart = true;
            }
            return base.VisitParagraphStart(paragraph);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Tables.Row"/> node has ended.
        /// </summary>
        /// <param name="row">The <see cref="T:Aspose.Words.Tables.Row"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitRowEnd(Row row)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            if (remove && rowStart)
            {
                row.Remove();
            }
            rowStart = rowStartStack.Pop();
            return base.VisitRowEnd(row);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Tables.Row"/> node has began.
        /// </summary>
        /// <param name="row">The <see cref="T:Aspose.Words.Tables.Row"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitRowStart(Row row)
        {
            rowStartStack.Push(rowStart);
            if (remove)
            {
                rowStart = true;
            }
            return base.VisitRowStart(row);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Section"/> node has ended.
        /// </summary>
        /// <param name="section">The <see cref="T:Aspose.Words.Section"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitSectionEnd(Aspose.Words.Section section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            if (remove && sectionStart)
            {
                section.Remove();
            }
            sectionStart = false;
            return base.VisitSectionEnd(section);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Run"/> node is visited.
        /// </summary>
        /// <param name="run">The <see cref="T:Aspose.Words.Run"/> node.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitRun(Run run)
        {
            if (run == null)
            {
                throw new ArgumentNullException("run");
            }

            if (remove)
            {
                run.Remove();
            }

            return base.VisitRun(run);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Section"/> node has began.
        /// </summary>
        /// <param name="section">The <see cref="T:Aspose.Words.Section"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitSectionStart(Aspose.Words.Section section)
        {
            if (remove)
            {
                sectionStart = true;
            }
            return base.VisitSectionStart(section);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Drawing.Shape"/> node has ended.
        /// </summary>
        /// <param name="shape">The <see cref="T:Aspose.Words.Drawing.Shape"/> node. This node is already processed.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitShapeEnd(Shape shape)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }

            if (remove && shapeStart)
            {
                shape.Remove();
            }
            shapeStart = false;
            return base.VisitShapeEnd(shape);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Drawing.Shape"/> node has began.
        /// </summary>
        /// <param name="shape">The <see cref="T:Aspose.Words.Drawing.Shape"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitShapeStart(Shape shape)
        {
            if (remove)
            {
                shapeStart = true;
            }
            return base.VisitShapeStart(shape);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.SpecialChar"/> node has been visited.
        /// </summary>
        /// <param name="specialChar">The <see cref="T:Aspose.Words.SpecialChar"/> node.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitSpecialChar(SpecialChar specialChar)
        {
            if (specialChar == null)
            {
                throw new ArgumentNullException("specialChar");
            }

            if (remove)
            {
                specialChar.Remove();
            }
            return base.VisitSpecialChar(specialChar);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Tables.Table"/> node has ended.
        /// </summary>
        /// <param name="table">The <see cref="T:Aspose.Words.Tables.Table"/> node. This node is already processed.</param>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitTableEnd(Table table)
        {
            // Pop matches the Push in VisitTableStart; an unbalanced traversal would throw
            // InvalidOperationException on an empty stack.
            if (tableStart.Pop())
            {
                table.Remove();
            }
            return base.VisitTableEnd(table);
        }

        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Tables.Table"/> node has began.
        /// </summary>
        /// <param name="table">The <see cref="T:Aspose.Words.Tables.Table"/> node. This node is not processed yet.</param>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitTableStart(Table table)
        {
            // Pushed for every table, even when removal is off, so the pops stay paired with the
            // pushes.
            tableStart.Push(remove);
            return base.VisitTableStart(table);
        }
        #endregion
    }
}
