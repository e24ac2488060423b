using System;
using System.Globalization;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// CommentTable represents the TABLE text assistance
    /// used to generate a table.
    /// </summary>
    internal class CommentTable: Comment
    {
        private String list;
        private String var;
        private String name;

        public CommentTable (FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            // The comment type must be set from the field before the check below; the parameter
            // parsing also reads from this comment.
            Comment.UpdateComment(this, fieldStart);

            if (CommentType != CommentType.Table)
            {
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.InvariantCulture,
                        NonLocalizedResources.TypeIncorrect,
                        CommentType.Table),
                    "fieldStart");
            }

            System.Collections.Generic.IDictionary<String, String> commentDetails =
                Comment.GetCommentDetails(this);
            foreach (string parameter in commentDetails.Keys)
            {
                // Keys are compared without regard to case, so "NAME" and "name" are the same; if
                // more than one key matches, the last one read wins. Name is optional and may stay
                // null.
                if (String.Compare(parameter, "name", StringComparison.OrdinalIgnoreCase) == 0)
                {
                   name = commentDetails[parameter];
                }

                if (String.Compare(parameter, "list", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    list = commentDetails[parameter];
                }

                if (String.Compare(parameter, "var", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    var = commentDetails[parameter];
                }
            }

            // Both list and var are required: a missing key and a value that is only whitespace
            // are reported with different messages.
            if (list == null)
            {
                // ArgumentNullException cannot be used as that takes just the parameter name
                // as the string.
                throw new ArgumentException(
                    String.Format(CultureInfo.InvariantCulture,
                    NonLocalizedResources.ParameterMissing, "'list'", "TABLE"));
            }

            if (list.Trim().Length == 0)
            {
                throw new ArgumentException(
                    String.Format(CultureInfo.InvariantCulture,
                    NonLocalizedResources.ParameterEmpty, "'list'", "TABLE"));
            }

            if (var == null)
            {
                // ArgumentNullException cannot be used as that takes just the parameter name
                // as the string.
                throw new ArgumentException(
                    String.Format(CultureInfo.InvariantCulture,
                    NonLocalizedResources.ParameterMissing, "'var'", "TABLE"));
            }

            if (var.Trim().Length == 0)
            {
                throw new ArgumentException(
                    String.Format(CultureInfo.InvariantCulture,
                    NonLocalizedResources.ParameterEmpty, "'var'", "TABLE"));
            }
        }

        /// <summary>
        /// Gets the List.
        /// </summary>
        public String List
        {
            get
            {
                return list;
            }
        }

        /// <summary>
        /// Gets the Var.
        /// </summary>
        public String Var
        {
            get
            {
                return var;
            }
        }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public String Name
        {
            get
            {
                return name;
            }
        }

    }
}
