using System;
using System.Globalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;

using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
	/// Class for the table header column comment block, which is composed of a
	/// single comment. The class must evaluate the arguments of this comment
	/// and find the table column it belongs to.
	/// </summary>
	internal class BlockTableHeaderColumn :  Block
	{
		/// <summary>
		/// The block is made of a single comment, so the block's start and end are the same comment
		/// object.
		/// </summary>
		public BlockTableHeaderColumn(CommentTableHeaderColumn commentTableHeaderColumn)
		{
            if (commentTableHeaderColumn == null)
            {
                throw new ArgumentNullException("commentTableHeaderColumn");
            }

            this.blockStart = commentTableHeaderColumn;
            this.blockEnd = commentTableHeaderColumn;
		}

        /// <summary>
        /// Resolves all properties of this comment block. It also removes comment blocks.
        /// </summary>
        /// <param name="asposeTemplate">Template to resolve.</param>
        /// <param name="dataResolver">Reference resolver.</param>
        /// <param name="dataDelimiter">Char separator in between objects of data path.</param>
        /// <param name="culture">The culture use to parse data.</param>
        /// <returns>False.</returns>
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

            // Retrieve arguments from first Column comment block
            CommentTableHeaderColumn tableHeaderColumnComment = (CommentTableHeaderColumn)this.BlockStart;

            // Check mandatory parameters
            bool columnVisibility = false;

            // Visibility, width and order are all required. If one is missing, generation of this
            // block is aborted and nothing is changed in the table.
            if(tableHeaderColumnComment.Visibility != null)
            {
                try
                {
                    // The cast to bool throws InvalidCastException if the reference does not
                    // resolve to a boolean. This is not caught here or by the caller, which only
                    // catches DocumentGeneratorException and ArgumentException.
                    columnVisibility = (bool)dataResolver.Resolve(new DataReference(tableHeaderColumnComment.Visibility, dataDelimiter), culture).Content;
                }
                catch (UndefinedReferenceException undefinedReferenceException)
                {
                    throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.UndefinedReferenceNull, "'visibility'"), undefinedReferenceException);
                }
            }
            else
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "'visibility'", "HEADERCOLUMN"));
            }

            double columnWidth = 0;
            if(tableHeaderColumnComment.Width != null)
            {
                try
                {
                    // The width may come back as a string or a number; Convert parses it with the
                    // given culture, so "2,5" means 2.5 under a culture that uses a comma for
                    // decimals.
                    columnWidth = Convert.ToDouble(dataResolver.Resolve(new DataReference(tableHeaderColumnComment.Width, dataDelimiter), culture).Content, culture);
                    // A width of zero is accepted; only negative values are rejected.
                    if(columnWidth < 0)
                    {
                        throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.NegativeWidth, tableHeaderColumnComment.Width), new NotSupportedException());
                    }
                }
                catch (UndefinedReferenceException undefinedReferenceException)
                {
                    throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.UndefinedReferenceNull, "'width'"), undefinedReferenceException);
                }
            }
            else
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "'width'", "HEADERCOLUMN"));
            }

            int newColumnOrder = 0;
            if(tableHeaderColumnComment.Order != null)
            {
                try
                {
                    // The value is unboxed straight to int, so a resolved long or double fails the
                    // cast instead of being converted.
                    newColumnOrder = (int)dataResolver.Resolve(new DataReference(tableHeaderColumnComment.Order, dataDelimiter), culture).Content;
                    // A negative order is allowed for hidden columns, because their position does
                    // not matter; it is refused only when the column is visible.
                    if((newColumnOrder < 0) && columnVisibility)
                    {
                        throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.NegativeOrder, tableHeaderColumnComment.Order), new NotSupportedException());
                    }
                }
                catch (UndefinedReferenceException undefinedReferenceException)
                {
                    throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.UndefinedReferenceNull, "'order'"), undefinedReferenceException);
                }
            }
            else
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "'order'", "HEADERCOLUMN"));
            }

            // The visitor finds the table and column index that hold this comment.
            BlockTableHeaderColumnVisitor visitor = new BlockTableHeaderColumnVisitor((CommentTableHeaderColumn)this.BlockStart);
            asposeTemplate.Accept(visitor);

            // When the comment is not inside a table, Property stays null and the manager skips
            // this block.
            if(visitor.Table != null)
            {
                Property = new HeaderProperty()
                {
                    Table = visitor.Table,
                    OldColumnIndex = visitor.ColumnIndex,
                    NewColumnIndex = newColumnOrder,
                    Visibility = columnVisibility,
                    Width = columnWidth
                };
            }

            // No need to parse again
            return false;
        }

        /// <summary>
        /// Property is null until ResolveBlock finds the table that contains the comment.
        /// </summary>
        public HeaderProperty Property;
    }

    /// <summary>
    /// Property is a plain data holder; the reordering, resizing and hiding are applied later, once
    /// for each table.
    /// </summary>
    class HeaderProperty
    {
        /// <summary>
        /// Get / set the visibility for the table column header
        /// </summary>
        public bool Visibility { get; set; }

        /// <summary>
        /// Get / set the Table
        /// </summary>
        public Table Table { get; set; }

        /// <summary>
        /// Get / set the header index to move
        /// </summary>
        public int OldColumnIndex { get; set; }

        /// <summary>
        /// Get / set the new header index
        /// </summary>
        public int NewColumnIndex { get; set; }
        
        /// <summary>
        /// Gets and sets the width for the column
        /// </summary>
        public double Width { get; set; }
    }
}
