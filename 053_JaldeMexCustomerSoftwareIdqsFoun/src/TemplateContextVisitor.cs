namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    using Aspose.Words;
    using Aspose.Words.Fields;

    /// <summary>
    /// Class to visit document looking for nodes to update according to the given context.
    /// </summary>
    public class TemplateContextVisitor : DocumentVisitor
    {
        /// <summary>
        /// The context to set.
        /// </summary>
        private string context;

        /// <summary>
        /// Initializes a new instance of the <see cref="TemplateContextVisitor" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public TemplateContextVisitor(string context)
        {
            this.context = context;
        }

        /// <summary>
        /// Visits inlines.
        /// </summary>
        /// <param name="fieldStart">The field start.</param>
        /// <returns>Visit action</returns>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            // Only statement comments are touched. Other fields, and comment fields of type None,
            // keep their text.
            if (fieldStart.FieldType == FieldType.FieldComments)
            {
                CommentType commentType = Comment.GetCommentType(fieldStart);

                if (commentType != CommentType.None)
                {
                      // Walks only the field code, from the start up to the separator, so the
                      // field result is left as it is. Each '@' in those runs becomes the context.
                      // A null context removes them, as string.Replace does with a null new value.
                      Node node = fieldStart.NextSibling;
                      while (node.NodeType != NodeType.FieldSeparator)
                      {
                          Run run = node as Run;
                          if (run != null)
                          {
                              run.Text = run.Text.Replace("@", this.context);
                          }

                          node = node.NextSibling;
                      }
                  }
            }

            return VisitorAction.Continue;
        }
    }
}
