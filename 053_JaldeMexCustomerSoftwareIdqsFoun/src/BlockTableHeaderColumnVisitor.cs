using System;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Visitor checking where is the column to bold and deleting the field comment.
    /// NB: This visitor does not work with the filed "merge rows" because the visitor visit merge rows field deleted at the 
    /// remove header column comment process.
    /// </summary>
    internal class BlockTableHeaderColumnVisitor : DocumentVisitor
    {
        #region Attributes
        private Table table;
        private Cell currentCell;
        private CommentTableHeaderColumn commentTableHeaderColumn;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the table.
        /// </summary>
        /// <value>The table.</value>
        public Table Table { get { return table; } private set { table = value; } }

        /// <summary>
        /// Gets the index of the column.
        /// </summary>
        /// <value>The index of the column.</value>
        public int ColumnIndex { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockTableHeaderColumnVisitor"/> class.
        /// </summary>
        /// <param name="commentTableHeaderColumn">The comment table header column.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public BlockTableHeaderColumnVisitor(CommentTableHeaderColumn commentTableHeaderColumn)
        {
            if (commentTableHeaderColumn == null)
            {
                throw new ArgumentNullException("commentTableHeaderColumn");
            }
            this.commentTableHeaderColumn = commentTableHeaderColumn;
            // -1 means no header column was found. It stays -1 when the visit never reaches the
            // comment's field start inside a table cell.
            ColumnIndex = -1;
        }
        #endregion

        /// <summary>
        /// Visits the field start.
        /// </summary>
        /// <param name="fieldStart">The field start.</param>
        /// <returns>VisitorAction.</returns>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            // Fields are matched by reference, so only the FieldStart held by this comment counts,
            // not other fields with the same code.
            if (commentTableHeaderColumn.FieldStart == fieldStart)
            {
                // Table and currentCell are set by the table and cell visits that come before a
                // field in document order. A matching field outside any table is skipped.
                if (Table != null && currentCell != null)
                {
                    // IndexOf returns -1 when the current cell is not in the table's first row, so
                    // ColumnIndex stays -1 for a header field placed below the first row.
                    ColumnIndex = Table.FirstRow.IndexOf(currentCell);
                    commentTableHeaderColumn.RemoveComment();
                    // Stop right after the comment is removed, so the visitor does not walk on
                    // through a tree it has just changed.
                    return VisitorAction.Stop;
                }
                return VisitorAction.Continue;
            }
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visits the table start.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns>VisitorAction.</returns>
        public override VisitorAction VisitTableStart(Table table)
        {
            Table = table;
            return base.VisitTableStart(table);
        }

        /// <summary>
        /// Visits the table end.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns>VisitorAction.</returns>
        public override VisitorAction VisitTableEnd(Table table)
        {
            Table = table.GetAncestor(NodeType.Table) as Table;
            currentCell = table.GetAncestor(NodeType.Cell) as Cell;
            return base.VisitTableEnd(table);
        }

        /// <summary>
        /// Visits the cell start.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <returns>VisitorAction.</returns>
        public override VisitorAction VisitCellStart(Cell cell)
        {
            currentCell = cell;
            return base.VisitCellStart(cell);
        }
    }	        
}
