using System;
using System.Collections.Generic;
using System.Globalization;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// CommentRichText represents the RICHTEXT instruction
    /// used to generate rich text.
    /// </summary>
    internal class CommentRichText : Comment
    {
        protected string content;
        //This is used to identify if the content parameter was present in the input or not
        private bool isContentFound = false;

        /// <summary>
        /// This constructor lets subclasses set the comment type themselves and then call
        /// PopulateComment.
        /// </summary>
        protected CommentRichText()
        {
        }

        public CommentRichText(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            Comment.UpdateComment(this, fieldStart);

            if (CommentType != CommentType.RichText)
            {
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.InvariantCulture,
                        NonLocalizedResources.TypeIncorrect,
                        CommentType.RichText),
                    "fieldStart");
            }

            PopulateComment();
        }

        /// <summary>
        /// Populates the comment.
        /// </summary>
        protected void PopulateComment()
        {
            IDictionary<string, string> commentDetails =
                Comment.GetCommentDetails(this);
            foreach (string parameter in commentDetails.Keys)
            {
                if (String.Compare(parameter, "content", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    content = commentDetails[parameter];
                    // A flag is used because the content value may be present but empty; a missing
                    // key and an empty value give different errors.
                    isContentFound = true;
                }
            }

            if (!isContentFound)
            {
                throw new ArgumentException(
                    String.Format(CultureInfo.InvariantCulture,
                    NonLocalizedResources.ParameterMissing, "content", "RICHTEXT"));
            }

            // Content that is only whitespace is rejected the same way as empty content.
            if (content.Trim().Length == 0)
            {
                throw new ArgumentException(
                    String.Format(CultureInfo.InvariantCulture,
                    NonLocalizedResources.ParameterEmpty, "content", "RICHTEXT"));
            }
        }

        /// <summary>
        /// Gets the Content.
        /// </summary>
        public string Content
        {
            get
            {
                return this.content;
            }
        }
    }
}
