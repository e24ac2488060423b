using System;
using System.Collections.Generic;
using System.Globalization;
using Aspose.Words;
using Aspose.Words.Tables;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Applies the HEADERCOLUMN properties of one table to each of its rows: hidden columns are
    /// removed, the others take their width and are put in the new order. Columns with no
    /// property keep their own index as order.
    /// </summary>
    internal class TableHeadersVisitor : DocumentVisitor
    {
        private Table table;
        private IList<HeaderProperty> properties;

        public TableHeadersVisitor(Table table, IList<HeaderProperty> properties)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            this.table = table;
            this.properties = properties;
        }

        public override VisitorAction VisitRowStart(Row row)
        {
            if (row.ParentTable != this.table)
            {
                return VisitorAction.Continue;
            }

            Cell[] cells = Array.ConvertAll(row.Cells.ToArray(), node => (Cell)node);
            int[] order = new int[cells.Length];
            bool[] visible = new bool[cells.Length];
            for (int i = 0; i < cells.Length; i++)
            {
                order[i] = i;
                visible[i] = true;
            }

            foreach (HeaderProperty property in this.properties)
            {
                if (property.OldColumnIndex >= cells.Length)
                {
                    throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ColumnIndexOutOfRange, property.OldColumnIndex, cells.Length));
                }

                order[property.OldColumnIndex] = property.NewColumnIndex;
                visible[property.OldColumnIndex] = property.Visibility;
                cells[property.OldColumnIndex].CellFormat.Width = property.Width;
            }

            List<int> columns = new List<int>();
            for (int i = 0; i < cells.Length; i++)
            {
                if (visible[i])
                {
                    columns.Add(i);
                }
            }

            // Stable: equal orders keep the columns' first positions.
            columns.Sort((a, b) => order[a] != order[b] ? order[a].CompareTo(order[b]) : a.CompareTo(b));

            row.RemoveAllChildren();
            foreach (int column in columns)
            {
                row.AppendChild(cells[column]);
            }

            return VisitorAction.SkipThisNode;
        }
    }
}
