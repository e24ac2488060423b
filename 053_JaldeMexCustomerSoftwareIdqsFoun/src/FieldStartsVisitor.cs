using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// This class contains methods and data to visit all field starts in a single
    /// template.
    /// </summary>
    internal class FieldStartsVisitor: DocumentVisitor
    {
        private int index;
        private SortedList<int, FieldStart> fields = new SortedList<int, FieldStart>();
        public FieldStartsVisitor()
        {
        }

        /// <summary>
        /// The method is overridden to visit FieldStart types only, and thereafter
        /// add the field start to a list of fields.
        /// </summary>
        /// <param name="fieldStart"></param>
        /// <returns></returns>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            // Only recognised comment fields are kept; all other fields are skipped and take no
            // index.
            CommentType commentType = Comment.GetCommentType(fieldStart);
            if (commentType != CommentType.UnKnown)
            {
                // The running index keys the sorted list, so Fields returns the field starts in
                // the order the visitor met them in the document.
                this.fields.Add(index, fieldStart);
                ++index;
            }

            return VisitorAction.Continue;
        }

        public IList<FieldStart> Fields
        {
            get
            {
                return fields.Values;
            }
        }
    }
}
