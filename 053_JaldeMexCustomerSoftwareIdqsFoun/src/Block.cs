namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    using System;
    using System.Globalization;
    using System.Drawing;
    using System.IO;
    using System.Collections.Generic;
    using Aspose.Words;
    using Aspose.Words.Drawing;
    using Aspose.Words.Fields;
    using Aspose.Words.Tables;
    using Image = System.Drawing.Image;

    using InternationalizationGlobalFileInfo = JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization.GlobalFileInfo;
    using DataModelDataReference = JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor.DataReference;
    using DataModelIdqsDataReferenceResolver = JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor.IDataReferenceResolver;
    using DataModelUndefinedReferenceException = JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor.UndefinedReferenceException;

    /// <summary>
    /// Block
    /// </summary>
    internal abstract class Block
    {
        /// <summary>
        /// Start block
        /// </summary>
        protected Comment blockStart;

        /// <summary>
        /// End block
        /// </summary>
        protected Comment blockEnd;

        /// <summary>
        /// Resolve block
        /// </summary>
        /// <param name="template">Template</param>
        /// <param name="resolver">Resolver</param>
        /// <param name="dataDelimiter">Data delimiter</param>
        /// <param name="culture">Culture</param>
        /// <returns>True if block must be resolve again; False if block do not need to be resolve</returns>
        public abstract bool ResolveBlock(Document template, DataModelIdqsDataReferenceResolver resolver, char dataDelimiter, CultureInfo culture);

        /// <summary>
        /// Gets BlockStart
        /// </summary>
        public Comment BlockStart
        {
            get
            {
                return blockStart;
            }
        }

        /// <summary>
        /// Gets BlockEnd
        /// </summary>
        public Comment BlockEnd
        {
            get
            {
                return blockEnd;
            }
        }
    }

    /// <summary>
    /// BlockImage
    /// </summary>
    internal class BlockImage : Block
    {
        /// <summary>
        /// Initializes a new instance of the BlockImage class.
        /// </summary>
        /// <param name="commentImage">CommentImage</param>
        public BlockImage(CommentImage commentImage)
        {
            if (commentImage == null)
            {
                throw new ArgumentNullException("commentImage");
            }

            this.blockStart = commentImage;
            this.blockEnd = commentImage;
        }

        /// <summary>
        /// Resolve block
        /// </summary>
        /// <param name="asposeTemplate">Aspose template</param>
        /// <param name="dataResolver">Data resolver</param>
        /// <param name="dataDelimiter">Data delimiter</param>
        /// <param name="culture">Culture</param>
        /// <returns>False: block do not need to be resolve</returns>
        public override bool ResolveBlock(Document asposeTemplate, DataModelIdqsDataReferenceResolver dataResolver, char dataDelimiter, CultureInfo culture)
        {
            if (asposeTemplate == null)
            {
                throw new ArgumentNullException("asposeTemplate");
            }

            if (dataResolver == null)
            {
                throw new ArgumentNullException("dataResolver");
            }

            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            CommentImage commentImage = (CommentImage)this.BlockStart;
            object fileObject = null;
            if (commentImage.Name == null)
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "'src'", "IMAGE"));
            }

            if (commentImage.Name.Trim().Length == 0)
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterEmpty, "'src'"));
            }

            string reference = commentImage.Name;

            try
            {
                DataModelIdqsDataReferenceResolver resolvedValue = dataResolver.Resolve(new DataModelDataReference(reference, dataDelimiter), culture);
                if (resolvedValue != null)
                {
                    fileObject = resolvedValue.Content;
                }
                else
                {
                    fileObject = null;
                }
            }
            catch (DataModelUndefinedReferenceException)
            {
            }

            // try file
            if (fileObject == null)
            {
                BlockStart.RemoveComment();
                return false;
            }

            double? width = commentImage.Width;
            double? height = commentImage.Height;

            Image img = null;
            bool imgFromFile = false;
            // Any Image subclass is used as it is; FileInfo, localized file info and path strings
            // are loaded from disk, and any other type is rejected.
            Type type = fileObject.GetType();
            if (type.IsSubclassOf(typeof(Image)))
            {
                img = fileObject as Image;
            }
            else
            {
                string imagePath = null;
                if (type == typeof(FileInfo))
                {
                    FileInfo fileInfo = fileObject as FileInfo;
                    imagePath = fileInfo.FullName;
                }
                else if (type == typeof(InternationalizationGlobalFileInfo))
                {
                    InternationalizationGlobalFileInfo globalFileInfo = fileObject as InternationalizationGlobalFileInfo;
                    // The localized file must have an entry for the render culture, or the image
                    // cannot be found.
                    if (globalFileInfo[culture] != null)
                    {
                        imagePath = globalFileInfo[culture].FullName;
                    }
                    else
                    {
                        throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ImageFileNotFound, "'src'"));
                    }
                }
                else if (type == typeof(string))
                {
                    string filename = fileObject as string;
                    imagePath = filename;
                }
                else
                {
                    throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.InvalidParameterSource, "'src'"));
                }

                try
                {
                    img = Image.FromFile(imagePath);
                    imgFromFile = true;
                }
                catch (FileNotFoundException fnfEx)
                {
                    throw new DocumentGeneratorException(NonLocalizedResources.ImageFileNotFound, fnfEx);
                }
            }

            // Update picture size:
            // if not all heigth, width are not set, then assign original image dimensions
            if (!width.HasValue && !height.HasValue)
            {
                width = img.Width;
                height = img.Height;

                // if image width > report's width (or available width)
                if (width > asposeTemplate.LastSection.PageSetup.PageWidth - asposeTemplate.LastSection.PageSetup.RightMargin - asposeTemplate.LastSection.PageSetup.LeftMargin)
                {
                    // then we define a coefficient to reduce the size of image size
                    double ratioW = (asposeTemplate.LastSection.PageSetup.PageWidth - asposeTemplate.LastSection.PageSetup.RightMargin - asposeTemplate.LastSection.PageSetup.LeftMargin) / width.Value;
                    height = height * ratioW;
                    width = width * ratioW;
                }

                // same thing again, but with height
                if (height > asposeTemplate.LastSection.PageSetup.PageHeight - asposeTemplate.LastSection.PageSetup.TopMargin - asposeTemplate.LastSection.PageSetup.BottomMargin)
                {
                    double ratioH = (asposeTemplate.LastSection.PageSetup.PageHeight - asposeTemplate.LastSection.PageSetup.TopMargin - asposeTemplate.LastSection.PageSetup.BottomMargin) / height.Value;
                    width = width * ratioH;
                    height = height * ratioH;
                }
            }
            else
            {
                // if height is set but width no then we use this height and set width on old image ratio
                if (width.HasValue && !height.HasValue)
                {
                    double ratio = width.Value / img.Width;
                    height = img.Height * ratio;
                }

                // if width is set but height no then we use this width and set height on old image ratio
                if (!width.HasValue && height.HasValue)
                {
                    double ratio = height.Value / img.Height;
                    width = img.Width * ratio;
                }

                // image width > user width set
                if (width.HasValue && width.Value > img.Width)
                {
                    width = img.Width;
                }

                // image height > user height set
                if (height.HasValue && height.Value > img.Height)
                {
                    height = img.Height;
                }
            }

            BlockImageVisitor blockVisitor;
            // Both sizes have a value by this point, because each branch above fills any side that
            // was missing.
            blockVisitor = new BlockImageVisitor((CommentImage)this.BlockStart, img, width.Value, height.Value);

            try
            {
                asposeTemplate.Accept(blockVisitor);
            }
            finally
            {
                if (imgFromFile)
                {
                    img.Dispose();
                }
            }

            return false;
        }
    }

    /// <summary>
    /// CommentEndIf
    /// </summary>
    internal class CommentEndIf : Comment
    {
        /// <summary>
        /// Initializes a new instance of the CommentEndIf class.
        /// </summary>
        /// <param name="fieldStart">FieldStart object to process</param>
        public CommentEndIf(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            Comment.UpdateComment(this, fieldStart);
            if (this.CommentType != CommentType.EndIf)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TypeIncorrect, CommentType.EndIf), "fieldStart");
            }
        }
    }

    /// <summary>
    /// BlockText
    /// </summary>
    internal class BlockText : Block
    {
        /// <summary>
        /// Initializes a new instance of the BlockText class.
        /// </summary>
        /// <param name="commentText">CommentText</param>
        public BlockText(CommentText commentText)
        {
            if (commentText == null)
            {
                throw new ArgumentNullException("commentText");
            }

            this.blockStart = commentText;
            this.blockEnd = commentText;
        }

        /// <summary>
        /// Resolve block
        /// </summary>
        /// <param name="asposeTemplate">Aspose template</param>
        /// <param name="dataResolver">Data resolver</param>
        /// <param name="dataDelimiter">Data delimiter</param>
        /// <param name="culture">Culture</param>
        /// <returns>False: block do not need to be resolve</returns>
        public override bool ResolveBlock(Document asposeTemplate, DataModelIdqsDataReferenceResolver dataResolver, char dataDelimiter, CultureInfo culture)
        {
            if (asposeTemplate == null)
            {
                throw new ArgumentNullException("asposeTemplate");
            }

            if (dataResolver == null)
            {
                throw new ArgumentNullException("dataResolver");
            }

            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            CommentText commentText = (CommentText)this.BlockStart;
            if (string.IsNullOrEmpty(commentText.Text))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TextValueMissing, commentText.FieldCode));
            }

            if (commentText.Text.Length != 0 && commentText.Text != null)
            {
                object fieldValue = null;
                string strText = string.Empty;

                string reference = commentText.Text;

                try
                {
                    // If Resolve returns null, this line throws NullReferenceException, not a
                    // DocumentGeneratorException.
                    fieldValue = dataResolver.Resolve(new DataModelDataReference(reference, dataDelimiter), culture).Content;
                }
                catch (DataModelUndefinedReferenceException dmrEx)
                {
                    throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.UndefinedReferenceNull, "'value'"), dmrEx);
                }

                // A culture attribute that could not be parsed as a culture is treated as a data
                // reference and resolved to a CultureInfo. The result is stored on the comment, so
                // the lookup happens only once.
                if (commentText.Culture == null && !string.IsNullOrEmpty(commentText.CultureName.Trim()))
                {
                    CultureInfo cultureInfoTemp = null;
                    try
                    {
                        cultureInfoTemp = (CultureInfo)dataResolver.Resolve(new DataModelDataReference(commentText.CultureName, dataDelimiter), culture).Content;
                    }
                    catch (DataModelUndefinedReferenceException dmrEx)
                    {
                        throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.UndefinedReferenceNull, "'culture'"), dmrEx);
                    }

                    commentText.Culture = cultureInfoTemp;
                }

                CultureInfo localCommentCulture = commentText.Culture;

                // The render culture is used only when the marker has no culture attribute at all.
                // If the attribute is present but gives no culture, the culture stays null.
                if (localCommentCulture == null && !commentText.IsCultureFound)
                {
                    localCommentCulture = culture;
                }

                if (fieldValue is DateTime)
                {
                    if (localCommentCulture != null)
                    {
                        try
                        {
                            DateTime dateTimeTemp = (DateTime)fieldValue;
                            strText = dateTimeTemp.ToString(localCommentCulture.DateTimeFormat);
                        }
                        catch (NotSupportedException culNEx)
                        {
                            throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported, culNEx);
                        }
                    }
                }
                else if (fieldValue is double)
                {
                    if (localCommentCulture != null)
                    {
                        try
                        {
                            double doubleTemp = (double)fieldValue;
                            strText = doubleTemp.ToString(localCommentCulture.NumberFormat);
                        }
                        catch (NotSupportedException culNEx)
                        {
                            throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported, culNEx);
                        }
                    }
                    else
                    {
                        throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported);
                    }
                }
                else if (fieldValue is int)
                {
                    if (localCommentCulture != null)
                    {
                        try
                        {
                            int intTemp = (int)fieldValue;
                            strText = intTemp.ToString(localCommentCulture.NumberFormat);
                        }
                        catch (NotSupportedException culNEx)
                        {
                            throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported, culNEx);
                        }
                    }
                }
                else if (fieldValue is float)
                {
                    if (localCommentCulture != null)
                    {
                        try
                        {
                            float floatTemp = (float)fieldValue;
                            strText = floatTemp.ToString(localCommentCulture.NumberFormat);
                        }
                        catch (NotSupportedException culNEx)
                        {
                            throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported, culNEx);
                        }
                    }
                }
                else if (fieldValue is decimal)
                {
                    if (localCommentCulture != null)
                    {
                        try
                        {
                            decimal decimalTemp = (decimal)fieldValue;
                            strText = decimalTemp.ToString(localCommentCulture.NumberFormat);
                        }
                        catch (NotSupportedException culNEx)
                        {
                            throw new DocumentGeneratorException(NonLocalizedResources.CultureNotSupported, culNEx);
                        }
                    }
                }
                else
                {
                    // Other types use their own ToString; a null value yields empty text.
                    strText = fieldValue == null ? string.Empty : fieldValue.ToString();
                }

                BlockTextVisitor blockVisitor = new BlockTextVisitor((CommentText)this.BlockStart, strText);
                asposeTemplate.Accept(blockVisitor);
            }

            return false;
        }
    }

    /// <summary>
    /// CommentElse
    /// </summary>
    internal class CommentElse : Comment
    {
        /// <summary>
        /// Initializes a new instance of the CommentElse class.
        /// </summary>
        /// <param name="fieldStart">FieldStart object to process</param>
        public CommentElse(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            Comment.UpdateComment(this, fieldStart);
            if (this.CommentType != CommentType.Else)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TypeIncorrect, CommentType.Else), "fieldStart");
            }
        }

        /// <summary>
        /// Gets CommentElse
        /// </summary>
        /// <param name="fieldStarts">FieldStarts</param>
        /// <param name="index">Starting index</param>
        /// <returns>Comment else else or null if not found</returns>
        public static FieldStart GetCommentElse(IList<FieldStart> fieldStarts, int index)
        {
            if (fieldStarts == null)
            {
                throw new ArgumentNullException("fieldStarts");
            }

            // The count starts at -1, so the first IF brings it to 0; deeper IFs raise it and
            // their ENDIFs lower it, so inner ELSE markers are passed over.
            int nestedCount = -1;
            for (int i = index; i < fieldStarts.Count; i++)
            {
                // get if from startPos
                FieldStart fieldStart = fieldStarts[i];

                // if comment
                if (fieldStart.FieldType.Equals(FieldType.FieldComments))
                {
                    if (Comment.GetCommentType(fieldStart) == CommentType.If)
                    {
                        nestedCount++;
                    }

                    if (Comment.GetCommentType(fieldStart) == CommentType.Else && nestedCount == 0)
                    {
                        return fieldStart;
                    }

                    if (Comment.GetCommentType(fieldStart) == CommentType.EndIf)
                    {
                        // An ENDIF at depth 0 closes this IF before any ELSE is found, so the
                        // block has no ELSE.
                        if (nestedCount == 0)
                        {
                            return null;
                        }

                        nestedCount--;
                    }
                }
            }

            return null;
        }
    }
}
