using System;
using System.Globalization;
using Aspose.Words;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// This block contains methods and data that resolve a note.
    /// </summary>
    internal class BlockNote: Block
    {

        public BlockNote (CommentNote commentNote)
        {
            if (commentNote == null)
            {
                throw new ArgumentNullException("commentNote");
            }
            // A note is a single field, so the block starts and ends at the same comment.
            blockStart = commentNote;
            blockEnd = commentNote;
        }

        /// <summary>
        /// This method resolves a single note block.
        /// </summary>
        /// <remarks>The resolved note value is not written into the template.</remarks>
        /// <param name="template"></param>
        /// <param name="resolver"></param>
        /// <param name="dataDelimiter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public override bool ResolveBlock(Document template, IDataReferenceResolver resolver, char dataDelimiter, CultureInfo culture)
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }
            if (resolver == null)
            {
                throw new ArgumentNullException("resolver");
            }
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }
            CommentNote comment = (CommentNote)BlockStart;
            // The note reference is resolved only so that an undefined reference fails here; the
            // resolved value is discarded and the template is left unchanged.
            if (!string.IsNullOrEmpty(comment.Text))
            {
                DataReference reference =
                    new DataReference(comment.Text, dataDelimiter);
                resolver.Resolve(reference, culture);
            }
            // False is returned for a note in all cases.
            return false;
        }

    }
}
