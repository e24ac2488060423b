using System;
using System.Globalization;
using Aspose.Words;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Represent document block condition DocumentGenerator from/to node (DocumentGenerator comments).
    /// </summary>
    internal class BlockCondition : Block
    {
        #region Fields
        /// <summary>
        /// Null when the block has no ELSE marker, and passed as such to the visitor.
        /// </summary>
        private CommentElse blockElse;

        public static string ConstantMark = "@";
        #endregion

        #region Constructors

        /// <summary>
        /// Create a new, default, Block instance for a comment if and ending if comment.
        /// </summary>
        /// <param name="fieldIf">Comment IF</param>
        /// <param name="fieldEndIf">Comment END IF</param>
        public BlockCondition(CommentIf fieldIf, CommentEndIf fieldEndIf)
        {
            if (fieldIf == null)
            {
                throw new ArgumentNullException("fieldIf");
            }
            if (fieldEndIf == null)
            {
                throw new ArgumentNullException("fieldEndIf");
            }
            blockStart = fieldIf;
            blockEnd = fieldEndIf;
        }

        /// <summary>
        /// Create a new, default, Block instance for a comment if, else and ending if comment.
        /// </summary>
        /// <param name="fieldIf">Comment IF</param>
        /// <param name="fieldElse">Comment ELSE</param>
        /// <param name="fieldEndIf">Comment END IF</param>
        public BlockCondition(CommentIf fieldIf, CommentElse fieldElse, CommentEndIf fieldEndIf)
        {
            if (fieldIf == null)
            {
                throw new ArgumentNullException("fieldIf");
            }
            if (fieldEndIf == null)
            {
                throw new ArgumentNullException("fieldEndIf");
            }
            if (fieldElse == null)
            {
                throw new ArgumentNullException("fieldElse");
            }
            blockStart = fieldIf;
            blockEnd = fieldEndIf;
            blockElse = fieldElse;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resolve block condition include all ascendants blocks.
        /// </summary>
        /// <param name="asposeTemplate">Document to resolve</param>
        /// <param name="dataResolver">Data resolver to find comment value</param>
        /// <param name="dataDelimiter">Data delimiter character</param>
        /// <param name="culture">Culture for reading data value</param>
        /// <returns><code>true</code> if this block need to be resolve again else <code>false</code></returns>
        /// <exception cref="ArgumentNullException">Throw when one or more argument passed to the method is null</exception>
        public override bool ResolveBlock(Document asposeTemplate, IDataReferenceResolver dataResolver, char dataDelimiter, CultureInfo culture)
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

            // These casts hold because both constructors store an IF and an END IF marker.
            CommentIf commentIf = (CommentIf)BlockStart;
            CommentEndIf commentEndIf = (CommentEndIf)BlockEnd;

            //Decide which comment to remove regarding of the cond attribute/parameter value
            bool? value = null;
            try
            {
                value = Resolve(dataResolver, commentIf.Condition, dataDelimiter, culture);
            }
            catch (UndefinedReferenceException ex)
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.UndefinedReference, commentIf.Condition), ex);
            }

            //Status to provide informations on nodes to removes
            BlockConditionVisitor status = null;
            if (value != null)
            {
                // The visitor walks the template from its start but acts only from this block's IF
                // marker and stops at its END IF.
                status = new BlockConditionVisitor(commentIf, blockElse, commentEndIf, value.Value);
                asposeTemplate.Accept(status);
            }
            else
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "'cond'", "IF"));
            }
            // True when kept content still holds generator markers, so the caller resolves it
            // again.
            return status.NeedToBeResolvedAgain;
        }

        /// <summary>
        /// Try to resolve a condition using the data provider.
        /// </summary>
        /// <param name="dataResolver">The data resolver to use</param>        
        /// <param name="condition">Condition to resolve</param>
        /// <param name="dataDelimiter">The delimiter character used by data resolver</param>
        /// <param name="culture">The culture to read value in data source</param>                
        /// <returns>True if comment value is correctly resolved.</returns>
        private static bool? Resolve(IDataReferenceResolver dataResolver, string condition, char dataDelimiter, CultureInfo culture)
        {
            if (condition == null)
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "'cond'", "IF"));
            }
            bool? result = null;
            // An empty condition is reported the same way as a missing one.
            if (condition.Length == 0)
            {
                throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.ParameterMissing, "'cond'", "IF"));
            }
            else
            {
                // The constant is the text after the mark. For example, "@true" gives "true".
                if (condition.StartsWith(BlockCondition.ConstantMark, StringComparison.OrdinalIgnoreCase) )
                {
                    //It's a constant
                    try
                    {
                        // bool.Parse ignores case and surrounding whitespace, so "@False" gives
                        // false. "@1" or "@yes" throws FormatException, which is rewrapped with
                        // the full condition.
                        result = bool.Parse(condition.Substring(1)); 
                    }
                    catch (FormatException ex)
                    {
                        throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.InvalidParameterCond, condition), ex);
                    } 
                }
                else
                {
                    //It's a reference
                    try
                    {
                        // The resolved Content must be a boxed bool. Any other type raises
                        // InvalidCastException, which is reported as an invalid condition.
                        result = (bool)dataResolver.Resolve(new DataReference(condition, dataDelimiter), culture).Content;
                    }
                    catch (UndefinedReferenceException ex)
                    {
                        throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.UndefinedReference, condition), ex);
                    }
                    catch (InvalidCastException ex)
                    {
                        throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.InvalidParameterCond, condition), ex);
                    }  
                }
            }
            return result;
        }
        #endregion
    }
}
