using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Aspose.Words;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// The TABLE block: a single comment in a marker row; the row after it is repeated once per
    /// item of the list, and the headers of the same name take the new column widths.
    /// </summary>
    internal class BlockTable : Block
    {
        private SortedList<int, CommentHeader> headers;

        public BlockTable(CommentTable commentTable)
        {
            if (commentTable == null)
            {
                throw new ArgumentNullException("commentTable");
            }

            this.blockStart = commentTable;
            this.blockEnd = commentTable;
        }

        public BlockTable(CommentTable commentTable, SortedList<int, CommentHeader> headers)
            : this(commentTable)
        {
            this.headers = headers;
        }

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

            CommentTable commentTable = (CommentTable)BlockStart;
            IEnumerable result = null;
            try
            {
                result = (IEnumerable)dataResolver.Resolve(new DataReference(commentTable.List, dataDelimiter), culture).Content;
            }
            catch (UndefinedReferenceException exception)
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.UnableToResolveNull, "'list'"), exception);
            }
            catch (InvalidCastException exception)
            {
                throw new DocumentGeneratorException(NonLocalizedResources.InvalidParameterList, exception);
            }

            int numberOfItem = 0;
            foreach (object element in result)
            {
                if (element == null)
                {
                    throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ListItemIsNull, commentTable.List));
                }

                numberOfItem++;
            }

            BlockTableVisitor visitor = new BlockTableVisitor(commentTable, numberOfItem, commentTable.Var, dataDelimiter, this.headers);
            asposeTemplate.Accept(visitor);
            return visitor.NeedToBeResolvedAgain;
        }
    }
}
