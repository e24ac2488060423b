using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Saves and restores Hashtable, SortedList, ListDictionary and HybridDictionary objects
	/// through the shared Dictionaries format. Keys and values are stored as parallel multi-valued
	/// fields.
	/// </summary>
	internal class GenericDictionaryCodec : IObjectEncoder, IDataDecoder
	{
		private const string itemDataFieldName = "item";
		private const string typeDataFieldName = "type";
		private const string keyDataFieldName = "key";

		#region Classe(s)
		#region Private Type(s)
		/// <summary>
		/// These numbers are what gets written to storage. Reordering the members would change how
		/// existing saved data is read.
		/// </summary>
		private enum DictionaryType
		{
			Hashtable = 0,
			SortedList,
			ListDictionary,
			HybridDictionary
		}
		#endregion
		#endregion

		#region Private Field(s)
		private static GenericDictionaryCodec current;
		private static PersistenceManager manager;
		private static readonly String DataFormatName = "Dictionaries";
		private static readonly long DataFormatVersion = 1;
		private static DataField DataFieldDictionaryType;
		private static DataField DataFieldItem;
		private static DataField DataFieldKey;
		public static DataFormat DictionaryDataFormat;
		#endregion
		#region Constructor(s)
		/// <summary>
		/// Builds the format: exactly one type value, plus any number of keys and items of any
		/// type.
		/// </summary>
		private GenericDictionaryCodec()
		{

			DataFieldDictionaryType = new DataField(GenericDictionaryCodec.typeDataFieldName, DataFieldType.Integer32, 1, 1);
			DataFieldItem = new DataField(GenericDictionaryCodec.itemDataFieldName, DataFieldType.Undefined, 0, -1);
			DataFieldKey = new DataField(GenericDictionaryCodec.keyDataFieldName, DataFieldType.Undefined, 0, -1);

			List<DataField> DataFieldList = new List<DataField>();
			DataFieldList.Add(GenericDictionaryCodec.DataFieldDictionaryType);
			DataFieldList.Add(GenericDictionaryCodec.DataFieldItem);
			DataFieldList.Add(GenericDictionaryCodec.DataFieldKey);

			GenericDictionaryCodec.DictionaryDataFormat = new DataFormat(new DataFormatId(DataFormatName, DataFormatVersion),  DataFieldList );
		}
		#endregion

		#region IObjectEncoder Members
		// Encode a IDictionary to a IPersistentObject.
		public void Encode(Object source, IPersistentObject destination, IPersistenceContext context)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (destination == null)
			{
				throw new ArgumentNullException("destination");
			}

			//We can only manage 4 types of IDictionary
			//Hashtable
			//SortedList
			//ListDictionary
			//HybridDictionary

			DictionaryType dictionaryType = GetDictionaryType(source.GetType());
			destination.AddInteger32(GenericDictionaryCodec.typeDataFieldName, (int)dictionaryType);

			IDictionary collection = (IDictionary)source;
			IDictionaryEnumerator eno = collection.GetEnumerator();
			while (eno.MoveNext())
			{
				// The key and item at the same position belong to one pair, so both must be added
				// together in the same order.
				destination.AddValue(GenericDictionaryCodec.keyDataFieldName, eno.Key, DataFieldType.Undefined);
				destination.AddValue(GenericDictionaryCodec.itemDataFieldName, eno.Value, DataFieldType.Undefined);
			}
		}
		#endregion

		#region IDataDecoder Members

		public DecoderFlags Flags
		{
			get
			{
				return DecoderFlags.None;
			}
		}

		public DecoderConstraints GetAllocateConstraints(IPersistenceContext context)
		{
			return DecoderConstraints.NoObjectFields;
		}

		public DecoderConstraints GetInitConstraints(IPersistenceContext context)
		{
			return DecoderConstraints.NoObjectFields;
		}

		// Allocate a new instance of IDictionary from a IPersistentObject.
		public object Allocate(IPersistentObject source, IPersistenceContext context, out Object tag)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			tag = null;

			// An unrecognised type number returns null.
			switch (source.GetInteger32(GenericDictionaryCodec.typeDataFieldName, 0))
			{
				case (int)DictionaryType.Hashtable:
					return new Hashtable();
				case (int)DictionaryType.HybridDictionary:
					return new HybridDictionary();
				case (int)DictionaryType.ListDictionary:
					return new ListDictionary();
				case (int)DictionaryType.SortedList:
					return new SortedList(); ;
			}
			return null;
		}

		// Initialize an instance of IDictionary.
		public bool Init(IPersistentObject source, object destination, IPersistenceContext context, ref object tag)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			tag = null;

			int count = 0;

			if (source.Contains(GenericDictionaryCodec.itemDataFieldName))
			{
				// The pair count comes from the item field, so the key field must hold at least
				// that many values.
				count = source[GenericDictionaryCodec.itemDataFieldName].Count;
			}

			IDictionary dictionary = (IDictionary)destination;
			for (int index = 0; index < count; index++)
			{
				// Duplicate keys make Add throw. A SortedList also throws if its keys cannot be
				// compared with each other.
				dictionary.Add(source.GetValue(GenericDictionaryCodec.keyDataFieldName, index, DataFieldType.Undefined), source.GetValue(GenericDictionaryCodec.itemDataFieldName, index, DataFieldType.Undefined));
			}
			// Returning false means there is no work left for Fixup, which is empty.
			return false;
		}

		public void Fixup(object instance, IPersistenceContext context, ref Object tag)
		{
		}
		#endregion
		#region Public Method(s)
		private static void AddToManager()
		{
			// Registering the format is skipped if it is already present, but the encoder and
			// decoder are added again each time this runs.
			if (!DataFormatRegistry.Instance.Contains(DictionaryDataFormat.Id))
			{
				DataFormatRegistry.Instance.Add(DictionaryDataFormat);
			}
			manager.Encoders.Add(typeof(IDictionary), DictionaryDataFormat.Id, current);
			manager.Decoders.Add(DictionaryDataFormat.Id, typeof(IDictionary), current);
		}
		#endregion

		#region Private Method(s)
		private static DictionaryType GetDictionaryType(Type type)
		{
			if (type == typeof(Hashtable))
			{
				return DictionaryType.Hashtable;
			}

			if (type == typeof(HybridDictionary))
			{
				return DictionaryType.HybridDictionary;
			}

			if (type == typeof(ListDictionary))
			{
				return DictionaryType.ListDictionary;
			}

			if (type == typeof(SortedList))
			{
				return DictionaryType.SortedList;
			}

			// Any other dictionary would be read back as one of the four types above, or not at all.
			throw new MissingCodecException(String.Format(System.Globalization.CultureInfo.CurrentUICulture, NonLocalizedResources.MissingCodec, type, DataFormatName, DataFormatVersion));
		}
		#endregion

		#region Property(ies)
		public static PersistenceManager Manager
		{
			set
			{
				manager = value;
				// Setting Manager creates the single codec instance once, then registers it with
				// the new manager every time the property is set.
				if (current == null)
				{
					current = new GenericDictionaryCodec();
				}
				AddToManager();
			}
		}
		#endregion
	}
}
