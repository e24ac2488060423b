namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    using System;
    using System.Globalization;
    using Aspose.Words;
    using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;

    /// <summary>
    /// Block class that contains all methods to normalize blocks.
    /// </summary>
    internal class BlockTemplate : Block
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockTemplate" /> class.
        /// </summary>
        /// <param name="commentTemplate">The comment template.</param>
        /// <exception cref="System.ArgumentNullException">commentTemplate</exception>
        public BlockTemplate(CommentTemplate commentTemplate)
        {
            if (commentTemplate == null)
            {
                throw new ArgumentNullException("commentTemplate");
            }

            // A template statement is a single comment with no closing statement, so the block
            // starts and ends on the same comment.
            this.blockStart = commentTemplate;
            this.blockEnd = commentTemplate;
        }

        /// <summary>
        /// Resolves the block.
        /// </summary>
        /// <param name="asposeTemplate">As pose template.</param>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>If block need to be visited again.</returns>
        /// <exception cref="DocumentGeneratorException">
        /// If an un-existing report is requested
        /// or
        /// If no TEMPLATE parameter is set
        /// or
        /// If an invalid reference is found
        /// </exception>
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

            BlockTemplateVisitor constructTemplateVisitor;
            CommentTemplate commentTemplate = (CommentTemplate)this.BlockStart;

            if (!string.IsNullOrEmpty(commentTemplate.TemplateName))
            {
                object templateObject;
                try
                {
                    // The TEMPLATE value is a data reference read with the given delimiter, not a
                    // file path. It is resolved for the requested culture.
                    templateObject = dataResolver.Resolve(new DataReference(commentTemplate.TemplateName, dataDelimiter), culture).Content;
                }
                catch (UndefinedReferenceException ex)
                {
                    // An unknown reference becomes a generator error, with the resolver's
                    // exception kept as the inner exception.
                    throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.UndefinedReferenceNull, "'report'"), ex);
                }

                // The resolved content must be an IReportElement. Any other type raises
                // InvalidCastException here.
                IReportElement reportTemplate = (IReportElement)templateObject;

                // The sub-template file is chosen per culture and loaded as a separate document.
                Document templateToInsert = new Document(reportTemplate.WordTemplate[culture].FullName);

                // Set context wherever needed in the template file
                templateToInsert.Accept(new TemplateContextVisitor(commentTemplate.Context));

                // The visitor wraps the loaded sub-template. The host is then visited to find this
                // block's comment and insert the content there.
                constructTemplateVisitor = new BlockTemplateVisitor((CommentTemplate)this.BlockStart, templateToInsert);
                asposeTemplate.Accept(constructTemplateVisitor);
            }
            else
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "report", "TEMPLATE"));
            }

            // True when the inserted sub-template held statements of its own, so the caller must
            // run resolution over the host again.
            return constructTemplateVisitor.NeedToBeResolvedAgain;
        }
    }
}
