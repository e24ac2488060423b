using System;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Drawing;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Represent a document visitor dedicated to block condition DocumentGenerator comments.
    /// </summary>
    internal class BlockConditionVisitor : DocumentVisitor
    {
        #region Fields

        /// <summary>
        /// Set at the IF marker's field start and never cleared. From then on, kept field starts
        /// are checked for nested markers.
        /// </summary>
        private bool blockStart;
        private bool needToBeResolvedAgain;
        /// <summary>
        /// True while the walk is inside a region to drop. Every node visited while it is on is
        /// removed, including the marker fields themselves.
        /// </summary>
        private bool remove;
        /// <summary>
        /// Each container flag records that removal was already on when that container started. At
        /// its end the container is removed only if removal is still on, so a container holding a
        /// marker boundary is kept and only its inner nodes go.
        /// </summary>
        private bool paragraphStart;
        private bool sectionStart;
        private bool bodyStart;
        private bool tableStart;
        private bool cellStart;
        private bool rowStart;
        private bool shapeStart;
        private bool bookmarkStart;
        private bool commentStart;
        private bool footnoteStart;
        private bool groupShapeStart;
        private bool headerFooterStart;
        private bool documentStart;
        private CommentIf commentIf;
        private CommentElse commentElse;
        private CommentEndIf commentEndIf;
        /// <summary>
        /// The resolved condition. True keeps the content between IF and ELSE (or END IF) and drops
        /// the ELSE branch. False drops the IF branch and keeps the ELSE branch.
        /// </summary>
        private bool value;

        #endregion

        #region Properties

        /// <summary>
        /// Gets NeedToBeResolvedAgain.
        /// </summary>
        public bool NeedToBeResolvedAgain
        {
            get
            {
                return needToBeResolvedAgain;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// commentElse may be null for a block with no ELSE branch. IF and END IF are required.
        /// </summary>
        public BlockConditionVisitor(CommentIf commentIf, CommentElse commentElse, CommentEndIf commentEndIf, bool value)
        {
            if (commentIf == null)
            {
                throw new ArgumentNullException("commentIf");
            }
            if (commentEndIf == null)
            {
                throw new ArgumentNullException("commentEndIf");
            }
            this.commentIf = commentIf;
            this.commentElse = commentElse;
            this.commentEndIf = commentEndIf;
            this.value = value;
        }
        #endregion

        #region Overriden

        /// <summary>
        /// Called when the visitor visit a Body start.
        /// </summary>
        /// <param name="body">Body visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitBodyEnd(Body body)
        {
            if (body == null)
            {
                throw new ArgumentNullException("body");
            }
            // The whole body goes only when removal was on at both its start and its end. A body
            // that crosses a marker keeps whatever nodes were not removed.
            if (remove && bodyStart)
            {
                body.Remove();
            }
            // Cleared in every case, so the next body is judged only by its own start.
            bodyStart = false;
            return base.VisitBodyEnd(body);
        }

        /// <summary>
        /// Called when the visitor visit a Body start.
        /// </summary>
        /// <param name="body">Body visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitBodyStart(Body body)
        {
            // The start is recorded only when removal is already on. A container that begins
            // before the dropped region never qualifies for whole removal.
            if (remove)
            {
                bodyStart = true;
            }
            return base.VisitBodyStart(body);
        }

        /// <summary>
        /// Called when the DocumentVisiotr visits a bookmark end.
        /// </summary>
        /// <param name="bookmarkEnd">Node bookmark end visited</param>
        /// <returns>VisitorAction</returns> 
        public override VisitorAction VisitBookmarkEnd(BookmarkEnd bookmarkEnd)
        {
            if (bookmarkEnd == null)
            {
                throw new ArgumentNullException("bookmarkEnd");
            }
            if (remove && bookmarkStart)
            {
                bookmarkEnd.Remove();
            }
            bookmarkStart = false;
            return base.VisitBookmarkEnd(bookmarkEnd);
        }

        /// <summary>
        /// Called when the DocumentVisiotr visits a bookmark start.
        /// </summary>
        /// <param name="bookmarkStart">Node bookmark start visited</param>
        /// <returns>VisitorAction</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames",
            MessageId = "bookmarkStart", Justification = "this name is the most appropriate in this case according this method is public !")]
        public override VisitorAction VisitBookmarkStart(BookmarkStart bookmarkStart)
        {
            if (remove)
            {
                this.bookmarkStart = true;
            }
            return base.VisitBookmarkStart(bookmarkStart);
        }

        /// <summary>
        /// Called when the visitor visit a cell end.
        /// </summary>
        /// <param name="cell">Cell visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitCellEnd(Aspose.Words.Tables.Cell cell)
        {
            if (cell == null)
            {
                throw new ArgumentNullException("cell");
            }
            // The whole cell goes only when it lies entirely inside the dropped region. A row can
            // therefore lose some cells and keep others.
            if (remove && cellStart)
            {
                cell.Remove();
            }
            cellStart = false;
            return base.VisitCellEnd(cell);
        }

        /// <summary>
        /// Called when the visitor visit a cell start.
        /// </summary>
        /// <param name="cell">Cell visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitCellStart(Aspose.Words.Tables.Cell cell)
        {
            if (remove)
            {
                cellStart = true;
            }
            return base.VisitCellStart(cell);
        }

        /// <summary>
        /// Called when the visitor visit a comment end.
        /// </summary>
        /// <param name="comment">Comment visited</param>
        /// <returns>VisitorAction</returns>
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
        /// Called when the visitor visit a comment start.
        /// </summary>
        /// <param name="comment">Comment visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitCommentStart(Aspose.Words.Comment comment)
        {
            if (remove)
            {
                commentStart = true;
            }
            return base.VisitCommentStart(comment);
        }

        /// <summary>
        /// Called when the visitor visit a document end.
        /// </summary>
        /// <param name="doc">Document visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitDocumentEnd(Document doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }
            if (remove && documentStart)
            {
                doc.Remove();
            }
            documentStart = false;
            return base.VisitDocumentEnd(doc);
        }

        /// <summary>
        /// Called when the visitor visit a document start.
        /// </summary>
        /// <param name="doc">Document visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitDocumentStart(Document doc)
        {
            if (remove)
            {
                documentStart = true;
            }
            return base.VisitDocumentStart(doc);
        }

        /// <summary>
        /// Called when the visitor visit a field end.
        /// </summary>
        /// <param name="FieldEnd">FieldEnd visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitFieldEnd(FieldEnd fieldEnd)
        {
            if (fieldEnd == null)
            {
                throw new ArgumentNullException("fieldEnd");
            }
            // Each marker is a field. Its start, separator and inner nodes are dropped by the
            // other visits while removal is on, and its end is handled here to switch removal off
            // or leave it on for the next branch.
            if (value)
            {
                // IF end with a true condition: the IF branch that follows is kept, so removal
                // stops here.
                if (fieldEnd == commentIf.FieldEnd)
                {
                    remove = false;
                    Paragraph parentParagraph = fieldEnd.ParentParagraph;
                    // The parent is read first because the node is detached from it by Remove.
                    fieldEnd.Remove();
                    // A paragraph with no children left held only the marker, so it is dropped
                    // rather than left as an empty line.
                    if (parentParagraph.ChildNodes.Count == 0)
                    {
                        parentParagraph.Remove();
                    }
                    else
                    {
                        //Need to remove when reach next Paragraph
                        paragraphStart = true;
                    }
                    return base.VisitFieldEnd(fieldEnd);
                }
                if (commentElse != null)
                {
                    // With a true condition, reaching the ELSE end with removal on means the ELSE
                    // branch begins. Removal stays on through it up to END IF.
                    if (fieldEnd == commentElse.FieldEnd && remove == true)
                    {
                        Paragraph parentParagraph = fieldEnd.ParentParagraph;
                        fieldEnd.Remove();
                        if (parentParagraph.ChildNodes.Count == 0)
                        {
                            parentParagraph.Remove();
                        }
                        else
                        {
                            //Need to remove when reach next Paragraph
                            paragraphStart = true;
                        }
                        return base.VisitFieldEnd(fieldEnd);
                    }
                    else if (fieldEnd == commentEndIf.FieldEnd)
                    {
                        // END IF closes the block. Removal stops and the traversal is stopped, so
                        // no node after the block is visited.
                        remove = false;
                        Paragraph parentParagraph = fieldEnd.ParentParagraph;
                        fieldEnd.Remove();
                        if (parentParagraph.ChildNodes.Count == 0)
                        {
                            parentParagraph.Remove();
                        }
                        return VisitorAction.Stop;
                    }
                }
                else if (fieldEnd == commentEndIf.FieldEnd)
                {
                    // Without ELSE, removal has been on since the END IF start, and its end closes
                    // the block.
                    remove = false;
                    Paragraph parentParagraph = fieldEnd.ParentParagraph;
                    fieldEnd.Remove();
                    if (parentParagraph.ChildNodes.Count == 0)
                    {
                        parentParagraph.Remove();
                    }
                    return VisitorAction.Stop;
                }
            }
            else
            {
                // False condition: removal began at the IF start and stays on past the marker end,
                // so the IF branch content is dropped.
                if (fieldEnd == commentIf.FieldEnd && remove == true)
                {
                    Paragraph parentParagraph = fieldEnd.ParentParagraph;
                    fieldEnd.Remove();
                    if (parentParagraph.ChildNodes.Count == 0)
                    {
                        parentParagraph.Remove();
                    }
                    else
                    {
                        //Need to remove when reach next Paragraph
                        paragraphStart = true;
                    }
                    return base.VisitFieldEnd(fieldEnd);
                }
                else if (commentElse != null)
                {
                    // ELSE end with a false condition: the ELSE branch is kept, so removal stops
                    // here.
                    if (fieldEnd == commentElse.FieldEnd)
                    {
                        remove = false;
                        Paragraph parentParagraph = fieldEnd.ParentParagraph;
                        fieldEnd.Remove();
                        if (parentParagraph.ChildNodes.Count == 0)
                        {
                            parentParagraph.Remove();
                        }
                        else
                        {
                            //Need to remove when reach next Paragraph
                            paragraphStart = true;
                        }
                        return base.VisitFieldEnd(fieldEnd);
                    }
                    // Removal was switched back on at the END IF start, and its end closes the
                    // block.
                    if (fieldEnd == commentEndIf.FieldEnd)
                    {
                        remove = false;
                        Paragraph parentParagraph = fieldEnd.ParentParagraph;
                        fieldEnd.Remove();
                        if (parentParagraph.ChildNodes.Count == 0)
                        {
                            parentParagraph.Remove();
                        }
                        return VisitorAction.Stop;
                    }
                }
                else if (fieldEnd == commentEndIf.FieldEnd)
                {
                    // Without ELSE, the whole span from the IF start to the END IF end is dropped.
                    remove = false;
                    Paragraph parentParagraph = fieldEnd.ParentParagraph;
                    fieldEnd.Remove();
                    if (parentParagraph.ChildNodes.Count == 0)
                    {
                        parentParagraph.Remove();
                    }
                    return VisitorAction.Stop;
                }
            }
            // Ends of fields nested inside a dropped region.
            if (remove)
            {
                fieldEnd.Remove();
            }
            return base.VisitFieldEnd(fieldEnd);
        }

        /// <summary>
        /// Called when the visitor visit a field separator.
        /// </summary>
        /// <param name="FieldSeparator">FieldSeparator visited</param>
        /// <returns>VisitorAction</returns>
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
        /// Called when the visitor visit a field start.
        /// </summary>
        /// <param name="FieldStart">FieldStart visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }
            // Marks that the walk has reached this block. Field starts before it are never checked
            // for nested markers.
            if (fieldStart == commentIf.FieldStart)
            {
                blockStart = true;
            }
            //Check which field need to be remove
            if (value)
            {
                if (fieldStart == commentIf.FieldStart)
                {
                    remove = true;
                }
                if (commentElse != null)
                {
                    if (fieldStart == commentElse.FieldStart)
                    {
                        remove = true;
                    }
                }
                else if (fieldStart == commentEndIf.FieldStart)
                {
                    remove = true;
                }
            }
            else
            {
                if (fieldStart == commentIf.FieldStart)
                {
                    remove = true;
                }
                if (fieldStart == commentEndIf.FieldStart)
                {
                    remove = true;
                }
            }
            //Check if block need to be resolve again
            if (blockStart && !remove && Comment.GetCommentType(fieldStart) != CommentType.UnKnown)
            {
                needToBeResolvedAgain = true;
            }
            // A marker's own field start is removed together with the region it opens.
            if (remove)
            {
                fieldStart.Remove();
            }
            return base.VisitFieldStart(fieldStart);
        }

        /// <summary>
        /// Called when the visitor visit a footnote end.
        /// </summary>
        /// <param name="footnote">Footnote visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitFootnoteEnd(Aspose.Words.Footnote footnote)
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
        /// Called when the visitor visit a footnote start.
        /// </summary>
        /// <param name="footnote">Footnote visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitFootnoteStart(Aspose.Words.Footnote footnote)
        {
            if (remove)
            {
                footnoteStart = true;
            }
            return base.VisitFootnoteStart(footnote);
        }

        /// <summary>
        /// Called when the visitor visit a formfield.
        /// </summary>
        /// <param name="FormField">FormField visited</param>
        /// <returns>VisitorAction</returns>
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
        /// Called when the visitor visit a groupShape end.
        /// </summary>
        /// <param name="groupShape">GroupShape visited</param>
        /// <returns>VisitorAction</returns>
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
        /// Called when the visitor visit a groupShape start.
        /// </summary>
        /// <param name="groupShape">GroupShape visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitGroupShapeStart(GroupShape groupShape)
        {
            if (remove)
            {
                groupShapeStart = true;
            }
            return base.VisitGroupShapeStart(groupShape);
        }

        /// <summary>
        /// Called when the visitor visit a headerFooter end.
        /// </summary>
        /// <param name="headerFooter">HeaderFooter visited</param>
        /// <returns>VisitorAction</returns>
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
        /// Called when the visitor visit a headerFooter start.
        /// </summary>
        /// <param name="headerFooter">HeaderFooter visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitHeaderFooterStart(HeaderFooter headerFooter)
        {
            if (remove)
            {
                headerFooterStart = true;
            }
            return base.VisitHeaderFooterStart(headerFooter);
        }

        /// <summary>
        /// Called when the visitor visit a paragraph end.
        /// </summary>
        /// <param name="paragraph">Paragraph visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitParagraphEnd(Paragraph paragraph)
        {
            if (paragraph == null)
            {
                throw new ArgumentNullException("paragraph");
            }
            // A paragraph inside the dropped region, or one flagged after a marker shared it, is
            // removed at its end only if removal is still on then.
            if (remove && paragraphStart)
            {
                paragraph.Remove();
            }
            paragraphStart = false;
            return base.VisitParagraphEnd(paragraph);
        }

        /// <summary>
        /// Called when the visitor visit a paragraph start.
        /// </summary>
        /// <param name="paragraph">Paragraph visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitParagraphStart(Paragraph paragraph)
        {
            if (remove)
            {
                paragraphStart = true;
            }
            return base.VisitParagraphStart(paragraph);
        }

        /// <summary>
        /// Called when the visitor visit a row end.
        /// </summary>
        /// <param name="row">Row visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitRowEnd(Aspose.Words.Tables.Row row)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }
            if (remove && rowStart)
            {
                row.Remove();
            }
            rowStart = false;
            return base.VisitRowEnd(row);
        }

        /// <summary>
        /// Called when the visitor visit a row start.
        /// </summary>
        /// <param name="row">Row visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitRowStart(Aspose.Words.Tables.Row row)
        {
            if (remove)
            {
                rowStart = true;
            }
            return base.VisitRowStart(row);
        }

        /// <summary>
        /// Called when the visitor visit a section end.
        /// </summary>
        /// <param name="section">Section visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitSectionEnd(Section section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            // A section lying wholly inside the dropped region is removed together with its body
            // and headers and footers.
            if (remove && sectionStart)
            {
                section.Remove();
            }
            sectionStart = false;
            return base.VisitSectionEnd(section);
        }

        /// <summary>
        /// Called when the visitor visit a run.
        /// </summary>
        /// <param name="run">Run visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitRun(Run run)
        {
            if (run == null)
            {
                throw new ArgumentNullException("run");
            }
            // Text runs inside a dropped region. Runs in a kept branch are left as they are.
            if (remove)
            {
                run.Remove();
            }
            return base.VisitRun(run);
        }

        /// <summary>
        /// Called when the visitor visit a section start.
        /// </summary>
        /// <param name="section">Section visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitSectionStart(Section section)
        {
            if (remove)
            {
                sectionStart = true;
            }
            return base.VisitSectionStart(section);
        }

        /// <summary>
        /// Called when the visitor visits a shape end.
        /// </summary>
        /// <param name="shape">Node shape visited</param>
        /// <returns>VisitorAction</returns>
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
        /// Called when the visitor visits a shape start.
        /// </summary>
        /// <param name="shape">Node shape visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitShapeStart(Shape shape)
        {
            if (remove)
            {
                shapeStart = true;
            }
            return base.VisitShapeStart(shape);
        }

        /// <summary>
        /// Called when the visitor visits a specialChar.
        /// </summary>
        /// <param name="specialChar">Node specialChar visited</param>
        /// <returns>VisitorAction</returns>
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
        /// Called when the visitor visit a table end.
        /// </summary>
        /// <param name="table">Table visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitTableEnd(Aspose.Words.Tables.Table table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            if (remove && tableStart)
            {
                table.Remove();
            }
            tableStart = false;
            return base.VisitTableEnd(table);
        }

        /// <summary>
        /// Called when the visitor visit a table.
        /// </summary>
        /// <param name="table">Table visited</param>
        /// <returns>VisitorAction</returns>
        public override VisitorAction VisitTableStart(Aspose.Words.Tables.Table table)
        {
            if (remove)
            {
                tableStart = true;
            }
            return base.VisitTableStart(table);
        }
        #endregion
    }
}
