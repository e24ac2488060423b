using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	// Type used to describe a single field in a data record.
	public class DataField
	{
        private readonly string name;
        private readonly int nameHashCode;

        private readonly DataFieldType type;
        private readonly int minCount;
        private readonly int maxCount;

        private ContentFormat contentFormat;

        /// <summary>
		/// Creates a data field for a value of the specified type.
		/// </summary>
		/// <param name="name">name of this data field</param>
		/// <param name="type">type of the value held by this data field</param>
		/// <param name="minCount">number of times this field must occur in a record, must be zero or more</param>
		/// <param name="maxCount">number of times this field may occur in a record, may be -1 for an unlimited number of occurences</param>
        public DataField(string name, DataFieldType type, int minCount, int maxCount)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (minCount < 0)
                throw new ArgumentOutOfRangeException("minCount", NonLocalizedResources.NotNegative);
            // -1 means no upper bound, so it skips the min/max check; any other negative maxCount
            // below minCount is rejected here.
            if (minCount > maxCount && maxCount != -1)
                throw new ArgumentOutOfRangeException("maxCount",
                    string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.MinimumBounded, minCount));
            if (!IsValidName(name))
                throw new FormatException(string.Format(CultureInfo.CurrentUICulture,
                    NonLocalizedResources.IncorrectName, name, "DataField"));
            this.name = name;
            // The hash uses the same case-insensitive invariant comparison as Equals, so names
            // differing only in case still hash alike.
            this.nameHashCode = StringComparer.InvariantCultureIgnoreCase.GetHashCode(name);
            this.type = type;
            this.minCount = minCount;
            this.maxCount = maxCount;
        }

		/// <summary>
		/// Creates a data field for an object.
		/// </summary>
		/// <param name="name">name of this data field</param>
		/// <param name="minCount">number of times this field must occur in a record, must be zero or more</param>
		/// <param name="maxCount">number of times this field may occur in a record, may be -1 for an unlimited number of occurences</param>
		/// <param name="contentFormat">the formats the object may be represented in</param>
        public DataField(string name, int minCount, int maxCount, ContentFormat contentFormat) : 
            this(name, DataFieldType.Object, minCount, maxCount)
        {
            if (contentFormat == null)
                throw new ArgumentNullException("contentFormat");
            // Only this constructor sets a content format; fields made with the other constructor
            // keep it null.
            this.contentFormat = contentFormat;
        }

        /// <summary>
        /// A name starts with a letter, may contain letters, digits and dots, and must not end with
        /// a dot; "a.b1" passes, "a." and "1a" do not. Case is ignored.
        /// </summary>
        private static Regex nameValidator = new Regex("^[a-z]([a-z0-9\\.]*[a-z0-9])?$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant
            | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Determines whether the specified <paramref name="name"/> is a valid value for a field name.
        /// </summary>
        /// <param name="name">the name to validate</param>
        /// <returns>
        /// <c>true</c> if the specified <paramref name="name"/> is a valid value for a field name; 
        /// otherwise, <c>false</c>
        /// </returns>
        public static bool IsValidName(string name)
        {
            return name != null && nameValidator.IsMatch(name);
        }

        public static DataFieldType GetDataFieldType(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            if (type == typeof(bool))
                return DataFieldType.Boolean;
            if (type == typeof(byte[]))
                return DataFieldType.BinaryData;
            if (type == typeof(byte))
                return DataFieldType.Byte;
            if (type == typeof(char))
                return DataFieldType.Char;
            if (type == typeof(DateTime))
                return DataFieldType.DateTime;
            if (type == typeof(float))
                return DataFieldType.Float32;
            if (type == typeof(double))
                return DataFieldType.Float64;
            if (type == typeof(short))
                return DataFieldType.Integer16;
            if (type == typeof(int))
                return DataFieldType.Integer32;
            if (type == typeof(long))
                return DataFieldType.Integer64;
            if (type == typeof(string))
                return DataFieldType.String;
            // Enums are stored as 32-bit integers, so reading one back through GetType yields int,
            // not the enum type.
            if (type.IsEnum)
                return DataFieldType.Integer32;
            // Any type not listed above, including arrays other than byte[], falls back to Object.
            return DataFieldType.Object;
        }

        public static Type GetType(DataFieldType type)
        {
            switch (type)
            {
            case DataFieldType.Boolean:
                return typeof(bool);

            case DataFieldType.BinaryData:
                return typeof(byte[]);

            case DataFieldType.Byte:
                return typeof(byte);

            case DataFieldType.Char:
                return typeof(char);

            case DataFieldType.DateTime:
                return typeof(DateTime);

            case DataFieldType.Float32:
                return typeof(float);

            case DataFieldType.Float64:
                return typeof(double);

            case DataFieldType.Integer16:
                return typeof(short);

            case DataFieldType.Integer32:
                return typeof(int);

            case DataFieldType.Integer64:
                return typeof(long);

            case DataFieldType.String:
                return typeof(string);

            case DataFieldType.Object:
                return typeof(object);
            }
            // Reached only for a value outside the declared enum members.
            return null;
        }

        public override int GetHashCode()
        {
            // Operator precedence makes this (nameHashCode + minCount) ^ (maxCount + type hash);
            // every input is also compared in Equals, so equal fields get equal hashes.
            return nameHashCode + minCount ^ maxCount + ((object)type).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DataField);
        }

        public bool Equals(DataField field)
        {
            if (field == null)
                return false;
            if (this.type != field.type ||
                this.minCount != field.minCount ||
                this.maxCount != field.maxCount ||
                string.Compare(this.name, field.name,
                true, CultureInfo.InvariantCulture) != 0)
                return false;
            // Two fields match on format only if both have none or the first one's
            // ContentFormat.Equals accepts the other's.
            if (this.contentFormat != null)
                return this.contentFormat.Equals(field.contentFormat);
            return field.contentFormat == null;
        }

        #region Properties

        /// <summary>
        /// Gets the name of this data field.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets the type of this data field.
        /// </summary>
        public DataFieldType Type
        {
            get { return type; }
        }

		/// <summary>
		/// Gets the minimum number of times this field occurs in a record.
		/// </summary>
		public int MinCount
		{
			get { return minCount; }
		}

		/// <summary>
		///	Gets the maximum number of times this field occurs in a record.
		/// </summary>
		public int MaxCount
		{
			get { return maxCount; }
		}

		/// <summary>
		/// Gets the various formats an object may be represented in.
		/// </summary>
		public ContentFormat ContentFormat
		{
			get { return contentFormat; }
		}

        #endregion Properties
    }

	public class ContentFormat
	{
        private readonly System.Collections.IList allowedFormatIds;
        /// <summary>
        /// Gets a read-only list of <see cref="DataFormatId"/>s that define
        /// permissible format identifiers for a content.
        /// </summary>
        public System.Collections.IList AllowedFormatIds { get { return this.allowedFormatIds; } }

        private readonly bool canMixFormats;
        /// <summary>
        /// Gets a flag indicating whether multiple formatted representations of the content
        /// may be combined or has to be unique.
        /// </summary>
        public bool CanMixFormats { get { return this.canMixFormats; } }

        /// <summary>
		/// Creates a new <see cref="ContentFormat"/> instance.
		/// </summary>
        /// <param name="allowedFormatIds">an <see cref="System.Collections.IEnumerable"/> containing
        /// the permissible format identifiers for a value</param>
		/// <param name="canMixFormats"><c>true</c> if multiple formatted
		/// representations of the value may be combined</param>
        public ContentFormat(System.Collections.IEnumerable allowedFormatIds, bool canMixFormats)
        {
            if (allowedFormatIds == null)
                throw new ArgumentNullException("allowedFormatIds");
            // Transfer the values in allowedFormatIds to a list, making sure to eliminate duplicates.
            System.Collections.IDictionary dictionary = new System.Collections.Hashtable();
            // Each item is cast to DataFormatId, so an element of another type throws
            // InvalidCastException.
            foreach (DataFormatId id in allowedFormatIds)
            {
                if (!dictionary.Contains(id))
                    dictionary.Add(id, null);
            }
            // Order comes from the hashtable's keys, so it need not match the input order.
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList(dictionary.Keys);
            // Read-only wrapper so callers cannot change the allowed formats after construction.
            this.allowedFormatIds = System.Collections.ArrayList.ReadOnly(arrayList);
            this.canMixFormats = canMixFormats;
        }
	}
}
