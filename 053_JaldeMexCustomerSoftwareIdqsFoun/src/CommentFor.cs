using System;
using System.Collections.Generic;
using System.Globalization;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
	/// Define a for statement with list and var arguments.
	/// </summary>
    internal class CommentFor : Comment
    {
        #region internal members

        /// <summary>
        /// Initializes a new instance of the CommentFor class.
        /// </summary>
        /// <param name="fieldStart">The field starting the comment definition.</param>
        public CommentFor(FieldStart fieldStart)
        {
            // The argument is checked before UpdateComment, which reads the field.
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            // Update comment properties.
            UpdateComment(this, fieldStart);

            // Check comment type
            if (this.CommentType != CommentType.For)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TypeIncorrect, CommentType.For), "fieldStart");
            }

            // Check if list and var are present
            IDictionary<string, string> args = GetCommentDetails(this);

            foreach (string arg in args.Keys)
            {
                // Argument names are compared without regard to case. If a key appears twice, the
                // last one seen wins.
                if (string.Compare(arg, "list", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.loop = args[arg];
                }

                if (string.Compare(arg, "var", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.var = args[arg];
                }
            }

            // Both var and list are required; an empty value counts as missing. The error is an
            // ArgumentException, which the manager collects per comment.
            if (string.IsNullOrEmpty(this.var))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "'var'", "FOR"));
            }

            if (string.IsNullOrEmpty(this.loop))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "'list'", "FOR"));
            }
        }

        /// <summary>
        /// Gets the name of the data to loop.
        /// </summary>
        public string Loop
        {
            get { return this.loop; }
        }

        /// <summary>
        /// Gets the name of the reference that acts as a way to get the data of 
        /// the loop to load.
        /// </summary>
        public string Var
        {
            get { return this.var; }
        }

        #endregion internal members

        #region fields

        private string loop; // the name of the data to loop 
        private string var; // the name of the reference for requesting the data of the loop

        #endregion fields
    }
}
