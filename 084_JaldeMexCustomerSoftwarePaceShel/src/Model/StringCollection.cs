using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    /// <summary>
    /// This class is used to store a collection of localization code and to compare if localization codes 
    /// match between localization collection. 
    /// </summary>
    /// <remarks>
    /// Note that this type does not override <see cref="M:System.Object.Equals"/>. 
    /// </remarks>
    public class StringCollection : IEquatable<StringCollection>
    {
        // The readonly list of codes. 
        private readonly IList<string> codes;

        /// <summary>
        /// Gets the collection of codes. 
        /// </summary>
        public IList<string> Codes
        {
            get
            {
                return new ReadOnlyCollection<string>(codes);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringCollection"/> class. 
        /// </summary>
        /// <param name="codes">The collection of codes. </param>
        public StringCollection(IEnumerable<string> codes)
        {
            if (codes == null)
            {
                throw new ArgumentNullException("codes");
            }

            // The codes are copied, so later changes to the caller's sequence do not affect this
            // collection.
            this.codes = new List<string>(codes);
        }

        /// <summary>
        /// Tells whether the current collection is identical to a given collection. 
        /// </summary>
        /// <param name="other">A localization codes collection. </param>
        /// <returns>True if both collection contains the same codes; otherwise false. </returns>
        public bool Equals(StringCollection other)
        {
            if (other == null)
            {
                return false;
            }

            // A set comparison ignoring case, order and repeats: {"en", "FR"} equals {"fr", "EN",
            // "en"}, and two empty collections are equal.
            return !Codes.Any(code => !other.Contains(code)) && other.Codes.All(Contains);
        }

        /// <summary>
        /// Tells whether the current collection contains a given code. 
        /// </summary>
        /// <param name="code">The localization code. </param>
        /// <returns>True if the collection contains the specified code; otherwise false. </returns>
        public bool Contains(string code)
        {
            // Matching is ordinal and case-insensitive, and a null code matches a null entry.
            return Codes.Any(v => string.Equals(v, code, StringComparison.OrdinalIgnoreCase));
        }
    }
}
