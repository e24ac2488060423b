namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
   using System;
   using Aspose.Words;
   using Aspose.Words.Fields;

   /// <summary>
   /// Visitor class that will search and delete all fields considered as comments.
   /// </summary>
   internal class BlockNoteVisitor : DocumentVisitor
   {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockNoteVisitor" /> class.
        /// </summary>
        public BlockNoteVisitor()
        {
        }
        #endregion Constructors
        #region Public methods

        /// <summary>
        /// Called when a <see cref="T:Aspose.Words.Fields.FieldStart" /> node is encountered in the document.
        /// </summary>
        /// <param name="fieldStart">The node that is being visited.</param>
        /// <returns>
        /// Allows to control the continuation of the visitor algorithm when leaving the node.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">fieldStart</exception>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            CommentType commentType = Comment.GetCommentType(fieldStart);
            // Only notes are removed, and other statement types are left for their own blocks. The
            // visit continues so that every note is removed in one pass.
            if (commentType == CommentType.Note)
            {
                // The CommentNote is built around this field start only to remove the whole
                // comment.
                CommentNote commentNote = new CommentNote(fieldStart);
                commentNote.RemoveComment();
            }

            return VisitorAction.Continue;
        }
        #endregion Public methods
   }
}
