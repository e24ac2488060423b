namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    using System;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;
    using Aspose.Words;
    using Aspose.Words.Fields;
    /// <summary>
    /// Wraps one comment field in the template: its start node, the runs before and after the
    /// separator, the separator, the end node, and the marker type read from its text.
    /// </summary>
    internal class Comment
    {
        protected FieldStart fieldStart;
        protected List<Run> fieldCode = new List<Run>();
        protected FieldSeparator fieldSeparator;
        protected List<Run> fieldResult = new List<Run>();
        protected FieldEnd fieldEnd;
        protected CommentType commentType;

        public FieldStart FieldStart
        {
            get
            {
                return fieldStart;
            }
        }

        public IList<Run> FieldCode
        {
            get
            {
                return fieldCode.AsReadOnly();
            }
        }

        public FieldSeparator FieldSeparator
        {
            get
            {
                return fieldSeparator;
            }
        }

        public IList<Run> FieldResult
        {
            get
            {
                return fieldResult.AsReadOnly();
            }
        }

        public FieldEnd FieldEnd
        {
            get
            {
                return fieldEnd;
            }
        }
        
        public CommentType CommentType
        {
            get
            {
                return commentType;
            }
        }

        public string GetResultAsString()
        {
            // Joins the text of every run before the separator, which is where the marker text is
            // read from.
            StringBuilder sbResult = new StringBuilder();
            foreach (Run run in FieldResult)
            {
                sbResult.Append(run.GetText());
            }

            return sbResult.ToString();
        }

        /// <summary>
        /// Reads the marker keyword from the runs that directly follow the field start and maps it,
        /// ignoring case, to a CommentType.
        /// </summary>
        public static CommentType GetCommentType(FieldStart fieldStart)
        {
            if (fieldStart == null)
            {
                throw new ArgumentNullException("fieldStart");
            }

            // search for a particular node
            if (fieldStart.NextSibling == null)
            {
                return CommentType.UnKnown;
            }

            Node nodeReturned = fieldStart.NextSibling;
            string strComment = string.Empty;

            // Only consecutive runs are read; the first node that is not a run ends the marker
            // text.
            while (nodeReturned != null && nodeReturned is Run)
            {
                strComment += nodeReturned.GetText();
                nodeReturned = nodeReturned.NextSibling;
            }

            // The keyword is the word after the last '<' that is followed by whitespace or '>';
            // '/' is allowed so closing markers such as "</IF>" match.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"(.*)[<](?<statement>([/\w]+))[\s|>](.*)");
            if (regex.IsMatch(strComment))
            {
                System.Text.RegularExpressions.Match matche = regex.Match(strComment);
                strComment = matche.Groups["statement"].Value.ToUpperInvariant();
                // An unlisted keyword, or text with no '<' at all, gives UnKnown instead of an
                // exception.
                switch (strComment)
                {
                    case "ELSE":
                        return CommentType.Else;

                    case "/FOR":
                        return CommentType.EndFor;

                    case "/IF":
                        return CommentType.EndIf;

                    case "FOR":
                        return CommentType.For;

                    case "HEADER":
                        return CommentType.Header;

                    case "IF":
                        return CommentType.If;

                    case "IMAGE":
                        return CommentType.Image;

                    case "TABLE":
                        return CommentType.Table;

                    case "TEMPLATE":
                        return CommentType.Template;

                    case "TEXT":
                        return CommentType.Text;

                    case "RICHTEXT":
                        return CommentType.RichText;

                    case "HEADERCOLUMN":
                        return CommentType.HeaderColumn;

                    case "NOTE":
                        return CommentType.Note;

                    default:
                        return CommentType.UnKnown;
                }
            }

            return CommentType.UnKnown;
        }

        /// <summary>
        /// Fills a comment from its field start. Runs before the separator are kept as the result
        /// and runs after it as the code; the separator and end stay null when they are not found.
        /// </summary>
        internal static void UpdateComment(Comment comment, FieldStart fieldStart)
        {
            comment.fieldStart = fieldStart;
            comment.commentType = Comment.GetCommentType(fieldStart);

            // find the first FieldSeparator
            Node nodeReturned = fieldStart.NextSibling;
            while (nodeReturned != null && nodeReturned.GetType() != typeof(FieldSeparator))
            {
                // get all the comment content
                if (nodeReturned is Run)
                {
                    comment.fieldResult.Add(nodeReturned as Run);
                }

                // find next node
                nodeReturned = nodeReturned.NextSibling;
            }

            if (nodeReturned != null)
            {
                comment.fieldSeparator = nodeReturned as FieldSeparator;
            }

            // Do we find FieldSeparator?
            if (nodeReturned != null)
            {
                // find FieldEnd
                nodeReturned = nodeReturned.NextSibling;

                // collect field code
                while (nodeReturned != null && nodeReturned.GetType() != typeof(FieldEnd))
                {
                    // get all the comment content
                    if (nodeReturned.GetType() == typeof(Run))
                    {
                        comment.fieldCode.Add(nodeReturned as Run);
                    }

                    // find next node
                    nodeReturned = nodeReturned.NextSibling;
                }

                if (nodeReturned != null)
                {
                    comment.fieldEnd = nodeReturned as FieldEnd;
                }
            }
        }

        /// <summary>
        /// Turns the first "&lt;...&gt;" span of the marker text into attribute name and value
        /// pairs. For example, &lt;TEXT value="a.b" culture="fr-FR"&gt; gives value=a.b and
        /// culture=fr-FR.
        /// </summary>
        public static IDictionary<string, string> GetCommentDetails(Comment comment)
        {
            if (comment == null)
            {
                throw new ArgumentNullException("comment");
            }

            IDictionary<string, string> commentDetails = new Dictionary<string, string>();
            string strTemp = comment.GetResultAsString();
            // The span runs from the first '<' to the first '>', so a '>' inside an attribute
            // value cuts the span short.
            strTemp = strTemp.Substring(strTemp.IndexOf('<'), strTemp.IndexOf('>') - strTemp.IndexOf('<') + 1);

            // strTemp contains '\"' in place of '"'
            strTemp = strTemp.Replace("\\\"", "\"");

            // The span is parsed as an XML element fragment, so attribute values need quotes and a
            // name may appear only once.
            XmlTextReader xmlRead = new XmlTextReader(strTemp, XmlNodeType.Element, null);
            try
            {
                xmlRead.Read();
            }
            catch (XmlException xmlEx)
            {
                // A span that is not valid XML is reported as an ArgumentException with the text
                // that failed.
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.XmlIncorrect, strTemp), xmlEx);
            }

            // proceed with the attributes.
            while (xmlRead.MoveToNextAttribute())
            {
                // Add throws when a name is repeated, so a duplicate attribute stops parsing here.
                commentDetails.Add(xmlRead.Name, xmlRead.Value);
            }

            return commentDetails;
        }

        /// <summary>
        /// Takes the whole field out of the document, start to end. FieldSeparator and FieldEnd
        /// must not be null when this runs.
        /// </summary>
        public void RemoveComment()
        {
            // The parent is kept before removal so it can be checked once the field is gone.
            CompositeNode parent = FieldStart.ParentNode;

            FieldStart.Remove();

            foreach (Run run in FieldResult)
            {
                run.Remove();
            }

            FieldSeparator.Remove();

            foreach (Run run in FieldCode)
            {
                run.Remove();
            }

            FieldEnd.Remove();

            // remove this parent, if its empty
            if (!parent.HasChildNodes)
            {
                parent.Remove();
            }
        }
    }
}
