using System;
using System.Globalization;
using Aspose.Words;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// This block represents a header field.
    /// </summary>
    internal class BlockHeader: Block
    {

        public BlockHeader (CommentHeader commentHeader)
        {
            if (commentHeader == null)
            {
                throw new ArgumentNullException("commentHeader");
            }
            // A header is a single field, so the start and end of the block are the same comment.
            blockStart = commentHeader;
            blockEnd = commentHeader;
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
            CommentHeader comment = (CommentHeader)BlockStart;
            
            // An empty header value is an error here, unlike a note, where an empty value is
            // skipped; this makes the check on the next condition always true.
            if (string.IsNullOrEmpty(comment.Text))
            {
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.InvariantCulture,
                        NonLocalizedResources.TextValueMissing, comment.FieldCode));
            }

            if (comment.Text != null && comment.Text.Length != 0)
            {
                object dataItem = null;
                String textValue = String.Empty;
                
                try
                {
                    dataItem = dataResolver.Resolve(new DataReference(comment.Text, dataDelimiter), culture).Content;
                }
                catch (UndefinedReferenceException undefinedReferenceException)
                {
                    throw new DocumentGeneratorException(
                        String.Format(
                            CultureInfo.InvariantCulture,
                            NonLocalizedResources.UndefinedReferenceNull, "'value'"), undefinedReferenceException);
                }

                // A culture given by name is resolved through the data resolver only once; the
                // result is stored on the comment, so later calls reuse it. CultureName must not
                // be null, or Trim throws.
                if (comment.Culture == null && !string.IsNullOrEmpty(comment.CultureName.Trim()))
                {
                    CultureInfo cultureFromName = null;
                    try
                    {
                        cultureFromName =
                            (CultureInfo)
                            dataResolver.Resolve(new DataReference(comment.CultureName, dataDelimiter),
                                                 culture).Content;
                    }
                    catch (UndefinedReferenceException undefinedReferenceException)
                    {
                        throw new DocumentGeneratorException(
                            String.Format(
                                CultureInfo.InvariantCulture,
                                NonLocalizedResources.UndefinedReferenceNull, "'culture'"), undefinedReferenceException);
                    }

                    comment.Culture = cultureFromName;
                }

                // With no culture of its own, the header uses the culture of the pass that first
                // resolves it, and keeps it on later passes.
                if (comment.Culture == null)
                {
                    comment.Culture = culture;
                }
                CultureInfo headerCulture = comment.Culture;

                // Dates, doubles, ints, floats and decimals are formatted with the header culture;
                // for example 1234.5 becomes "1,234.5" in en-US and "1.234,5" in de-DE. Any other
                // type uses its own ToString.
                if (dataItem is DateTime)
                {
                    if (headerCulture != null)
                    {
                        try
                        {
                            textValue = ((DateTime)dataItem).ToString(headerCulture.DateTimeFormat);
                        }
                        catch (NotSupportedException e)
                        {
                            throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported, e);
                        }
                    }
                }
                else if (dataItem is double)
                {
                    if (headerCulture != null)
                    {
                        try
                        {
                            textValue = ((double)dataItem).ToString(headerCulture.NumberFormat);
                        }
                        catch (NotSupportedException e)
                        {
                            throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported, e);
                        }
                    }
                    else
                    {
                        throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported);
                    }
                }
                else if (dataItem is int)
                {
                    if (headerCulture != null)
                    {
                        try
                        {
                            textValue = ((int)dataItem).ToString(headerCulture.NumberFormat);
                        }
                        catch (NotSupportedException e)
                        {
                            throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported, e);
                        }
                    }
                }
                else if (dataItem is float)
                {
                    if (headerCulture != null)
                    {
                        try
                        {
                            textValue = ((float)dataItem).ToString(headerCulture.NumberFormat);
                        }
                        catch (NotSupportedException e)
                        {
                            throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported, e);
                        }
                    }
                }
                else if (dataItem is decimal)
                {
                    if (headerCulture != null)
                    {
                        try
                        {
                            textValue = ((decimal)dataItem).ToString(headerCulture.NumberFormat);
                        }
                        catch (NotSupportedException e)
                        {
                            throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported, e);
                        }
                    }
                }
                else
                {
                    // A resolved value of null reaches this branch and yields empty text.
                    textValue = dataItem == null ? String.Empty : dataItem.ToString();
                }
                BlockHeaderVisitor blockVisitor = new BlockHeaderVisitor(((CommentHeader)BlockStart), textValue);
                // The visitor is run over the whole template, so it writes the formatted value at
                // the place of this header comment.
                asposeTemplate.Accept(blockVisitor);
            }
            return false;
        }

    }
}
