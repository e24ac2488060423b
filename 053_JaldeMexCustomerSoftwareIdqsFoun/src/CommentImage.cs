/*
 * Builds an image-insertion directive from a document field. The constructor first lets the shared
 * Comment logic fill this instance from the field start and rejects it unless the type is Image.
 * It then reads the comment's key/value details and validates them into the image name and an
 * optional width and height, which the read-only properties expose afterwards. Keys other than
 * src, size, width and height are ignored. The first invalid value aborts construction with an
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Represent an DocumentGenerator comment to insert an image in a document.
    /// </summary>
    internal class CommentImage : Comment
    {
        #region Fields
        private string name;
        /// <summary>
        /// Width and height stay null until a size, width or height key parses; null tells callers
        /// that dimension was not specified.
        /// </summary>
        private double? width;
        private double? height;
        #endregion

        #region Properties
        /// <summary>
        /// Filename of the image referred by this comment.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Width in points .
        /// </summary>
        public double? Width
        {
            get
            {
                return width;
            }
        }

        /// <summary>
        /// Height in points.
        /// </summary>
        public double? Height
        {
            get
            {
                return height;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Create a new, default, comment image instance.
        /// </summary>
        /// <param name="fieldStart">The field start is the start of a DocumentGenerator comment type image.</param>
        public CommentImage(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }
            //Try to understand comment from fieldStart
            Comment.UpdateComment(this, fieldStart);
            // Any field whose comment type is not Image is rejected here, before its details are
            // parsed.
            if (this.CommentType != CommentType.Image)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TypeIncorrect, CommentType.Image), "fieldStart");
            }
            IDictionary<string, string> comment = Comment.GetCommentDetails(this);
            Validate(comment);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Validate the comment.
        /// </summary>
        /// <param name="details">Detail of the comment</param>
        private void Validate(IDictionary<string, string> details)
        {
            // Shared out target for every TryParse below; its value is only read right after a
            // successful parse.
            double data;
            foreach (string key in details.Keys)
            {
                string value = details[key];
                if (string.Compare(key, "src", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // src must hold non-whitespace text; when no src key is present at all, Name
                    // simply stays null.
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "'src'", "IMAGE"));
                    }
                    name = value;
                }
                else if (string.Compare(key, "size", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // size sets both dimensions at once, so it conflicts with an earlier width or
                    // height. A width or height key handled after size fails its own already-set
                    // check instead, so either order ends in the same kind of error.
                    if (width != null || height != null)
                    {
                        throw new ArgumentException(NonLocalizedResources.WidthOrHeightAlreadySet);
                    }
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterEmpty, "'size'"));
                    }
                    // Splitting on parentheses and commas must yield exactly two parts: "12.5,30"
                    // gives ["12.5", "30"], so width becomes 12.5 and height 30. The comma split
                    // happens before number parsing, so a comma cannot act as a decimal separator
                    // inside size.
                    string[] pair = value.Split(new char[] { '(', ')', ',' });
                    if (pair.Length == 2)
                    {
                        // Parsing uses the current thread culture with NumberStyles.Any, so
                        // decimal and group separators, signs and currency symbols follow that
                        // culture.
                        if (double.TryParse(pair[0], NumberStyles.Any, CultureInfo.CurrentCulture, out data))
                        {
                            width = data;
                        }
                        else
                        {
                            throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.InvalidParameterSize, "'size'"));
                        }
                        if (double.TryParse(pair[1], NumberStyles.Any, CultureInfo.CurrentCulture, out data))
                        {
                            height = data;
                        }
                        else
                        {
                            throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.InvalidParameterSize, "'size'"));
                        }
                    }
                    else
                    {
                        // Any other part count, such as a single number with no comma, is
                        // rejected.
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.InvalidParameterSize, GetResultAsString()));
                    }
                }
                else if (string.Compare(key, "width", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // A width key is refused if width is already set, including by an earlier size
                    // key.
                    if (width != null)
                    {
                        throw new ArgumentException(NonLocalizedResources.WidthOrHeightAlreadySet);
                    }
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterEmpty, "'width'"));
                    }
                    // No range check follows: any parsed number, including zero or a negative
                    // value, becomes the width.
                    if (double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out data))
                    {
                        width = data;
                    }
                    else
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.InvalidParameterWidth, "'width'"));
                    }
                }
                else if (string.Compare(key, "height", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Mirrors the width branch for height, with its own already-set, empty and
                    // parse checks.
                    if (height != null)
                    {
                        throw new ArgumentException(NonLocalizedResources.WidthOrHeightAlreadySet);
                    }
                    if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterEmpty, "'height'"));
                    }
                    if (double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out data))
                    {
                        height = data;
                    }
                    else
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.InvalidParameterHeight, "'height'"));
                    }
                }
            }
        }
        #endregion
    }
}
