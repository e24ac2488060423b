namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Aspose.Words;
    using Aspose.Words.Drawing;
    using Aspose.Words.Fields;
    using Aspose.Words.Tables;

    /// <summary>
    /// Visitor class that will enable block suppression.
    /// </summary>
    internal class BlockTableVisitor : DocumentVisitor
    {
        #region Fields

        /// <summary>
        /// Comment table that contains all necessary information for the current table to create.
        /// </summary>
        private CommentTable commentTable;

        /// <summary>
        /// Character to use as delimiter.
        /// </summary>
        private char delimiter;

        /// <summary>
        /// Variable referencing the list.
        /// </summary>
        private string @var;

        /// <summary>
        /// Number of lines to create.
        /// </summary>
        private int nbRows;

        /// <summary>
        /// Document visitor need to be called again if true.
        /// </summary>
        private bool needToBeResolvedAgain;

        /// <summary>
        /// List of headers used on shape to update.
        /// </summary>
        private SortedList<int, CommentHeader> headers;

        /// <summary>
        /// Current table is treating by the visitor.
        /// </summary>
        private Table currentTable;

        /// <summary>
        /// Current row is treating by the visitor.
        /// </summary>
        private Row currentRow;

        /// <summary>
        /// Current shape is treating by the visitor.
        /// </summary>
        private Shape currentShape;

        /// <summary>
        /// Current group shape is treating by the visitor
        /// </summary>
        private GroupShape currentGroupShape;
        #endregion Fields
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockTableVisitor" /> class.
        /// </summary>
        /// <param name="commentTable">The comment table.</param>
        /// <param name="nbRows">The nb rows.</param>
        /// <param name="var">The variable referencing the list.</param>
        /// <param name="delimiter">The delimiter.</param>
        /// <param name="headers">The headers.</param>
        /// <exception cref="System.ArgumentNullException">commentTable</exception>
        /// <exception cref="System.ArgumentNullException">var</exception>
        /// <exception cref="System.ArgumentException">InvalidRowCount; nbRows</exception>
        public BlockTableVisitor(CommentTable commentTable, int nbRows, string @var, char delimiter, SortedList<int, CommentHeader> headers)
        {
            if (commentTable == null)
            {
                throw new ArgumentNullException("commentTable");
            }

            if (@var == null)
            {
                throw new ArgumentNullException("var");
            }

            // Zero is accepted: the marker and template rows are removed and no rows are added.
            // Only negative counts are refused. The headers argument may be null, which skips
            // header adjustment.
            if (nbRows < 0)
            {
                throw new ArgumentException(NonLocalizedResources.InvalidRowCount, "nbRows");
            }

            this.commentTable = commentTable;
            this.delimiter = delimiter;
            this.@var = @var;
            this.nbRows = nbRows;
            this.headers = headers;
        }
        #endregion Constructors
        #region Properties

        /// <summary>
        /// Gets a value indicating whether document visitor need to be called again.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [need to be resolved again]; otherwise, <c>false</c>.
        /// </value>
        public bool NeedToBeResolvedAgain
        {
            get
            {
                return this.needToBeResolvedAgain;
            }
        }
        #endregion Properties
        #region Public Methods

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Fields.FieldStart" /> node is encountered in the document.
        /// </summary>
        /// <param name="fieldStart">The node that is being visited.</param>
        /// <returns>
        /// Allows to control the continuation of the visitor algorithm when leaving the node.
        /// </returns>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            // currentRow is set only between a row's start and end. A matching comment outside any
            // row therefore falls through, and the visit goes on.
            if (this.commentTable.FieldStart == fieldStart && this.currentRow != null)
            {
                // The row holding the comment is a marker row, and the row right after it is the
                // template that is repeated. If the marker is the last row, nothing changes but
                // the visit still stops.
                Row nextRow = this.currentRow.NextSibling as Row;

                if (nextRow != null)
                {
                    // Clones go in before the template row, one per item, with indexes 0 to nbRows
                    // - 1. Example: nbRows = 3 gives rows for indexes 0, 1 and 2. Once the marker
                    // and template rows are removed, the table has grown by one row.
                    for (int i = 0; i < this.nbRows; i++)
                    {
                        Row rowClone = this.ReplaceRow(nextRow, this.@var, i);
                        this.currentTable.InsertBefore(rowClone, nextRow);
                    }

                    // Marker and template rows are removed only after every clone exists, since
                    // each clone is made from the template row and placed relative to it.
                    this.currentRow.Remove();
                    nextRow.Remove();

                    // Header shapes are adjusted only when the comment is visited inside a shape
                    // that is itself inside a group shape. Both fields are reset to null at their
                    // end nodes, so elsewhere this is skipped.
                    if (this.headers != null && this.currentGroupShape != null && this.currentShape != null)
                    {
                        foreach (int index in this.headers.Keys)
                        {
                            // Keys are column indexes. Each header's shape takes the width of that
                            // column in the table's first row, as it stands after the rows were
                            // replaced.
                            this.AdjustHeader(this.headers[index].Shape, index);
                        }
                    }
                }

                // Rows were removed from under the visitor, including the one being visited, so
                // the visit must not go on.
                return VisitorAction.Stop;
            }

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Set width of a shape from another cell width.
        /// </summary>
        /// <param name="headerShape">Header shape.</param>
        /// <param name="columnIndex">Index of column to adjust.</param>
        private void AdjustHeader(Shape headerShape, int columnIndex)
        {
            // Indexes outside the first row's cells are ignored, and that header keeps its width.
            // Example: with 4 cells, indexes 0 to 3 are applied and 4 is skipped.
            if (this.currentTable.FirstRow != null && columnIndex < this.currentTable.FirstRow.Cells.Count && columnIndex >= 0)
            {
                headerShape.Width = this.currentTable.FirstRow.Cells[columnIndex].CellFormat.Width;
            }
        }

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Tables.Table" /> node is starting to be visited.
        /// </summary>
        /// <param name="table">The node that is being visited.</param>
        /// <returns>Allows to control the continuation of the visitor algorithm when leaving the node.</returns>
        public override VisitorAction VisitTableStart(Table table)
        {
            this.currentTable = table;
            return base.VisitTableStart(table);
        }

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Tables.Table" /> node has been visited.
        /// </summary>
        /// <param name="table">The node that is being visited.</param>
        /// <returns>Allows to control the continuation of the visitor algorithm when leaving the node.</returns>
        public override VisitorAction VisitTableEnd(Table table)
        {
            this.currentTable = table.GetAncestor(NodeType.Table) as Table;
            return base.VisitTableEnd(table);
        }

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Tables.Cell" /> node is starting to be visited.
        /// </summary>
        /// <param name="cell">The node that is being visited.</param>
        /// <returns>Allows to control the continuation of the visitor algorithm when leaving the node.</returns>
        public override VisitorAction VisitCellStart(Cell cell)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Tables.Cell" /> node has been visited.
        /// </summary>
        /// <param name="cell">The node that is being visited.</param>
        /// <returns>Allows to control the continuation of the visitor algorithm when leaving the node.</returns>
        public override VisitorAction VisitCellEnd(Cell cell)
        {
            return base.VisitCellEnd(cell);
        }

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Tables.Row" /> node is starting to be visited.
        /// </summary>
        /// <param name="row">The node that is being visited.</param>
        /// <returns>Allows to control the continuation of the visitor algorithm when leaving the node.</returns>
        public override VisitorAction VisitRowStart(Row row)
        {
            // The field start handler relies on this being null whenever the visit is outside a
            // row.
            this.currentRow = row;
            return base.VisitRowStart(row);
        }

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Tables.Row" /> node has been visited.
        /// </summary>
        /// <param name="row">The node that is being visited.</param>
        /// <returns>Allows to control the continuation of the visitor algorithm when leaving the node.</returns>
        public override VisitorAction VisitRowEnd(Row row)
        {
            this.currentRow = null;
            return base.VisitRowEnd(row);
        }

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Drawing.GroupShape" /> node is starting to be visited.
        /// </summary>
        /// <param name="groupShape">The node that is being visited.</param>
        /// <returns>
        /// Allows to control the continuation of the visitor algorithm when leaving the node.
        /// </returns>
        public override VisitorAction VisitGroupShapeStart(GroupShape groupShape)
        {
            this.currentGroupShape = groupShape;
            return base.VisitGroupShapeStart(groupShape);
        }

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Drawing.GroupShape" /> node has been visited.
        /// </summary>
        /// <param name="groupShape">The node that is being visited.</param>
        /// <returns>
        /// Allows to control the continuation of the visitor algorithm when leaving the node.
        /// </returns>
        public override VisitorAction VisitGroupShapeEnd(GroupShape groupShape)
        {
            this.currentGroupShape = null;
            return base.VisitGroupShapeEnd(groupShape);
        }

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Drawing.Shape" /> node is starting to be visited.
        /// </summary>
        /// <param name="shape">The node that is being visited.</param>
        /// <returns>Allows to control the continuation of the visitor algorithm when leaving the node.</returns>
        public override VisitorAction VisitShapeStart(Shape shape)
        {
            this.currentShape = shape;
            return base.VisitShapeStart(shape);
        }

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Drawing.Shape" /> node has been visited.
        /// </summary>
        /// <param name="shape">The node that is being visited.</param>
        /// <returns>Allows to control the continuation of the visitor algorithm when leaving the node.</returns>
        public override VisitorAction VisitShapeEnd(Shape shape)
        {
            this.currentShape = null;
            return base.VisitShapeEnd(shape);
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Replace row.
        /// </summary>
        /// <param name="row">Row to replace.</param>
        /// <param name="stVar">Variable to replace.</param>
        /// <param name="index">Index to set.</param>
        /// <returns>Row rpelaced.</returns>
        ///   <remarks>Replace variable in row</remarks>
        private Row ReplaceRow(Row row, string stVar, int index)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            if (stVar == null)
            {
                throw new ArgumentNullException("stVar");
            }

            // The row and each cell are deep-cloned to keep their formatting, then emptied and
            // refilled. Only paragraphs that are direct children of a cell are copied, so a table
            // nested in a cell does not reach the clone.
            Row rowClone = (Row)row.Clone(true);
            rowClone.RemoveAllChildren();
            foreach (Cell cell in row.Cells)
            {
                Cell cellClone = cell.Clone(true) as Cell;
                cellClone.RemoveAllChildren();
                foreach (Paragraph paragraph in cell.Paragraphs)
                {
                    // Each paragraph is cloned with its runs and fields, and its paragraph
                    // formatting is then copied over explicitly.
                    Paragraph paragraphClone = BlockTableVisitor.CopyFormat(paragraph.Clone(true) as Paragraph, paragraph);
                    cellClone.AppendChild(paragraphClone);
                }

                rowClone.AppendChild(cellClone);
            }

            // Index replacement runs on the clone only, so the template row keeps its variable
            // name for the next clone.
            RowVisitor rowVisitor = new RowVisitor(stVar, this.delimiter, index);
            rowClone.Accept(rowVisitor);
            // OR-ed, so one clone containing statements is enough to request another pass for the
            // whole table.
            this.needToBeResolvedAgain |= rowVisitor.NeedToBeResolvedAgain;
            return rowClone;
        }

        /// <summary>
        /// Copy the data from one node to another.
        /// </summary>
        /// <param name="newParagraph">Paragraph that will be replaced.</param>
        /// <param name="oldParagraph">New paragraph to insert.</param>
        /// <returns>New paragraph with data and formating.</returns>
        private static Paragraph CopyFormat(Paragraph newParagraph, Paragraph oldParagraph)
        {
            // Only paragraph-level formatting is copied here, one property at a time. Run
            // formatting comes from the deep clone.
            newParagraph.ParagraphFormat.Alignment = oldParagraph.ParagraphFormat.Alignment;
            newParagraph.ParagraphFormat.Bidi = oldParagraph.ParagraphFormat.Bidi;
            newParagraph.ParagraphFormat.Borders.Color = oldParagraph.ParagraphFormat.Borders.Color;
            newParagraph.ParagraphFormat.Borders.LineStyle = oldParagraph.ParagraphFormat.Borders.LineStyle;
            newParagraph.ParagraphFormat.Borders.LineWidth = oldParagraph.ParagraphFormat.Borders.LineWidth;
            newParagraph.ParagraphFormat.Borders.Shadow = oldParagraph.ParagraphFormat.Borders.Shadow;
            newParagraph.ParagraphFormat.FirstLineIndent = oldParagraph.ParagraphFormat.FirstLineIndent;
            newParagraph.ParagraphFormat.KeepTogether = oldParagraph.ParagraphFormat.KeepTogether;
            newParagraph.ParagraphFormat.KeepWithNext = oldParagraph.ParagraphFormat.KeepWithNext;
            newParagraph.ParagraphFormat.LeftIndent = oldParagraph.ParagraphFormat.LeftIndent;
            newParagraph.ParagraphFormat.LineSpacing = oldParagraph.ParagraphFormat.LineSpacing;
            newParagraph.ParagraphFormat.LineSpacingRule = oldParagraph.ParagraphFormat.LineSpacingRule;
            newParagraph.ParagraphFormat.NoSpaceBetweenParagraphsOfSameStyle = oldParagraph.ParagraphFormat
                .NoSpaceBetweenParagraphsOfSameStyle;
            newParagraph.ParagraphFormat.PageBreakBefore = oldParagraph.ParagraphFormat.PageBreakBefore;
            newParagraph.ParagraphFormat.RightIndent = oldParagraph.ParagraphFormat.RightIndent;
            newParagraph.ParagraphFormat.Shading.BackgroundPatternColor = oldParagraph.ParagraphFormat.Shading
                .BackgroundPatternColor;
            newParagraph.ParagraphFormat.Shading.ForegroundPatternColor = oldParagraph.ParagraphFormat.Shading
                .ForegroundPatternColor;
            newParagraph.ParagraphFormat.Shading.Texture = oldParagraph.ParagraphFormat.Shading.Texture;
            newParagraph.ParagraphFormat.SpaceAfter = oldParagraph.ParagraphFormat.SpaceAfter;
            newParagraph.ParagraphFormat.SpaceAfterAuto = oldParagraph.ParagraphFormat.SpaceAfterAuto;
            newParagraph.ParagraphFormat.SpaceBefore = oldParagraph.ParagraphFormat.SpaceBefore;
            newParagraph.ParagraphFormat.SpaceBeforeAuto = oldParagraph.ParagraphFormat.SpaceBeforeAuto;
            // The User identifier is never assigned. User-defined styles are applied by name on
            // the next line instead.
            if (oldParagraph.ParagraphFormat.StyleIdentifier != StyleIdentifier.User)
            {
                newParagraph.ParagraphFormat.StyleIdentifier = oldParagraph.ParagraphFormat.StyleIdentifier;
            }

            newParagraph.ParagraphFormat.StyleName = oldParagraph.ParagraphFormat.StyleName;
            return newParagraph;
        }

        #endregion Private Methods
        #region Nested Classes

        /// <summary>
        /// Visitor class that will search and update index for a given variable.
        /// </summary>
        private class RowVisitor : DocumentVisitor
        {
            #region Fields

            /// <summary>
            /// Variable to replace.
            /// </summary>
            private string @var;

            /// <summary>
            /// Index to set.
            /// </summary>
            private int index;

            /// <summary>
            /// The character used as delimiter.
            /// </summary>
            private char delimiter;

            /// <summary>
            /// Is data resolver need to be called again.
            /// </summary>
            private bool needToBeResolvedAgain;

            /// <summary>
            /// Is visitor between a field start and a field end.
            /// </summary>
            private bool statementStart = false;
            #endregion Fields

            /// <summary>
            /// Gets a value indicating whether block resolver need to be called again.
            /// </summary>
            /// <value>
            ///   <c>true</c> if [need to be resolved again]; otherwise, <c>false</c>.
            /// </value>
            public bool NeedToBeResolvedAgain
            {
                get
                {
                    return this.needToBeResolvedAgain;
                }
            }
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="RowVisitor" /> class.
            /// </summary>
            /// <param name="var">The variable.</param>
            /// <param name="delimiter">The character used for delimiter.</param>
            /// <param name="index">The index.</param>
            public RowVisitor(string @var, char delimiter, int index)
            {
                this.delimiter = delimiter;
                this.@var = @var;
                this.index = index;
            }
            #endregion Constructors

            #region Public Methods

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
                // A statement comment in the row means the clone holds statements that the caller
                // has to resolve in a further pass. Index replacement applies from here up to the
                // next field end.
                if (Comment.GetCommentType(fieldStart) != CommentType.None)
                {
                    // Is a comment
                    this.statementStart = true;
                    this.needToBeResolvedAgain = true;
                }

                return base.VisitFieldStart(fieldStart);
            }

            /// <summary>
            /// Called when a <see cref="T:Aspose.Words.Fields.FieldEnd" /> node is encountered in the document.
            /// </summary>
            /// <param name="fieldEnd">The node that is being visited.</param>
            /// <returns>
            /// Allows to control the continuation of the visitor algorithm when leaving the node.
            /// </returns>
            /// <remarks>
            /// The following image shows the enumerator order of the nodes in a very simple document
            /// that contains the text "Hello world" followed by a new paragraph.
            /// Each node is kept wrapped in braces inside the tree structure representing the document.
            /// <img src="..\..\Documentation\Images\OM\VisitingOrder.gif"/>
            /// </remarks>
            public override VisitorAction VisitFieldEnd(FieldEnd fieldEnd)
            {
                // Any field end, including the end of a nested field, closes the replacement
                // range.
                this.statementStart = false;
                return base.VisitFieldEnd(fieldEnd);
            }

            /// <summary>
            /// Called when a <see cref="T:Aspose.Words.Run" /> node is encountered in the document.
            /// </summary>
            /// <param name="run">The node that is being visited.</param>
            /// <returns>Allows to control the continuation of the visitor algorithm when leaving the node.</returns>
            /// <exception cref="System.ArgumentNullException">run</exception>
            public override VisitorAction VisitRun(Run run)
            {
                if (run == null)
                {
                    throw new ArgumentNullException("run");
                }

                if (this.statementStart)
                {
                    // The variable is matched only with a delimiter on both sides and only within
                    // a single run. Example: with delimiter '.', variable "item" and index 2,
                    // "list.item.name" becomes "list.2.name", while "list.items.name" is left
                    // alone. The invariant culture keeps the digits plain whatever the thread
                    // culture.
                    run.Text = run.Text.Replace(this.delimiter + this.@var + this.delimiter, this.delimiter + this.index.ToString(CultureInfo.InvariantCulture) + this.delimiter);
                }

                return base.VisitRun(run);
            }
            #endregion Public Methods
        }
        #endregion Nested Classes
    }
}
