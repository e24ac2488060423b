namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using Aspose.Words;
    using Aspose.Words.Fields;

    /// <summary>
    /// TextComment
    /// </summary>
    internal class CommentText : Comment
    {
        /// <summary>
        /// Text
        /// </summary>
        protected string text;

        /// <summary>
        /// Culture field
        /// </summary>
        private CultureInfo culture;

        /// <summary>
        /// Indicates if the culture attribute of the comment has been found.
        /// </summary>
        protected bool isCultureFound = false;
        
        /// <summary>
        /// Indicates if the value attribute of the comment has been found.
        /// </summary>
        private bool isTextFound = false;

        /// <summary>
        /// Nom de la culture si ce n'est pas une culture pré défini par .net.
        /// </summary>
        protected string culturename = String.Empty;        
        
        #region Constructors

        /// <summary>
        /// Protected Constructor.
        /// </summary>
        protected CommentText()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CommentText class.
        /// </summary>
        /// <param name="fieldStart">FieldStart object to process</param>
        public CommentText(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            UpdateComment(this, fieldStart);

            if (CommentType != CommentType.Text)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TypeIncorrect, CommentType.Text), "fieldStart");
            }

            PopulateComment();
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Gets the content of the total Comment
        /// </summary>
        protected void PopulateComment()
        {
            IDictionary<string, string> commentDetails = GetCommentDetails(this);
            foreach (string key in commentDetails.Keys)
            {
                // get comment details
                if (string.Compare(key, "value", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.isTextFound = true;
                    this.text = commentDetails[key];
                }

                if (string.Compare(key, "culture", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The attribute counts as found even when its value gives no culture. That
                    // stops the block from falling back to the render culture.
                    this.isCultureFound = true;
                    // Try to parse in int (Code LCID)
                    int intValue;
                    bool isInt = int.TryParse((string)commentDetails[key], out intValue);
                    try
                    {
                        // A non-zero integer is read as an LCID. Zero, like an empty value, leaves
                        // the culture null.
                        if (isInt && intValue != 0)
                        {
                            this.culture = new CultureInfo(intValue);
                        }
                        else if (commentDetails[key].Length != 0)
                        {
                            // if it is not an int, try to parse with culture name
                            this.culture = new CultureInfo((string)commentDetails[key]);
                        }
                    }
                    catch (ArgumentException)
                    {
                        this.culturename = (string)commentDetails[key];
                    }
                }
            }

            if (!this.isTextFound)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "value", "TEXT"));
            }

            // A value made only of whitespace is rejected the same way as an empty one.
            if (this.text.Trim().Length == 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterEmpty, "value", "TEXT"));
            }
        }

        #endregion Public methods

        #region Properties

        /// <summary>
        /// Gets Text
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }
        }

        /// <summary>
        /// Set when a culture name is resolved through the data model, so the resolved value is
        /// reused on later passes.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                return culture;
            }
            set{
                culture = value;            
            }            
        }

        public string CultureName
        {
            get
            {
                return culturename;
            }
        }

        public bool IsCultureFound
        {
            get
            {
                return isCultureFound;
            }
        }
        #endregion
    }
}
