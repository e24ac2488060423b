namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using Aspose.Words;
    using Aspose.Words.Fields;

    /// <summary>
    /// A TEMPLATE marker naming a sub-report in 'report' and, if given, a 'context'.
    /// </summary>
    internal class CommentTemplate : Comment
    {
        private string templateName;
        private string context;
        private bool isTemplateNameFound;

        public CommentTemplate(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            Comment.UpdateComment(this, fieldStart);
            if (this.CommentType != CommentType.Template)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TypeIncorrect, CommentType.Template), "fieldStart");
            }

            IDictionary<string, string> attributes = Comment.GetCommentDetails(this);
            foreach (string key in attributes.Keys)
            {
                // get comment details
                if (string.Compare(key, "report", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.templateName = attributes[key];
                    this.isTemplateNameFound = true;
                }

                if (string.Compare(key, "context", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.context = attributes[key];
                }
            }

            // The flag tells a missing 'report' apart from an empty one, and each gets its own
            // message.
            if (!this.isTemplateNameFound)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "report", "TEMPLATE"));
            }

            // A name made only of whitespace counts as empty.
            if (this.templateName.Trim().Length == 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterEmpty, "report", "TEMPLATE"));
            }
        }

        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        public string Context
        {
            get
            {
                return this.context;
            }
        }
    }
}
