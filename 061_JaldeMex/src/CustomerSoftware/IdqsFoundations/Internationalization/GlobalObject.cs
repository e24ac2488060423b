namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// Holds one value per culture and has a fixed default culture. The default entry is added by
    /// the constructor; Remove can take it out, after which Default throws KeyNotFoundException.
    /// </summary>
    [Serializable]
    public class GlobalObject<T> : IMutableGlobalObject<T>, ISerializable, IComparable
    {
        #region variables
        private readonly IDictionary<CultureInfo, T> languageToObject;
        private readonly CultureInfo defaultLanguage;
        #endregion
        #region Constructors

        public GlobalObject(CultureInfo language, T defaultValue) 
        {
            if (language == null)
                throw new ArgumentNullException("language");
            // For value types this check never fires, because a boxed value is never null.
            if (defaultValue == null)
                throw new ArgumentNullException("defaultValue");

            languageToObject = new Dictionary<CultureInfo, T> { { language, defaultValue } };
            defaultLanguage = language;
        }
        #endregion
        #region serialization support
        protected GlobalObject(SerializationInfo info, StreamingContext context)
        {
            var defaultLanguageName = info.GetString("defaultLanguageName");
            // The default language is restored, but the dictionary is rebuilt only from the
            // serialized lists. If the default entry is missing from them, Default throws.
            defaultLanguage = new CultureInfo(defaultLanguageName);

            var languages = info.GetValue("availableCultures", typeof(List<string>)) as List<string>;
            var values = info.GetValue("values", typeof(List<T>)) as List<T>;

            languageToObject = new Dictionary<CultureInfo, T>();

            var index = 0;
            if (languages != null && values != null)
            {
                foreach (var language in languages)
                {
                    if (index < values.Count)
                    {
                        var cultureInfo = new CultureInfo(language);
                        var value = values[index];

                        // Add rejects duplicate cultures and null values, so bad serialized data
                        // fails here.
                        Add(cultureInfo, value);

                        ++index;
                    }
                }
            }
        }

        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("defaultLanguageName", defaultLanguage.Name);

            var languageList = new List<string>();
            foreach (var kp in languageToObject)
            {
                languageList.Add(kp.Key.Name);
            }
            info.AddValue("availableCultures", languageList);

            var resourceList = new List<T>();
            foreach (var culture in AvailableCultures)
            {
                if (languageToObject.ContainsKey(culture))
                    resourceList.Add(languageToObject[culture]);
            }
            info.AddValue("values", resourceList, typeof(List<T>));       
        }
        #endregion

        public void Add(CultureInfo language, T value)
        {
            if (language == null)
                throw new ArgumentNullException("language");
            if (value == null)
                throw new ArgumentNullException("value");

            // Dictionary.Add throws ArgumentException if the culture is already present, so
            // replacing a value requires calling Remove first.
            languageToObject.Add(language, value);
        }

        public void Remove(CultureInfo language)
        {
            if (language == null)
                throw new ArgumentNullException("language");

            languageToObject.Remove(language);
        }

        /// <summary>
        /// Looks first for an exact entry. A culture with no entry falls back to its parent and
        /// then to Default, so a stored 0 or false is returned as stored.
        /// </summary>
        public T this[CultureInfo culture]
        {
            get
            {
                var value = default(T);
                if (languageToObject.ContainsKey(culture))
                {
                    value = languageToObject[culture];
                }
                else if (!culture.IsNeutralCulture && languageToObject.ContainsKey(culture.Parent))
                    value = (languageToObject[culture.Parent]);
                else
					value = Default; 

                return value;
            }
        }

        public IEnumerable<CultureInfo> AvailableCultures
        {
            get
            {
                return languageToObject.Keys;
            }
        }

        public T Default
        {
            get 
            {
                return languageToObject[defaultLanguage]; 
            }
        }

        object IGlobalObject.this[CultureInfo culture]
        {
            get { return this[culture]; }
        }

        IEnumerable IGlobalObject.AvailableCultures
        {
            get { return AvailableCultures; }
        }

        object IGlobalObject.Default
        {
            get { return Default; }
        }

        public override string ToString()
        {
            return this[CultureInfo.CurrentUICulture].ToString();
        }

        public int CompareTo(object obj)
        {
            // Throws rather than returning a sort order, unlike the other types in this library.
            if (!(obj is GlobalObject<T>))
                throw new ArgumentException(ExceptionMessage.CompareToArgumentException);

            var other = obj as GlobalObject<T>;
            if (this.Default == null)
            {
                if (other.Default == null)
                    return 0;
                else
                    return -1;
            }
            else
            {
                // The check is on T itself. If T is comparable, this compares the default values;
                // otherwise it compares the current-culture strings.
                if (typeof(IComparable).IsAssignableFrom(typeof(T)))
                {
                    var comparable = this.Default as IComparable;
                    return comparable.CompareTo(other.Default);
                }
                else
                {
                    return this.ToString().CompareTo(other.ToString());
                }
            }
        }

        /// <summary>
        /// Equality is defined by CompareTo on the default values. GetHashCode returns the same
        /// value for every instance with the same T, so equal objects always hash alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is GlobalObject<T>))
                return false;


            return CompareTo(obj) == 0;
        }

        public static bool operator ==(GlobalObject<T> r1, GlobalObject<T> r2)
        {
            if (object.ReferenceEquals(r1, r2)) return true;
            if ((object)r1 == null || (object)r2 == null) return false;

            return r1.Equals(r2);
        }

        public static bool operator !=(GlobalObject<T> r1, GlobalObject<T> r2)
        {
            return !(r1 == r2);
        }

        public static bool operator <(GlobalObject<T> r1, GlobalObject<T> r2)
        {
            // With a null operand this calls the overloaded ==, which returns false when only one
            // side is null.
            if (r1 == null || r2 == null) return false;

            return (r1.CompareTo(r2) < 0);
        }

        public static bool operator >(GlobalObject<T> r1, GlobalObject<T> r2)
        {
            if (r1 == null || r2 == null) return false;

            return (r1.CompareTo(r2) > 0);
        }

        public override int GetHashCode()
        {
            return typeof(T).GetHashCode();
        }
    }
}
