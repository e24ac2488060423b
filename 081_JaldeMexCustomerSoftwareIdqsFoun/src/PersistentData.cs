using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Holds named, typed, multi-valued entries for one object id. Values live in the shared
	/// idToEntry map, keyed first by entry name and then by a key that packs the value index with
	/// this object's id.
	/// </summary>
	public class PersistentData : IPersistentData
	{
		/// <summary>
		/// Per-name bookkeeping: the declared type, the matching DataField if a format is known,
		/// and how many values have been added. The values themselves stay in the owner's shared
		/// map.
		/// </summary>
		private class Entry : IPersistentEntry
		{
			private readonly PersistentData owner;
			private readonly string name;
			private readonly DataFieldType type;
			private readonly Type runtimeType;
			private DataField field;
			private int count;
			#region Constructor(s)
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <exception cref="ArgumentNullException"></exception>
			public Entry(PersistentData owner, string name, DataFieldType type)
			{
				if (owner == null)
				{
					throw new ArgumentNullException("owner");
				}

				if (name == null)
				{
					throw new ArgumentNullException("name");
				}

				this.owner = owner;
				this.name = name;
				this.type = type;
				runtimeType = DataField.GetType(type);
			}
			#endregion

			#region IPersistentEntry Members
			public string Name
			{
				get
				{
					return name;
				}
			}

			public DataFieldType Type
			{
				get
				{
					return type;
				}
			}

			public DataField Field
			{
				get
				{
					return field;
				}
				set
				{
					field = value;
				}
			}

			public int Count
			{
				get
				{
					return count;
				}
				set
				{
					count = value;
				}
			}

			public object this[int index]
			{
				get
				{
					// Valid indexes run from 0 to Count - 1. An entry with no values rejects every
					// index.
					if (index < 0 || index >= count)
					{
						throw new ArgumentOutOfRangeException("index", string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.IndexOutOfRange, 0, Count));
					}

					// Reads back through the owner, so the type check against the entry's declared
					// type happens again on every read.
					return owner.GetValue(name, index, runtimeType);
				}
			}
			#endregion

			#region Public Method(s)
			public IList GetValues()
			{
				// The array is typed with the runtime type of the field, so callers get, for
				// example, an int[] rather than an object[].
				Array values = Array.CreateInstance(runtimeType, count);
				for (int index = 0; index < values.Length; index++)
				{
					values.SetValue(this[index], index);
				}
				return values;
			}
			#endregion
		}
		#region Private Field(s)
		private readonly long id;
		private readonly DataFormatId formatId;
		// Map Entry name to Map IDs to Entry values...
		private readonly IDictionary<string, IDictionary<long, object>> idToEntry;

		private readonly IDictionary<string, IPersistentData> nameToChild;
		private readonly DataFieldGroup fields;
		// Map Entry name to Entry...
		private readonly IDictionary nameToEntry;
		private readonly IList references;
		private bool readOnly;
		private string typeHint;
		#endregion


		#region Constructor(s)
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InconsistencyException"></exception>
		public PersistentData(long id, DataFormatId formatId, string typeHint, IDictionary<string, IDictionary<long, object>> idToEntry)
			: this(id, formatId, null, typeHint, idToEntry)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InconsistencyException"></exception>
		public PersistentData(long id, DataFormatId formatId, DataFieldGroup fields, IDictionary<string, IDictionary<long, object>> idToEntry)
			: this(id, formatId, fields, null, idToEntry)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InconsistencyException"></exception>
		public PersistentData(long id, DataFormatId formatId, DataFieldGroup fields, string typeHint, IDictionary<string, IDictionary<long, object>> idToEntry)
		{
			// Zero is rejected because KeyValue ORs the id into the low bits, and this class
			// treats 0 as no object.
			if (id == 0)
			{
				throw new ArgumentOutOfRangeException("id");
			}

			if (idToEntry == null)
			{
				throw new ArgumentNullException("idToEntry");
			}

			this.id = id;
			this.formatId = formatId;
			this.fields = fields;
			if (this.fields == null)
			{
				// Without an explicit field group, the format registry defines which names and
				// types are allowed. If that also yields null, any name is accepted.
				this.fields = DataFormatRegistry.Instance.GetFields(formatId);
			}

			this.typeHint = typeHint;
			this.nameToEntry = new Hashtable();
			// This map is shared, not copied. Several objects write into it, and their keys are
			// kept apart by the id packed into each key.
			this.idToEntry = idToEntry;
			this.references = new ArrayList();
			this.nameToChild = new Dictionary<string, IPersistentData>();
		}
		#endregion


		#region IEnumerable Members
		public IEnumerator GetEnumerator()
		{
			return nameToEntry.Values.GetEnumerator();
		}
		#endregion

		#region Property(ies)
		public long Id
		{
			get
			{
				return id;
			}
		}

		public IDictionary<string, IDictionary<long, object>> IdToEntry
		{
			get { return idToEntry; }
		}

		public DataFormatId FormatId
		{
			get
			{
				return formatId;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return readOnly;
			}
		}

		public string TypeHint
		{
			get
			{
				return typeHint;
			}
			set
			{
				typeHint = value;
			}
		}

		public int Count
		{
			get
			{
				return nameToEntry.Count;
			}
		}

		/// <exception cref="ArgumentNullException"></exception>
		public IPersistentEntry this[string name]
		{
			get
			{
				if (name == null)
				{
					throw new ArgumentNullException("name");
				}

				if (!nameToEntry.Contains(name))
				{
					return null;
				}

				return (IPersistentEntry)nameToEntry[name];
			}
		}
		#endregion

		#region Protected Method(s)
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="InconsistencyException"></exception>
		protected long GetKeyValue(string name, int index, DataFieldType type)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			Entry entry = GetEntry(name, type);

			// Only the upper bound is checked here. A negative index still builds a key, and the
			// later dictionary lookup for it fails.
			if (index >= entry.Count)
			{
				throw new ArgumentOutOfRangeException("index", string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.IndexOutOfRange, 0, entry.Count));
			}

			return KeyValue(id, index);
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InvalidOperationException">This is an attempt to assign values in a read-only object.</exception>
		/// <exception cref="InconsistencyException">There is a conflict with the corresponding DataFieldGroup element.</exception>
		protected long CreateKeyValue(string name, DataFieldType type)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			if (readOnly)
			{
				throw new InvalidOperationException(NonLocalizedResources.ReadonlyItem);
			}

			Entry entry = GetOrAddEntry(name, type);
			int count = entry.Count;
			if (entry.Field != null)
			{
				// The write is refused once Count has reached MaxCount. For example, with MaxCount
				// 1 the second add throws and Count stays at 1.
				int fieldMaxCount = entry.Field.MaxCount;
				if (fieldMaxCount >= 0)
				{
					// Negative MaxCount means unlimited
					if (fieldMaxCount <= count)
					{
						throw new InconsistencyException(string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.IncorrectNumberValue, entry.Field.Name));
					}
				}
			}
			// Count is raised before the caller stores the value. If the map insert then fails,
			// Count is one higher than the number of stored values.
			entry.Count = count + 1;
			return KeyValue(id, count);
		}
		#endregion

		#region Public Method(s)
		protected bool ContainsEntry(string name)
		{
			return name != null && nameToEntry.Contains(name);

		}

		/// <summary>
		/// Retrieve a persistent object from the list of containded child.
		/// </summary>
		public IPersistentData GetChild(String name)
		{
			// A null name makes ContainsKey throw ArgumentNullException. An unknown name returns
			// null.
			if (nameToChild.ContainsKey(name))
				return nameToChild[name];
			else
				return null;
		}

		public IList<string> GetChildNames()
		{
			return new List<string>(nameToChild.Keys);

		}

		/// <summary>
		/// Add to the list of contained persistent data.
		/// </summary>
		public void AddChild(String name, IPersistentData child)
		{
			// The first child added under a name wins. Later adds with the same name are silently
			// ignored.
			if (!nameToChild.ContainsKey(name))
				nameToChild.Add(name, child);
		}


		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InvalidOperationException">This is an attempt to assign values in a read-only object.</exception>
		/// <exception cref="InconsistencyException">There is a conflict with the corresponding DataFieldGroup element.</exception>
		private void AddValue(string name, DataFieldType type, object value)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			name = CanonicalName(name);
			IDictionary<long, object> map;
			// The per-name map is created on first use and shared with every object that uses the
			// same idToEntry.
			if (!idToEntry.TryGetValue(name, out map))
			{
				map = new Dictionary<long, object>();
				idToEntry.Add(name, map);
			}
			// CreateKeyValue runs first, so the read-only, MaxCount and format checks all happen
			// before the value is stored.
			map.Add(CreateKeyValue(name, type), value);
		}

		public void AddBinaryData(string name, byte[] value)
		{
			AddValue(name, DataFieldType.BinaryData, value);
		}

		public void AddBoolean(string name, bool value)
		{
			AddValue(name, DataFieldType.Boolean, value);
		}

		public void AddByte(string name, byte value)
		{
			AddValue(name, DataFieldType.Byte, value);
		}

		public void AddChar(string name, char value)
		{
			AddValue(name, DataFieldType.Char, value);
		}

		public void AddInteger16(string name, short value)
		{
			AddValue(name, DataFieldType.Integer16, value);
		}

		public void AddInteger32(string name, int value)
		{
			AddValue(name, DataFieldType.Integer32, value);
		}

		public void AddInteger64(string name, long value)
		{
			AddValue(name, DataFieldType.Integer64, value);
		}

		public void AddFloat32(string name, float value)
		{
			AddValue(name, DataFieldType.Float32, value);
		}

		public void AddFloat64(string name, double value)
		{
			AddValue(name, DataFieldType.Float64, value);
		}

		public void AddString(string name, string value)
		{
			AddValue(name, DataFieldType.String, value);
		}

		public void AddDateTime(string name, DateTime value)
		{
			AddValue(name, DataFieldType.DateTime, value);
		}

		public void AddReference(string name, long id)
		{
			AddValue(name, DataFieldType.Object, id);
			// Referenced ids are also listed separately, in insertion order, so GetReferences can
			// return them without scanning every entry.
			references.Add(id);
		}

		public byte[] GetBinaryData(string name, int index)
		{
			return (byte[])GetValue(name, index, DataFieldType.BinaryData);
		}

		public bool GetBoolean(string name, int index)
		{
			return (bool)GetValue(name, index, DataFieldType.Boolean);
		}

		public byte GetByte(string name, int index)
		{
			return (byte)GetValue(name, index, DataFieldType.Byte);
		}

		public char GetChar(string name, int index)
		{
			return (char)GetValue(name, index, DataFieldType.Char);
		}

		public short GetInteger16(string name, int index)
		{
			return (short)GetValue(name, index, DataFieldType.Integer16);
		}

		public int GetInteger32(string name, int index)
		{
			return (int)GetValue(name, index, DataFieldType.Integer32);
		}

		public long GetInteger64(string name, int index)
		{
			return (long)GetValue(name, index, DataFieldType.Integer64);
		}

		public float GetFloat32(string name, int index)
		{
			return (float)GetValue(name, index, DataFieldType.Float32);
		}

		public double GetFloat64(string name, int index)
		{
			return (double)GetValue(name, index, DataFieldType.Float64);
		}

		public string GetString(string name, int index)
		{
			return (string)GetValue(name, index, DataFieldType.String);
		}

		public DateTime GetDateTime(string name, int index)
		{
			return (DateTime)GetValue(name, index, DataFieldType.DateTime);
		}

		public long GetReference(string name, int index)
		{
			return (long)GetValue(name, index, DataFieldType.Object);
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="InconsistencyException"></exception>
		public object GetValue(string name, int index, DataFieldType type)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			name = CanonicalName(name);
			long keyValue = GetKeyValue(name, index, type);

			return idToEntry[name][keyValue];
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="InvalidOperationException">Unknown DataFieldType or cannot convert to requested type.</exception>
		/// <exception cref="InconsistencyException">There is a conflict with the corresponding DataFieldGroup element.</exception>
		protected virtual object GetValue(string name, int index, Type objectType)
		{
			// A null type becomes Undefined, which skips the type check in GetEntry.
			DataFieldType dataFieldType = (objectType == null) ? DataFieldType.Undefined : DataField.GetDataFieldType(objectType);
			return GetValue(name, index, dataFieldType);
		}
		#endregion
		#region Private Method(s)
		private static long KeyValue(long id, int index)
		{
			unchecked
			{
				// The index goes in the upper 32 bits and the id fills the lower bits. For
				// example, id 5 at index 2 gives 0x0000000200000005. An id wider than 32 bits
				// overlaps the index bits.
				return ((long)index << 32) | id;
			}
		}

		private Entry CreateEntry(string name, DataFieldType type)
		{
			return new Entry(this, name, type);
		}

		private string CanonicalName(string name)
		{
			if (fields != null && fields.Contains(name))
			{
				return fields[name].Name;
			}
			return name;
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InconsistencyException"></exception>
		private Entry GetEntry(string name, DataFieldType type)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			Entry entry;

			if (!nameToEntry.Contains(name))
			{
				throw new InconsistencyException(string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.FieldUnknown, FormatId.Name, FormatId.Version, name));
			}
			entry = (Entry)nameToEntry[name];

			// Undefined acts as a wildcard on reads. Any other type must match the type the entry
			// was created with.
			if (type != DataFieldType.Undefined && entry.Type != type)
			{
				throw new InconsistencyException(string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.BadFormatType, name, entry.Type, type));
			}
			return entry;
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InconsistencyException"></exception>
		private Entry AddEntry(string name, DataFieldType type)
		{
			DataField dataField;

			if (fields == null)
			{
				dataField = null;
			}
			else
			{
				if (!fields.Contains(name))
				{
					throw new InconsistencyException(string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.FieldUnknown, FormatId.Name, FormatId.Version, name));
				}
				dataField = fields[name];
				// A field declared Undefined accepts any value type. The entry then keeps the type
				// of the first value added.
				if ((dataField.Type != type) && (dataField.Type != DataFieldType.Undefined))
				{
					throw new InconsistencyException(string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.BadFormatType, name, dataField.Type, type));
				}
				// Use original name (from DataFormat) - perhaps with different case...
				name = dataField.Name;
			}

			Entry entry = CreateEntry(name, type);
			entry.Field = dataField;
			nameToEntry.Add(name, entry);
			return entry;
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InconsistencyException"></exception>
		private Entry GetOrAddEntry(string name, DataFieldType type)
		{
			Entry entry;

			// The Hashtable compares names exactly. A name that differs only in case from the
			// stored format spelling goes to AddEntry, and adding it again throws.
			if (nameToEntry.Contains(name))
			{
				entry = GetEntry(name, type);
			}
			else
			{
				entry = AddEntry(name, type);
			}
			return entry;
		}

		/// <param name="fields">Must not be null</param>
		/// <exception cref="InconsistencyException"></exception>
		private void Check(DataFieldGroup fields)
		{
			IPersistentEntry entry;
			// Check that all fields are mapped to a corresponding DataField
			foreach (DataField field in fields)
			{
				// The lookup uses the format's field name, which is the name entries were stored
				// under.
				entry = this[field.Name];

				if (entry == null)
				{
					if (field.MinCount > 0)
					{
						// No value whereas pattern says otherwise...
						throw new InconsistencyException(string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.ValueRequired, field.Name));
					}
				}
				else
				{
					if ((entry.Type != field.Type) && (field.Type != DataFieldType.Undefined))
					{
						// Bad type...
						throw new InconsistencyException(string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.BadFormatType, field.Name, field.Type, entry.Type));
					}

					// A negative MaxCount means unlimited, so only the MinCount bound is checked
					// in that case.
					if (((entry.Count > field.MaxCount) && (field.MaxCount >= 0))
						|| (entry.Count < field.MinCount))
					{
						// Negative MaxCount means unlimited
						throw new InconsistencyException(string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.IncorrectNumberValue, field.Name));
					}
				}
			}

			// Check that all values are mapped to a corresponding DataField
			foreach (IPersistentEntry value in this)
			{
				if (!fields.Contains(value.Name))
				{
					throw new InconsistencyException(string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.FieldUnknown, FormatId.Name, FormatId.Version, value.Name));
				}
			}
		}

		/// <exception cref="InconsistencyException"></exception>
		public void Check()
		{
			// With no field group there is nothing to check against, so Check does nothing.
			if (fields != null)
			{
				Check(fields);
			}
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InconsistencyException"></exception>
		public void Check(IDataFormatProvider formats)
		{
			if (formats == null)
			{
				throw new ArgumentNullException("formats");
			}

			Check(formats.GetFields(formatId));
		}

		public void Lock()
		{
			this.readOnly = true;
			// Locking cascades to all children. The cast assumes every child is a PersistentData.
			foreach (PersistentData childPd in nameToChild.Values)
			{
				childPd.Lock();
			}
		}

		public bool Contains(string entryName)
		{
			return entryName != null && nameToEntry.Contains(entryName);

		}

		public long[] GetReferences()
		{
			long[] ids = new long[references.Count];
			references.CopyTo(ids, 0);
			return ids;
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InconsistencyException"></exception>
		public IList GetValues(string entryName)
		{
			Entry entry = GetEntry(entryName, DataFieldType.Undefined);
			return entry.GetValues();
		}

		/// <exception cref="ArgumentNullException"></exception>
		public int GetEntryCount(string entryName)
		{
			if (entryName == null)
			{
				throw new ArgumentNullException("entryName");
			}
			// Hashtable returns null for a missing key, so an unknown name gives 0 rather than an
			// exception.
			Entry entry = (Entry)nameToEntry[entryName];
			if (entry != null)
			{
				return entry.Count;
			}
			return 0;
		}

		public IList GetEntries(DataFieldType type)
		{
			// Construct read-only collection of entries with given type
			ArrayList publicEntries = new ArrayList(nameToEntry.Count);
			foreach (Entry entry in nameToEntry.Values)
			{
				if (entry.Type == type)
				{
					// Add only if same type
					publicEntries.Add(entry);
				}
			}
			// The list is a read-only wrapper, but the entries inside it are live objects, so
			// changes to their counts remain visible through it.
			return ArrayList.ReadOnly(publicEntries);
		}

		public override string ToString()
		{
			// The id is padded to at least eight digits using the invariant culture, for example
			// ID00000042.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, @"ID{0:00000000} : {1}", id, formatId);
		}
		#endregion
	}
}
