namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Wraps a composite format template together with its arguments and formats them per culture.
    /// Arguments that are themselves IGlobalObject values are resolved to the same culture before
    /// formatting.
    /// </summary>
    [Serializable]
    public class FormattedString : IGlobalObject<string>, ISerializable, IComparable
    {
        #region fields
        private readonly IGlobalObject<string> format;
        private readonly IList args;
        /// <summary>
        /// Compiled once and shared by all instances. ExplicitCapture keeps only the named groups,
        /// and IgnorePatternWhitespace lets the pattern be laid out with spaces.
        /// </summary>
        private static readonly Regex regularExpression = new Regex(removeComment, RegexOptions.ExplicitCapture |
            RegexOptions.Compiled |RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        /// <summary>
        /// Matches a whole template. Inside a placeholder, text between '{' and the first '=' is
        /// captured as "comment", and the part before '=' as "content". Doubled braces count as
        /// literal braces, so they never start or end a comment.
        /// </summary>
        private const string removeComment =
            @"^( ( [^\{] | (\{\{) )* (   (\{ (?<comment>        (?<content> ( [^\}=] | (\}\}) )* )         = ) )  |    ( [^\}=] | (\}\}) ) * ) ) *$";
        #endregion

        public string this[CultureInfo culture]
        {
            get
            {
                // Arguments are resolved on every read and nothing is cached, so the result always
                // reflects the requested culture.
                var processedArgs = new ArrayList();
                foreach (var arg in this.args)
                {
                    var argObject = arg as IGlobalObject;
                    if (argObject != null)
                        processedArgs.Add(argObject[culture]);
                    else
                        processedArgs.Add(arg);
                }

                // Comments are stripped before String.Format sees the template, because the extra
                // text would otherwise be parsed as part of the placeholder.
                var processedFormatString = RemoveComments(format[culture]);

                // Throws FormatException if a placeholder index exceeds the number of arguments.
                return String.Format(culture, processedFormatString, processedArgs.ToArray());
            }
        }

        public IEnumerable<CultureInfo> AvailableCultures
        {
            get
            {
                return format.AvailableCultures;
            }
        }

        public string Default
        {
            get 
            {
                // Mirrors the culture indexer but uses each argument's Default value.
                var processedArgs = new ArrayList();
                foreach (var arg in this.args)
                {
                    var argObject = arg as IGlobalObject;
                    if (argObject != null)
                        processedArgs.Add(argObject.Default);
                    else 
                        processedArgs.Add(arg);
                }

                var processedFormatString = RemoveComments(format.Default);

                // Formats with the invariant culture rather than the current one, so numbers and
                // dates in the default text do not depend on the machine.
                return String.Format(CultureInfo.InvariantCulture, processedFormatString, processedArgs.ToArray()); 
            }
        }

        public override string ToString()
        {
            return this[CultureInfo.CurrentUICulture];
        }

        /// <summary>
        /// Orders by the text formatted for the current UI culture, so the result can change when
        /// that culture changes. A non-FormattedString argument sorts before this instance.
        /// </summary>
        public int CompareTo(object obj)
        {
            FormattedString otherFormattedString = obj as FormattedString;
            if (otherFormattedString == null)
                return 1;

            if (this[CultureInfo.CurrentUICulture] == null)
            {
                if (otherFormattedString[CultureInfo.CurrentUICulture] == null)
                    return 0;
                else
                    return -1;
            }
            else
            {
                return this[CultureInfo.CurrentUICulture].CompareTo(otherFormattedString[CultureInfo.CurrentUICulture]);
            }
        }

        /// <summary>
        /// Returns the template with each captured comment cut out. For example, "{note=0}" becomes
        /// "{0}", because the captured span "note=" is removed. A template the regex does not match
        /// is returned unchanged, since the Captures collection is then empty.
        /// </summary>
        public static string RemoveComments(string format)
        {
            if (format == null)
                throw new ArgumentNullException("format");

            var start = 0;
            Match match = regularExpression.Match(format);
            var comments = new ArrayList();
            var removedCommentsFormatString = new StringBuilder();
            // Captures arrive in order of position, so copying the text between them rebuilds the
            // template left to right.
            for (var i = 0; i < match.Groups["comment"].Captures.Count; ++i)
            {
                var comment = match.Groups["comment"].Captures[i];
                removedCommentsFormatString.Append(format, start, comment.Index - start);
                start = comment.Index + comment.Length;
                // The collected list is never read after this method returns.
                comments.Add("<" + match.Groups["content"].Captures[i] + ">");
            }
            removedCommentsFormatString.Append(format, start, format.Length - start);
            return removedCommentsFormatString.ToString();
        }

        #region explicit interface implementations
        IEnumerable IGlobalObject.AvailableCultures
        {
            get
            {
                return format.AvailableCultures;
            }
        }

        object IGlobalObject.this[CultureInfo culture]
        {
            get
            {
                return this[culture];
            }
        }

        object IGlobalObject.Default
        {
            get
            {
                return Default;
            }
        }
        #endregion
        #region constructor
        public FormattedString(IGlobalObject<string> format, object[] args)
        {
            if (format == null)
                throw new ArgumentNullException("format");

            if (args == null)
                throw new ArgumentNullException("args");

            this.format = format;
            // Stores a read-only shallow copy, so later changes to the caller's array do not
            // affect the formatted output.
            this.args = ArrayList.ReadOnly((IList)args.Clone());
        }
        #endregion

        #region serialization support 
        /// <summary>
        /// Assigns whatever was stored without checking for null; the constructor's null checks are
        /// not repeated here.
        /// </summary>
        protected FormattedString(SerializationInfo info, StreamingContext context)
        {
            format = info.GetValue("format", typeof(IGlobalObject<string>)) as IGlobalObject<string>;
            args = info.GetValue("args", typeof(IList)) as IList;
        }

        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("format", format);
            info.AddValue("args", args);
        }
        #endregion
    }
}
