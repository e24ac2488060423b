using System;
using System.Globalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// This class represents an CommentRichText block.
    /// </summary>
    internal class BlockRichText : Block
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockRichText"/> class.
        /// </summary>
        /// <param name="commentRichText">The comment <see cref="CommentRichText"/>.</param>
        /// <exception cref="ArgumentNullException">If one of the parameter is a null object.</exception>
        public BlockRichText(CommentRichText commentRichText)
        {
            if (commentRichText == null)
            {
                throw new ArgumentNullException("commentRichText");
            }

            // A rich-text marker is a single field, so the same comment is both the start and the
            // end of the block.
            blockStart = commentRichText;
            blockEnd = commentRichText;
        }

        #endregion



        #region Methods

        /// <summary>
        /// Resolve <see cref="CommentRichText"/> block.
        /// </summary>
        /// <param name="asposeTemplate">The Intermediate Representation of word document.</param>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="dataDelimiter">The data delimiter</param>
        /// <param name="culture">The culture</param>
        /// <returns>False, CommentRichText has a content not recognized.</returns>
        public override bool ResolveBlock(Aspose.Words.Document asposeTemplate, IDataReferenceResolver dataResolver, char dataDelimiter, CultureInfo culture)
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

            CommentRichText richText = (CommentRichText)BlockStart;

            // An empty or null content is rejected before resolving, which makes the second length
            // check always true.
            if (string.IsNullOrEmpty(richText.Content))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TextValueMissing, richText.FieldCode));
            }

            //Resolve VAR in CommentRichText
            if ((richText.Content != null) && (richText.Content.Length != 0))
            {
                object text = null;
                string parameter = string.Empty;

                string value = richText.Content;

                try
                {
                    //Call ResolveDataReference to replace the data reference by it of value.
                    text = dataResolver.Resolve(new DataReference(value, dataDelimiter), culture).Content;
                }
                catch (UndefinedReferenceException exception)
                {
                    // Only the message is kept; the original exception is not attached as the
                    // inner exception.
                    throw new DocumentGeneratorException(exception.Message);
                }

                // Null content from the resolver yields empty text.
                parameter = text == null ? string.Empty : text.ToString();

                BlockRichTextVisitor visitor = new BlockRichTextVisitor((CommentRichText)BlockStart, parameter);
                asposeTemplate.Accept(visitor);
            }

            //CommentRichText always fine, no need to resolve another time
            return false;
        }

        #endregion
    }
}
