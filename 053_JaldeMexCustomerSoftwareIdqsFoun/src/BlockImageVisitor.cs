using System;
using System.Drawing;
using Aspose.Words;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// This class represents an image block visitor.
    /// </summary>
    internal class BlockImageVisitor : DocumentVisitor
    {
        #region Fields
        private CommentImage commentImage;
        private Image image;
        private double width;
        private double height;
        #endregion



        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockImageVisitor"/> class.
        /// </summary>
        /// <param name="commentImage">The comment image.</param>
        /// <param name="image">The image.</param>
        /// <param name="width">The width of image.</param>
        /// <param name="height">The height of image.</param>
        /// <exception cref="ArgumentNullException">If one of the parameter is a null object.</exception>
        public BlockImageVisitor(CommentImage commentImage, Image image, double width, double height)
        {
            if (commentImage == null)
            {
                throw new ArgumentNullException("commentImage");
            }
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            this.commentImage = commentImage;
            this.image = image;
            this.width = width;
            this.height = height;
        }
        #endregion



        #region Methods
        /// <summary>
        /// Called when visiting of a <see cref="T:Aspose.Words.Fields.FieldStart"/> node has began.
        /// </summary>
        /// <param name="fieldStart">The <see cref="T:Aspose.Words.Fields.FieldStart"/> node.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            // Only the field whose start node is the same object as the comment's field start is
            // replaced, so other image markers in the document are left alone.
            if (commentImage.FieldStart == fieldStart)
            {
                DocumentBuilder builder = new DocumentBuilder(fieldStart.Document as Aspose.Words.Document);
                // The image is inserted at the marker's position before the comment is removed, so
                // the position is still valid when the builder moves to it.
                builder.MoveTo(fieldStart);
                builder.InsertImage(image, width, height);
                commentImage.RemoveComment();
                // Only one marker matches, so traversal ends once the image is in place.
                return VisitorAction.Stop;
            }
            return VisitorAction.Continue;
        }
        #endregion
    }
}
