using System;

using Aspose.Words;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
	/// <summary>
	/// A visitor which visits a table and modify the column's header if needed.
	/// Header can be like:
	///		Header	Column 2
	///		-------------------
	///		 		Value
	/// 
	/// force to:
	///		0		Column 2
	///		-------------------
	///		Header	Value
	/// 
	/// in Template handle by <HEADER> markup
	/// </summary>
	internal class BlockHeaderVisitor : DocumentVisitor
	{
		#region Internal Members

		/// <summary>
		/// Intanciate a new header visitor.
		/// </summary>
		/// <param name="commentHeader">The first comment block header.</param>
		/// <param name="text">the text that will replace the comment block and 
		/// setup the header label.</param>
		public BlockHeaderVisitor(CommentHeader commentHeader, string text)
		{
			// Both arguments are required up front so VisitFieldStart never has to check them
			// while the traversal is running.
			if (commentHeader == null)
			{
				throw new ArgumentNullException("commentHeader");
			}
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			this.commentHeader = commentHeader;
			this.text = text;
		}

		#endregion

		#region Overrides DocumentVisitor

		/// <summary>
		/// Convert a field.
		/// If the field starts the header comment, insert the header label before it,
		/// remove the comment and stop visiting.
		/// Otherwise, do nothing.
		/// </summary>
		/// <param name="fieldStart">The element to visit.</param>
		/// <returns>VisitorAction code.</returns>
		public override VisitorAction VisitFieldStart(FieldStart fieldStart)
		{
			if (fieldStart == null)
			{
				throw new ArgumentNullException("fieldStart");
			}

			// The match is by node identity, not by text, so only the exact field held by the
			// header comment triggers the label; any other header comment with the same text is
			// left alone.
			if (commentHeader.FieldStart == fieldStart)
			{
				// Run used to add the header label and inherit font properties.
				Run label = new Run(fieldStart.Document, text);

				// Inherit from the comment.
				CopyFont(label, fieldStart);

				// Add before fieldstart.
				fieldStart.ParentParagraph.InsertBefore(label, fieldStart);

				// The label has to be inserted before the comment is removed, because the field
				// start is the anchor for the insertion and its paragraph is reached through it.
				commentHeader.RemoveComment();

				// Stop ends the whole traversal, so at most one label is inserted for each
				// visitor; reusing the visitor for a second header would insert nothing more.
				return VisitorAction.Stop;
			}

			return VisitorAction.Continue;
		}

		#endregion

		#region Private

		/// <summary>
		/// Copy the from a source inline to a target inline.
		/// </summary>
		/// <param name="target">The Inline whose font will change.</param>
		/// <param name="source">Source Inline, font to copy.</param>
		private static void CopyFont(Inline target, Inline source)
		{
			// Each font property is copied one by one, so the label looks like the comment text it
			// replaces. A property left off this list falls back to the paragraph's formatting.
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
			// Style is copied before StyleIdentifier and StyleName; all three name the same
			// character style, so the last assignment decides which one takes effect.
			target.Font.Style = source.Font.Style;
			target.Font.StyleIdentifier = source.Font.StyleIdentifier;
			target.Font.StyleName = source.Font.StyleName;
			target.Font.Subscript = source.Font.Subscript;
			target.Font.Superscript = source.Font.Superscript;
			target.Font.TextEffect = source.Font.TextEffect;
			target.Font.Underline = source.Font.Underline;
			target.Font.UnderlineColor = source.Font.UnderlineColor;
		}

		#endregion

		#region Fields

		/// <summary>
		/// The first HEADER comment.
		/// </summary>
		private CommentHeader commentHeader;

		/// <summary>
		/// label text to replace comment block.
		/// </summary>
		private string text;

		#endregion
	}
}
