using System;
using System.Globalization;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Represent/Retrieves an idqs comment end for comment.
    /// </summary>
    internal class CommentEndFor : Comment
    {
        #region Constructors

        /// <summary>
        /// Create a comment end for instance based on fieldStart.
        /// </summary>
        /// <param name="fieldStart">The field start is the start of a DocumentGenerator comment type end for.</param>
        /// <exception cref="ArgumentNullException">Thrown when fieldStart is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the fieldStart is no EndFor comment.</exception>
        public CommentEndFor(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }
            //Try to understand comment from fieldStart
            Comment.UpdateComment(this, fieldStart);
            // The field must be an END FOR marker, and any other type throws ArgumentException
            // naming the expected type. This type carries no further details, so this check is its
            // only validation.
            if (this.CommentType != CommentType.EndFor)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TypeIncorrect, CommentType.EndFor), "fieldStart");
            }
        }
        #endregion 

    }
}
