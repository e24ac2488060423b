using System;
using Aspose.Words;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Represents an Aspose DocumentVisitor to remove comments from the document.
    /// </summary>
    class BlockTextVisitor : DocumentVisitor
    {
        /// <summary>FieldStart of the comment to remove</summary>
        private CommentText commentText;

        /// <summary>The text to write in place of the comment</summary>
        private String text;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="commentText"></param>
        /// <param name="text"></param>
        public BlockTextVisitor(CommentText commentText, String text)
        {
            if (commentText == null)

                throw new ArgumentNullException("commentText");


            if (text == null)

                throw new ArgumentNullException("text");


            this.commentText = commentText;
            this.text = text;
        }

        /// <summary>
        /// Called when a FieldStart node has been encountered to remove and update all properties.
        /// </summary>
        /// <param name="fieldStart"></param>
        /// <returns></returns>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            if (fieldStart == null)

                throw new ArgumentNullException("fieldStart");



            // The match is by reference, so only the very field start held by commentText is
            // replaced.
            if (commentText.FieldStart == fieldStart)
            {
                // The text run is inserted before the field start and the comment is removed
                // afterwards, so the new text takes the field's place in the paragraph.
                Run wordText = new Run(fieldStart.Document, text);

                CopyFont(wordText, fieldStart);
                fieldStart.ParentParagraph.InsertBefore(wordText, fieldStart);

                commentText.RemoveComment();

                // Stopping here keeps the visitor from walking nodes that the removal has just
                // detached.
                return VisitorAction.Stop;
            }

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Copy all the font properties of a node.
        /// </summary>
        /// <param name="target">The target node.</param>
        /// <param name="source">The source node.</param>
        private static void CopyFont(Inline target, Inline source)
        {
            target.Font.AllCaps = source.Font.AllCaps;
            target.Font.Name = source.Font.Name;
            target.Font.Bold = source.Font.Bold;
            target.Font.Bidi = source.Font.Bidi;
            target.Font.BoldBi = source.Font.BoldBi;
            target.Font.Border.Color = source.Font.Border.Color;
            target.Font.Border.DistanceFromText = source.Font.Border.DistanceFromText;
            target.Font.Border.LineStyle = source.Font.Border.LineStyle;
            target.Font.Border.LineWidth = source.Font.Border.LineWidth;
            target.Font.Border.Shadow = source.Font.Border.Shadow;
            target.Font.Color = source.Font.Color;
            target.Font.DoubleStrikeThrough = source.Font.DoubleStrikeThrough;
            target.Font.Emboss = source.Font.Emboss;
            target.Font.Engrave = source.Font.Engrave;
            target.Font.Hidden = source.Font.Hidden;
            target.Font.HighlightColor = source.Font.HighlightColor;
            target.Font.Italic = source.Font.Italic;
            target.Font.ItalicBi = source.Font.ItalicBi;
            target.Font.Kerning = source.Font.Kerning;
            target.Font.LocaleId = source.Font.LocaleId;
            target.Font.LocaleIdBi = source.Font.LocaleIdBi;
            target.Font.LocaleIdFarEast = source.Font.LocaleIdFarEast;
            target.Font.NameAscii = source.Font.NameAscii;
            target.Font.NameBi = source.Font.NameBi;
            target.Font.NameFarEast = source.Font.NameFarEast;
            target.Font.NameOther = source.Font.NameOther;
            target.Font.NoProofing = source.Font.NoProofing;
            target.Font.Outline = source.Font.Outline;
            target.Font.Position = source.Font.Position;
            target.Font.Scaling = source.Font.Scaling;
            target.Font.Shading.BackgroundPatternColor = source.Font.Shading.BackgroundPatternColor;
            target.Font.Shading.ForegroundPatternColor = source.Font.Shading.ForegroundPatternColor;
            target.Font.Shading.Texture = source.Font.Shading.Texture;
            target.Font.Shadow = source.Font.Shadow;
            target.Font.Size = source.Font.Size;
            target.Font.SizeBi = source.Font.SizeBi;
            target.Font.SmallCaps = source.Font.SmallCaps;
            target.Font.Spacing = source.Font.Spacing;
            target.Font.StrikeThrough = source.Font.StrikeThrough;
            target.Font.Style = source.Font.Style;
            target.Font.StyleIdentifier = source.Font.StyleIdentifier;
            target.Font.StyleName = source.Font.StyleName;
            target.Font.Subscript = source.Font.Subscript;
            target.Font.Superscript = source.Font.Superscript;
            target.Font.TextEffect = source.Font.TextEffect;
            target.Font.Underline = source.Font.Underline;
            target.Font.UnderlineColor = source.Font.UnderlineColor;
        }
    }
}
