namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using Aspose.Words;
    using Aspose.Words.Fields;
    using Aspose.Words.Tables;

    /// <summary>
    /// HeaderColumnComment
    /// </summary>
    internal class CommentTableHeaderColumn : Comment
    {
        private string visibility;
        private string width;
        private string order;

        /// <summary>
        /// Initializes a new instance of CommentTableHeaderColumn class.
        /// </summary>
        /// <param name="fieldStart">FieldStart object to process</param>
        public CommentTableHeaderColumn(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            Comment.UpdateComment(this, fieldStart);
            if (this.CommentType != CommentType.HeaderColumn)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TypeIncorrect, CommentType.HeaderColumn), "fieldStart");
            }

            IDictionary<string, string> attributes = Comment.GetCommentDetails(this);
            // Names are matched without regard to case, and other attributes are ignored.
            foreach (string key in attributes.Keys)
            {
                if (string.Compare(key, "visibility", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.Visibility = attributes[key];
                }

                if (string.Compare(key, "width", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.Width = attributes[key];
                }

                if (string.Compare(key, "order", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.Order = attributes[key];
                }
            }

            // Walks up the ancestors until a Table is reached; a marker placed outside any table
            // is rejected.
            Node nodeParentRow = fieldStart.ParentNode;
            while (nodeParentRow != null && !(nodeParentRow is Table))
            {
                nodeParentRow = nodeParentRow.ParentNode;
            }

            if (nodeParentRow == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ColumnHeaderNotIncludedInTable, GetResultAsString()), "fieldStart");
            }
        }

        /// <summary>
        /// Gets or sets Visibility attriubte
        /// </summary>
        public string Visibility
        {
            get
            {
                return this.visibility;
            }

            set
            {
                this.visibility = value;
            }
        }

        /// <summary>
        /// Gets or sets Width attriubte
        /// </summary>
        public string Width
        {
            get
            {
                return this.width;
            }

            set
            {
                this.width = value;
            }
        }

        /// <summary>
        /// Gets or sets Order attriubte
        /// </summary>
        public string Order
        {
            get
            {
                return this.order;
            }

            set
            {
                this.order = value;
            }
        }
    }
}
