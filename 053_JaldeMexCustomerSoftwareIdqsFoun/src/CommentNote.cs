using System;
using System.Collections.Generic;
using System.Globalization;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// These objects represent the NOTE tags.
    /// </summary>
    internal class CommentNote: Comment
    {
        private String text;

        public CommentNote (FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            Comment.UpdateComment(this, fieldStart);

            if (CommentType != CommentType.Note)
            {
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.InvariantCulture,
                        NonLocalizedResources.TypeIncorrect,
                        CommentType.Note),
                    "fieldStart");
            }

            // Unlike RICHTEXT, a NOTE needs no value; Text stays null when the key is missing, and
            // BlockNote then skips resolution.
            PopulateComment();
        }

        protected void PopulateComment()
        {
            System.Collections.Generic.IDictionary<String, String> commentDetails =
                Comment.GetCommentDetails(this);
            foreach (string parameter in commentDetails.Keys)
            {
                // The key is matched without regard to case; if the key appears more than once,
                // the last value read wins.
                if (String.Compare(parameter, "value", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    text = commentDetails[parameter];
                }
            }
        }

        /// <summary>
        /// Gets the Text.
        /// </summary>
        public String Text
        {
            get
            {
                return text;
            }
        }

    }
}
