using System;
using System.Collections;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Represents a list of <see cref="DataField"/> associated with a <see cref="DataFormat"/>.
    /// </summary>
    /// <remarks>This class provides method to register a format's fields over several methods
    /// (e.g. when there is an inheritance involved).
    /// <para>Methods aren't thread safe.</para>
    /// </remarks>
    public class DataFieldGroup : IEnumerable
    {
        /// <summary>
        /// fields keeps insertion order for enumeration, and nameToField gives case-insensitive
        /// lookup. Both hold the same non-null fields.
        /// </summary>
        private IList fields;
        private IDictionary nameToField;

        /// <summary>
        /// Gets the <see cref="DataField"/> with the given name.
        /// </summary>
        /// <returns>The <see cref="DataField"/> with the passed name, <c>null</c> if the name is not found.</returns>
        /// <exception cref="ArgumentNullException">The parameter <paramref name="name"/> cannot be <c>null</c>.</exception>
        public DataField this[string name]
        {
            get
            {
                if (name == null)
                {
                    throw new ArgumentNullException("name");
                }
                return (DataField)nameToField[name];
            }
        }

        /// <summary>
        /// Gets the number of fields in this group.
        /// </summary>
        public int Count
        {
            get
            {
                return fields.Count;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFieldGroup"/> class.
        /// </summary>
        /// <param name="fields">The fields to use for initialization.</param>
        /// <remarks>Field names are compared without case sensitivity; <c>null</c> fields are skipped.</remarks>
        /// <exception cref="ArgumentNullException">The parameter <paramref name="fields"/> cannot be <c>null</c>.</exception>
        /// <exception cref="ArgumentException">A field with the same name already exists in the registry.</exception>
        public DataFieldGroup(IEnumerable fields)
        {
            if (fields == null)
            {
                throw new ArgumentNullException("fields");
            }
            this.fields = new ArrayList();
            // Keys are case-insensitive in the invariant culture, so "Size" and "size" count as
            // the same name.
            nameToField = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
            foreach (DataField field in fields)
            {
                // Null fields are skipped. Because the constructor throws on a duplicate, a partly
                // filled group is never returned.
                if (field != null)
                {
                    string name = field.Name;
                    if (nameToField.Contains(name))
                    {
                        throw new ArgumentException(NonLocalizedResources.NameAlreadyExists, "fields");
                    }
                    this.fields.Add(field);
                    nameToField.Add(name, field);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFieldGroup"/> class.
        /// </summary>
        public DataFieldGroup()
        {
            fields = new ArrayList();
            nameToField = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>Adds the fields of the given format to this list.</summary>
        /// <param name="format">The format from which to retrieve fields.</param>
        /// <remarks>Field names are compared without case sensitivity.</remarks>
        /// <exception cref="ArgumentNullException">The parameter <paramref name="format"/> cannot be <c>null</c>.</exception>
        /// <exception cref="MissingFormatException">One of the included formats is not found in the default registries.</exception>
        /// <exception cref="ArgumentException">One of the included format's field is of an unknonw type.
        /// <para>-or-</para>
        /// <para>An included format's field overrode an existing one in the fields list.</para></exception>
        public void AddFields(DataFormat format)
        {
            if (format == null)
            {
                throw new ArgumentNullException("format");
            }
            // Included formats are added first, recursively, so their fields come before this
            // format's own. A name repeated anywhere in the inclusion tree throws
            // ArgumentException, including the case where a format with fields is reached twice
            // through different includes.
            foreach (DataFormatId id in format.IncludedFormatIds)
            {
                DataFormat f = DataFormatRegistry.Instance.GetFormat(id);
                if (f == null)
                {
                    throw new MissingFormatException(string.Format(
                        System.Globalization.CultureInfo.CurrentUICulture, NonLocalizedResources.FormatNotFound, id));
                }
                AddFields(f);
            }
            foreach (DataField field in format.Fields)
            {
                if (field != null)
                {
                    string name = field.Name;
                    // On a duplicate, the fields this call already added stay in the group.
                    if (nameToField.Contains(name))
                    {
                        throw new ArgumentException(NonLocalizedResources.NameAlreadyExists);
                    }
                    fields.Add(field);
                    nameToField.Add(name, field);
                }
            }
        }

        /// <summary>Gets the enumerator to enumerate all registered fields.</summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator GetEnumerator()
        {
            return fields.GetEnumerator();
        }

        /// <summary>Gets a sorted enumerator of fields.</summary>
        /// <returns>An <see cref="IEnumerator"/> instance.</returns>
        public IEnumerator GetSortedEnumerator()
        {
            // Sorted by name with the default comparer, which compares strings using the current
            // culture.
            return new SortedList(nameToField).Values.GetEnumerator();
        }

        /// <summary>Gets all the fields of a given type.</summary>
        /// <param name="type">The data type of fields.</param>
        /// <returns>The read-only list of fields of the given type.</returns>
        public IList ByType(DataFieldType type)
        {
            IList list = new ArrayList();
            foreach (DataField field in fields)
            {
                // A new read-only list is built on each call; it is empty when no field has the
                // given type.
                if (field.Type == type)
                {
                    list.Add(field);
                }
            }
            return ArrayList.ReadOnly(list);
        }

        /// <summary>
        /// Checks whether the given field name is supported by this format.
        /// </summary>
        /// <param name="name">The name of the field to look for.</param>
        /// <returns>
        /// 	<c>true</c> if this instance contains the given field; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(string name)
        {
            // A null name gives false here, whereas the indexer throws for null.
            return name != null && nameToField.Contains(name);
        }
    }
}
