using System;
using System.IO;
using System.Linq;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations
{
    namespace UserDataManagement
    {
        /// <summary>
        /// An equatable token, to be supplied to <see cref="UserDataManager.SaveData(UserDataManagement.UserDataKey, System.Xml.Serialization.IXmlSerializable)"/>, 
        /// to be used when saving and/or loading user data.
        /// </summary>
        public sealed class UserDataKey
        {
            /// <summary>
            /// This is set once in the constructor and never changed, so a key stays valid for its
            /// lifetime.
            /// </summary>
            private string key;

            /// <summary>
            /// Initializes a new instance of the UserDataKey class.
            /// </summary>
            /// <param name="key">The UserDataKey object's string representation.</param>
            /// <exception cref="System.ArgumentNullException"><paramref name="key"/> is <see langword="null"/>.</exception>
            /// <exception cref="System.FormatException"><paramref name="key"/> is an empty string (""), contains only white spaces, contains one or more invalid characters, or is otherwise
            /// not in the proper format.</exception>
            public UserDataKey(string key)
            {
                if (key == null)
                    throw new ArgumentNullException("key");
                // ValidateKey accepts white-space-only strings, so they are rejected here. Leading
                // and trailing spaces are not removed from the stored key.
                if (string.IsNullOrEmpty(key.Trim()))
                    throw new FormatException();
                if (!UserDataKey.ValidateKey(key))
                    throw new FormatException();

                this.key = key;
            }

            /// <summary>
            /// Determines whether the supplied string is a valid key.
            /// </summary>
            /// <param name="key">The key to test.</param>
            /// <returns><see langword="true"/> if <paramref name="key"/> is valid; otherwise <see langword="false"/>.</returns>
            /// <exception cref="System.ArgumentNullException"><paramref name="key"/> is <see langword="null"/>.</exception>
            public static bool ValidateKey(string key)
            {
                if (key == null)
                    throw new ArgumentNullException("key");
                if (string.IsNullOrEmpty(key))
                    return false;
                // The limit covers the whole key, including separators, not each segment.
                if (key.Length > 255)
                    return false;

                char[] invalids = Path.GetInvalidFileNameChars();
                foreach (char c in invalids)
                {
                    // Only Path.DirectorySeparatorChar is exempt. Any other separator that the
                    // platform lists as an invalid file name character is still rejected.
                    if (c != Path.DirectorySeparatorChar) // the directory separator is an invalid file name char, but is allowed in a key
                    if (key.Contains(c.ToString(CultureInfo.InvariantCulture)))
                            return false;
                }

                // This second pass rejects characters that are invalid anywhere in a path.
                invalids = Path.GetInvalidPathChars();
                foreach (char c in invalids)
                {
                    if (key.Contains(c.ToString(CultureInfo.InvariantCulture)))
                            return false;
                }

                return true;
            }

            /// <summary>
            /// Creates a sub-key off of the current key (the current UserDataKey object's string representation).
            /// A sub-key has the same string representation as a valid <see cref="UserDataKey"/>, where the directories are divided by <see cref="System.IO.Path.DirectorySeparatorChar">Path.DirectorySeparatorChar</see>.
            /// </summary>
            /// <param name="subkey">The subkey to append to the current key.</param>
            /// <returns>The sub-key as a new <see cref="UserDataKey">UserDataKey</see>.</returns>
            /// <remarks>This method will, after validating <paramref name="subkey"/>, append it to the end of 
            /// the current user data key.</remarks>
            public UserDataKey CreateSubKey(string subkey)
            {
                if (subkey == null)
                    throw new ArgumentNullException("subkey");
                // This only checks the sub-key alone. White-space-only sub-keys pass here and are
                // joined as a segment.
                if (!ValidateKey(subkey))
                    throw new FormatException();


                // Leading directory separators are removed first, because Path.Combine returns a
                // rooted sub-key alone and would drop the parent. The combined string is
                // validated again by the constructor. Two valid parts can still fail the
                // 255-character limit: a 200-character parent plus a 60-character sub-key gives
                // 261 characters and throws FormatException.
                string s = Path.Combine(this.key, subkey.TrimStart(Path.DirectorySeparatorChar));

                return new UserDataKey(s);
            }

            /// <summary>
            /// Gets the current user data key.
            /// </summary>
            public override string ToString()
            {
                return this.key;
            }
        }
    }// end namespace UserDataManagement
}
