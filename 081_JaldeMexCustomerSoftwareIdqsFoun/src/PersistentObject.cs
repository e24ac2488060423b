using System;
using System.Collections;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Base class implementing the IDQS Foundations format in a ready-to-mix way.
	/// </summary>
	public abstract class PersistentObject : IPersistentObject
	{
		#region Setup

		/// <summary>
		/// Basic constructor, parameterized with the original data that will be written/read.
		/// </summary>
		protected PersistentObject(IPersistentData data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			this.data = data;
		}
		#endregion


		#region Methods to be implemented by derivated classes
		/// <summary>
		/// Return a concrete child item.
		/// </summary>
		/// <param name="name">Name of the child desired</param>
		/// <param name="formatId">Format identifier used to encode this child</param>
		/// <returns>Instance of item desired.</returns>
		/// <exception cref="InvalidOperationException">the operation is performed while child is locked.</exception>
		/// <exception cref="InvalidOperationException">Storage format has been locked, further modification to the data are prohibited.</exception>
		public abstract IPersistentObject CreateChild(string name, DataFormatId formatId);


		public abstract IPersistentObject GetChild(string name);
		#endregion

		#region Abstract methods required from the actual implementation
		/// <summary>
		/// Internal method to obtain an identifier back from an system object.
		/// </summary>
		/// <param name="obj">Object to be converted into an ID.</param>
		/// <param name="isWeak">true, if the ID is returned as required in the context of a weak reference</param>
		/// <returns>ID to be written in the persistent data stream</returns>
		/// <exception cref="InvalidOperationException">Object instance corresponding to the identifier above is not part of the document being written.</exception>
		/// <remarks>When <em>isWeak</em> is set to true, there's no guarantee that the returned identifier
		/// will ever have a corresponding entity, which means that derivated classes should not force
		/// the entity to be added in the document (if an input/writer stream) as dependent upon.
		/// <list type="header">
		/// <item>
		/// <term>Condition</term>
		/// <description>Action</description>
		/// </item>
		/// </list>
		/// <br>obj == null, isWeak == (any)</br>
		/// <description>return 0</description>
		/// <br>Entity (<em>obj</em>) already exists in the scope of the Document</br>
		/// <description>return ID corresponding to this entity</description>
		/// <br>Entity is created, as it isn't part of the document at present time, the search is mark as a strong dependency (<em>isWeak</em> == false)</br>
		/// <description>return ID corresponding to the created entity</description>
		/// <br>Entity is created, as it isn't part of the document at present time, the search is mark as a weak dependency (<em>isWeak</em> == true)</br>
		/// <description>return ID as a request to fix up the reference afterwards (documents will share the same IDs as they are based on static instances)</description>
		/// </remarks>
		protected abstract long GetId(object obj, bool isWeak);

		/// <summary>
		/// Internal method to obtain the current instance referenced by an identifier.
		/// </summary>
		/// <param name="id">Unique identifier, found in the scope of the current document</param>
		/// <param name="isWeak">Indicate where this reference is 'weak'</param>
		/// <returns>object corresponding to the identifier.</returns>
		/// <remarks>Unlike the implementation of the symetrical call <em>GetId()</em>, this method is not
		/// supposed to create an instance of an object that can not be found. <em>GetId()</em> is supposed
		/// to be mainly called as a request by the user code, whereas this method is called by the base class itself,
		/// using only the IDs found in the current persistency scope.</remarks>
		protected abstract object GetObject(long id, out bool isWeak);
		#endregion


		#region Implementation of IFoundationsDataFormat
		/// <summary>
		/// Access the current instance of the underlying document item.
		/// </summary>
		public IPersistentData Data
		{
			get
			{
				return data;
			}
		}
		#endregion


		#region Member of IPersistentData
		public long Id
		{
			get
			{
				return data.Id;
			}
		}
		public DataFormatId FormatId
		{
			get
			{
				return data.FormatId;
			}
		}
		public bool ReadOnly
		{
			get
			{
				return data.ReadOnly;
			}
		}
		public string TypeHint
		{
			get
			{
				return data.TypeHint;
			}
			set
			{
				data.TypeHint = value;
			}
		}
		public int Count
		{
			get
			{
				return data.Count;
			}
		}
		#endregion


		#region Member of IPersistentObject additional to those of IPersistentData
		public IPersistentEntry this[string name]
		{
			get
			{
				IPersistentEntry entry = data[name];
				if (entry == null)
				{
					return null;
				}
				else if (entry.Type != DataFieldType.Object)
				{
					// Only object-typed entries are wrapped, so their values come back as resolved
					// objects instead of raw ids.
					return entry;
				}
				else
				{
					return new EntryWrapper(this, entry);
				}
			}
		}


		public void AddBinaryData(string name, byte[] value)
		{
			data.AddBinaryData(name, value);
		}


		public void AddBoolean(string name, bool value)
		{
			data.AddBoolean(name, value);
		}


		public void AddByte(string name, byte value)
		{
			data.AddByte(name, value);
		}


		public void AddChar(string name, char value)
		{
			data.AddChar(name, value);
		}
	
	
		public void AddInteger16(string name, short value)
		{
			data.AddInteger16(name, value);
		}
	
	
		public void AddInteger32(string name, int value)
		{
			data.AddInteger32(name, value);
		}
	
	
		public void AddInteger64(string name, long value)
		{
			data.AddInteger64(name, value);
		}
	
	
		public void AddFloat32(string name, float value)
		{
			data.AddFloat32(name, value);
		}
	
	
		public void AddFloat64(string name, double value)
		{
			data.AddFloat64(name, value);
		}
	
	
		public void AddString(string name, string value)
		{
			data.AddString(name, value);
		}
	
	
		public void AddDateTime(string name, DateTime value)
		{
			data.AddDateTime(name, value);
		}


		public void AddObject(string name, object obj, bool isWeak)
		{
			if (ReadOnly)
			{
				throw new InvalidOperationException(NonLocalizedResources.ReadonlyItem);
			}
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			// Null is stored as reference id 0, and GetObject maps 0 back to null.
			long id = (obj == null) ? 0 : GetId(obj, isWeak);
			data.AddReference(name, id);
		}


		public void AddObject(string name, object obj)
		{
			AddObject(name, obj, false);
		}


		public void AddValue(string name, object value, DataFieldType type)
		{
			if (ReadOnly)
			{
				throw new InvalidOperationException(NonLocalizedResources.ReadonlyItem);
			}
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			Type valType = (value == null) ? null : value.GetType();
			// A null value with no explicit type is treated as an object reference, which stores
			// id 0.
			DataFieldType preferredType = (value == null) ? DataFieldType.Object : DataField.GetDataFieldType(valType);
			if (type == DataFieldType.Undefined)
			{
				type = preferredType;
			}
			try
			{
				switch (type)
				{
					case DataFieldType.BinaryData:
						data.AddBinaryData(name, (byte[]) value);
						break;
					case DataFieldType.Boolean:
						data.AddBoolean(name, (bool) value);
						break;
					case DataFieldType.Byte:
						data.AddByte(name, (byte) value);
						break;
					case DataFieldType.Char:
						data.AddChar(name, (char) value);
						break;
					case DataFieldType.Integer16:
						data.AddInteger16(name, (short) value);
						break;
					case DataFieldType.Integer32:
						data.AddInteger32(name, (int) value);
						break;
					case DataFieldType.Integer64:
						data.AddInteger64(name, (long) value);
						break;
					case DataFieldType.Float32:
						data.AddFloat32(name, (float) value);
						break;
					case DataFieldType.Float64:
						data.AddFloat64(name, (double) value);
						break;
					case DataFieldType.String:
						// In the String case any value is accepted and turned into text with
						// ToString; null stays null.
						data.AddString(name, (value == null) ? null : value.ToString());
						break;
					case DataFieldType.DateTime:
						data.AddDateTime(name, (DateTime) value);
						break;
					case DataFieldType.Object:
						AddObject(name, value, false);
						break;
					default:
						throw new InconsistencyException(NonLocalizedResources.TypeUnknown);
				}
			}
			catch (InvalidCastException)
			{
				throw new InconsistencyException(String.Format(System.Globalization.CultureInfo.CurrentUICulture, NonLocalizedResources.BadFormatType, name, valType, type));
			}
		}


		public IList<string> GetChildNames()
		{
			return data.GetChildNames();
		}


		public byte[] GetBinaryData(string name, int index)
		{
			return data.GetBinaryData(name, index);
		}


		public bool GetBoolean(string name, int index)
		{
			return data.GetBoolean(name, index);
		}


		public byte GetByte(string name, int index)
		{
			return data.GetByte(name, index);
		}


		public char GetChar(string name, int index)
		{
			return data.GetChar(name, index);
		}


		public short GetInteger16(string name, int index)
		{
			return data.GetInteger16(name, index);
		}


		public int GetInteger32(string name, int index)
		{
			return data.GetInteger32(name, index);
		}


		public long GetInteger64(string name, int index)
		{
			return data.GetInteger64(name, index);
		}


		public float GetFloat32(string name, int index)
		{
			return data.GetFloat32(name, index);
		}


		public double GetFloat64(string name, int index)
		{
			return data.GetFloat64(name, index);
		}


		public string GetString(string name, int index)
		{
			return data.GetString(name, index);
		}


		public DateTime GetDateTime(string name, int index)
		{
			return data.GetDateTime(name, index);
		}


		public object GetObject(string name, int index)
		{
			bool isWeak;
			return GetObject(name, index, out isWeak);
		}


		public object GetObject(string name, int index, out bool isWeak)
		{
			OnGettingObject(name, index);
			long id = data.GetReference(name, index);
			object obj;
			if (id == 0)
			{
				obj = null;
				isWeak = false;
			}
			else
			{
				obj = GetObject(id, out isWeak);
			}
			return obj;
		}


		public object GetValue(string name, int index, DataFieldType type)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			// This throws NullReferenceException when the entry is missing, because the indexer
			// returns null for unknown names.
			IPersistentEntry entry = this[name];
			if (type != DataFieldType.Undefined && entry.Type != type)
			{
				throw new InconsistencyException(String.Format(System.Globalization.CultureInfo.CurrentUICulture, NonLocalizedResources.BadFormatType, name, entry.Type, type));
			}
			return entry[index];
		}


		public void Check()
		{
			data.Check();
		}


		public void Check(IDataFormatProvider formats)
		{
			data.Check(formats);
		}


		public void Lock()
		{
			data.Lock();
		}


		public bool Contains(string entryName)
		{
			return data.Contains(entryName);
		}


		public IList GetValues(string entryName)
		{
			return this[entryName].GetValues();
		}


		public IList GetObjects()
		{
			OnGettingObjects();
			long[] ids = data.GetReferences();
			object[] objects = new object[(ids == null) ? 0 : ids.Length];
			for (int i = 0; i < objects.Length; i++)
			{
				bool isWeak;
				// Id 0 comes back as null without calling GetObject, which matches the
				// single-reference path.
				objects[i] = (ids[i] == 0) ? null : GetObject(ids[i], out isWeak);
			}
			return objects;
		}


		public int GetEntryCount(string entryName)
		{
			return data.GetEntryCount(entryName);
		}


		public IList GetEntries(DataFieldType type)
		{
			IList entries;
			IList original = data.GetEntries(type);
			if (type == DataFieldType.Object)
			{
				entries = new ArrayList(original.Count);
				foreach (IPersistentEntry entry in original)
				{
					entries.Add(new EntryWrapper(this, entry));
				}
				entries = ArrayList.ReadOnly(entries);
			}
			else
			{
				entries = original;
			}
			return entries;
		}
		#endregion


		#region Member of IEnumerable
		public IEnumerator GetEnumerator()
		{
			return new EnumeratorWrapper(this, data.GetEnumerator());
		}
		#endregion


		#region Object overrides
		public override string ToString()
		{
			return data.ToString();
		}
		#endregion

		
		/// <summary>
		/// Hook virtual method to be overridden for the derived class to act when a list of
		/// objects is being returned
		/// </summary>
		protected virtual void OnGettingObjects()
		{
		}


		/// <summary>
		/// Hook virtual method to be overridden for the derived class to act when a single
		/// object is being returned
		/// </summary>
		protected virtual void OnGettingObject(string name, int index)
		{
		}


		readonly IPersistentData data;


		class EnumeratorWrapper : IEnumerator
		{
			public EnumeratorWrapper(PersistentObject owner, IEnumerator enumerator)
			{
				this.owner = owner;
				this.enumerator = enumerator;
			}


			public void Reset()
			{
				enumerator.Reset();
			}


			public object Current
			{
				get
				{
					IPersistentEntry entry = (IPersistentEntry) enumerator.Current;
					if (entry.Type != DataFieldType.Object)
					{
						return entry;
					}
					else
					{
						return new EntryWrapper(owner, entry);
					}
				}
			}


			public bool MoveNext()
			{
				return enumerator.MoveNext();
			}

			readonly PersistentObject owner;
			readonly IEnumerator enumerator;
		}


		class EntryWrapper : IPersistentEntry
		{
			public EntryWrapper(PersistentObject owner, IPersistentEntry entry)
			{
				this.owner = owner;
				this.entry = entry;
			}


			public string Name
			{
				get
				{
					return entry.Name;
				}
			}


			public DataFieldType Type
			{
				get
				{
					return entry.Type;
				}
			}


			public int Count
			{
				get
				{
					return entry.Count;
				}
			}


			public object this[int index]
			{
				get
				{
					return owner.GetObject(entry.Name, index);
				}
			}


			public IList GetValues()
			{
				// Every element is resolved through the owner, so the list holds objects, not ids.
				IList values = Array.CreateInstance(typeof(object), entry.Count);
				for (int i = 0; i < values.Count; i++)
				{
					values[i] = owner.GetObject(entry.Name, i);
				}
				return values;
			}

			readonly PersistentObject owner;
			readonly IPersistentEntry entry;
		}
	}
}
