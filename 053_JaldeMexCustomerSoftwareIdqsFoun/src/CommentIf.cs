using System;
using System.Collections.Generic;
using System.Globalization;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// The IF comment: &lt;IF cond="..."&gt;, where the condition is a data reference or a
    /// constant marked with <see cref="BlockCondition.ConstantMark"/>.
    /// </summary>
    internal class CommentIf : Comment
    {
        private string condition;

        public CommentIf(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            UpdateComment(this, fieldStart);

            if (this.CommentType != CommentType.If)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TypeIncorrect, CommentType.If), "fieldStart");
            }

            IDictionary<string, string> args = GetCommentDetails(this);
            foreach (string arg in args.Keys)
            {
                if (string.Compare(arg, "cond", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.condition = args[arg];
                }
            }
        }

        public string Condition
        {
            get { return this.condition; }
        }
    }
}
