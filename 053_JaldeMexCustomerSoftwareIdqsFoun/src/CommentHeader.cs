using System;
using System.Collections.Generic;
using System.Globalization;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// This class represents an header comment.
    /// </summary>
    internal class CommentHeader : CommentText
    {
        #region Fields

        private string tableName;
        private int columnIndex;
        private Shape shape;

        #endregion



        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentHeader"/> class.
        /// </summary>
        /// <param name="fieldStart">An Aspose fieldStart object.</param>
        /// <exception cref="ArgumentNullException">If the parameter fieldStart is a null object.</exception>
        /// <exception cref="ArgumentException">If the fieldStart is not a <see cref="CommentHeader"/>.</exception>
        public CommentHeader(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            //UPDATE COMMENT ATTRIBUTE
            Comment.UpdateComment(this, fieldStart);

            //CHECK TYPE
            if (CommentType != CommentType.Header)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.TypeIncorrect, CommentType.Header), "fieldStart");
            }

            //REQUIRED TO UPDATE CONTENT, IF NOT VAR HAVE NO VALUE
            PopulateComment();

            //GET HEADER DETAIL
            IDictionary<string, string> dico = Comment.GetCommentDetails(this);
            // Attribute names are matched case-insensitively; if an attribute appears more than
            // once, the last value read wins.
            foreach (string attribut in dico.Keys)
            {
                if (string.Compare(attribut, "mappedTable", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    tableName = dico[attribut];
                }
                if (string.Compare(attribut, "mappedIndex", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    try
                    {
                        // A missing mappedIndex leaves columnIndex at its default of 0, so an
                        // absent index is read as column 0, not as an error.
                        columnIndex = Convert.ToInt32(dico[attribut], CultureInfo.InvariantCulture);
                    }
                    catch (FormatException exception)
                    {
                        // Only a FormatException is rewrapped; an index too large for Int32 raises
                        // OverflowException, which propagates unchanged.
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterUnexpectedFormat, GetResultAsString(), "mappedIndex"), "fieldStart", exception);
                    }
                }
            }

            // Runs after the detail loop because InitBlock checks the tableName and columnIndex
            // that the loop has just set.
            InitBlock(fieldStart);
        }

        /// <summary>
        /// Get shape and check the block
        /// </summary>
        /// <param name="fieldStart">An Aspose fieldStart object.</param>
        private void InitBlock(FieldStart fieldStart)
        {
            // CLIMB UNTIL WE FIND THE SHAPE NODE
            Aspose.Words.Node parent = fieldStart.ParentNode;
            // The header may sit at any depth inside the shape, so ancestors are walked until the
            // nearest Shape or the document root is reached.
            while (parent != null && !(parent is Shape))
            {
                parent = parent.ParentNode;
            }

            //ERROR CHECKS
            if (parent == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.HeaderNotIncludedInShape, GetResultAsString()), "fieldStart");
            }
            else
            {
                // A null table name means the mappedTable attribute was never given; an empty
                // string means it was given with no value. Each case reports its own error.
                if (tableName == null)
                {
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "mappedTable", "HEADER"));
                }
                else if (tableName.Length == 0)
                {
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterEmpty, "mappedTable", "HEADER"));
                }
                // Negative indexes are rejected here; no upper bound is checked in this class.
                if (columnIndex < 0)
                {
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ColumnIndexOutOfRange, "mappedIndex", "HEADER"));
                }
                // The shape is stored only after every check has passed, so a constructed header
                // always has a shape and a non-empty table name.
                shape = parent as Shape;
            }
        }

        #endregion



        #region Properties

        /// <summary>
        /// Gets the table name.
        /// </summary>
        /// <value>The table name.</value>
        public string TableName
        {
            get { return tableName; }
        }

        /// <summary>
        /// Gets the index of the column.
        /// </summary>
        /// <value>The index of the column.</value>
        public int ColumnIndex
        {
            get { return columnIndex; }
        }

        /// <summary>
        /// Gets the shape.
        /// </summary>
        /// <value>The shape.</value>
        public Shape Shape
        {
            get { return shape; }
        }

        #endregion
    }
}
