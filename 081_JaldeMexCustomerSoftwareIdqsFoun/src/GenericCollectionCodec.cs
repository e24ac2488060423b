namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Encodes and decodes array lists, stacks, queues and arrays.
	/// </summary>
	internal class GenericCollectionCodec : IObjectEncoder, IDataDecoder
	{
		/// <summary>
		/// These values are written to the type field, so renumbering breaks existing documents.
		/// </summary>
		private enum CollectionType
		{
			ArrayList = 0,
			Stack = 1,
			Queue = 2,
			Array = 3,
		}

		private const string itemDataFieldName = "item";
		private const string isReadOnlyDataFieldName = "isReadOnly";
		private const string isFixedSizeDataFieldName = "isFixedSize";
		private const string typeDataFieldName = "type";
		private const string lowerBoundDataFieldName = "lowerBound";
		private const string lengthDataFieldName = "length";
		private const long DataFormatVersion = 1;

		/// <summary>
		/// Name and version 1 form the registry id; changing either makes documents written earlier
		/// unreadable by this codec.
		/// </summary>
		private static string DataFormatNameCollections = "Collections";

		private static GenericCollectionCodec current;
		private static PersistenceManager manager;

		private static DataField DataFieldCollectionType;
		private static DataField DataFieldItem;
		private static DataField DataFieldIsReadOnly;
		private static DataField DataFieldIsFixedSize;
		private static DataField DataFieldLowerBound;
		private static DataField DataFieldLength;

		/// <summary>
		/// The data format used for collections.
		/// </summary>
		public static DataFormat CollectionDataFormat;

		/// <summary>
		/// The static fields are assigned here, so they stay null until the Manager setter first
		/// creates the codec.
		/// </summary>
		private GenericCollectionCodec()
		{
			DataFieldCollectionType = new DataField(typeDataFieldName, DataFieldType.Integer32, 1, 1);
			// Zero up to -1 occurrences, where -1 appears to mean no upper limit; the same goes
			// for lowerBound and length.
			DataFieldItem = new DataField(itemDataFieldName, DataFieldType.Undefined, 0, -1);
			DataFieldIsReadOnly = new DataField(isReadOnlyDataFieldName, DataFieldType.Boolean, 0, 1);
			DataFieldIsFixedSize = new DataField(isFixedSizeDataFieldName, DataFieldType.Boolean, 0, 1);
			DataFieldLowerBound = new DataField(lowerBoundDataFieldName, DataFieldType.Integer32, 0, -1);
			DataFieldLength = new DataField(lengthDataFieldName, DataFieldType.Integer32, 0, -1);

			List<DataField> fields = new List<DataField>();
			fields.Add(DataFieldCollectionType);
			fields.Add(DataFieldItem);
			fields.Add(DataFieldIsReadOnly);
			fields.Add(DataFieldIsFixedSize);
			fields.Add(DataFieldLowerBound);
			fields.Add(DataFieldLength);
			CollectionDataFormat = new DataFormat(new DataFormatId(DataFormatNameCollections, DataFormatVersion), fields);
		}

		/// <summary>
		/// Sets the persistence manager and registers this codec with it.
		/// </summary>
		public static PersistenceManager Manager
		{
			set
			{
				manager = value;
				// A single instance serves all managers; setting Manager again registers that same
				// instance with the new manager.
				if (current == null)
				{
					current = new GenericCollectionCodec();
				}
				AddToManager();
			}
		}

		/// <summary>
		/// Gets the flags of this decoder.
		/// </summary>
		public DecoderFlags Flags
		{
			get { return DecoderFlags.None; }
		}

		/// <summary>
		/// Encodes a collection into the specified persistent object.
		/// </summary>
		/// <param name="source">The collection to encode.</param>
		/// <param name="destination">The persistent object receiving the data.</param>
		/// <param name="context">The persistence context.</param>
		/// <exception cref="ArgumentNullException"><paramref name="source"/> or <paramref name="destination"/> is a <b>null</b> reference.</exception>
		public void Encode(object source, IPersistentObject destination, IPersistenceContext context)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (destination == null)
			{
				throw new ArgumentNullException("destination");
			}
			// Anything not a Queue, Stack or ArrayList is treated as an Array, so another
			// ICollection would fail the Array cast or lose its real type.
			CollectionType collectionType = GetCollectionType(source.GetType());
			switch (collectionType)
			{
				case CollectionType.ArrayList:
					ArrayList list = (ArrayList)source;
					destination.AddBoolean(isFixedSizeDataFieldName, list.IsFixedSize);
					destination.AddBoolean(isReadOnlyDataFieldName, list.IsReadOnly);
					break;
				case CollectionType.Array:
					Array array = (Array)source;
					// Lengths and bounds are written in pairs, one per dimension, so the
					// occurrence count of lowerBound gives the rank on decode. A 2x3 array with
					// zero bounds writes 2,0 then 3,0.
					for (int dimension = 0; dimension < array.Rank; dimension++)
					{
						destination.AddInteger32(lengthDataFieldName, array.GetLength(dimension));
						destination.AddInteger32(lowerBoundDataFieldName, array.GetLowerBound(dimension));
					}
					break;
			}
			destination.AddInteger32(typeDataFieldName, (int)collectionType);
			// A Stack enumerates from top to bottom, so items are stored in pop order; Init pushes
			// them back in reverse.
			foreach (object item in (ICollection)source)
			{
				destination.AddValue(itemDataFieldName, item, DataFieldType.Undefined);
			}
		}

		/// <summary>
		/// Gets the constraints for allocation.
		/// </summary>
		/// <param name="context">The persistence context.</param>
		/// <returns>The allocation constraints.</returns>
		public DecoderConstraints GetAllocateConstraints(IPersistenceContext context)
		{
			return DecoderConstraints.NoObjectFields;
		}

		/// <summary>
		/// Gets the constraints for initialization.
		/// </summary>
		/// <param name="context">The persistence context.</param>
		/// <returns>The initialization constraints.</returns>
		public DecoderConstraints GetInitConstraints(IPersistenceContext context)
		{
			return DecoderConstraints.NoObjectFields;
		}

		/// <summary>
		/// Allocates an empty collection of the encoded kind.
		/// </summary>
		/// <param name="source">The persistent object holding the data.</param>
		/// <param name="context">The persistence context.</param>
		/// <param name="tag">The inner list of a read-only or fixed-size array list; <b>null</b> otherwise.</param>
		/// <returns>The allocated collection, or <b>null</b> if the kind is unknown.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="source"/> is a <b>null</b> reference.</exception>
		public object Allocate(IPersistentObject source, IPersistenceContext context, out object tag)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			// Tag carries the mutable inner list, because a ReadOnly or FixedSize wrapper rejects
			// Add in Init.
			tag = null;
			switch ((CollectionType)source.GetInteger32(typeDataFieldName, 0))
			{
				case CollectionType.ArrayList:
					if (source.GetBoolean(isReadOnlyDataFieldName, 0))
					{
						ArrayList readOnlyInner = new ArrayList();
						tag = readOnlyInner;
						return ArrayList.ReadOnly(readOnlyInner);
					}
					if (source.GetBoolean(isFixedSizeDataFieldName, 0))
					{
						ArrayList fixedSizeInner = new ArrayList();
						tag = fixedSizeInner;
						return ArrayList.FixedSize(fixedSizeInner);
					}
					return new ArrayList();
				case CollectionType.Stack:
					return new Stack();
				case CollectionType.Queue:
					return new Queue();
				case CollectionType.Array:
					int rank = source[lowerBoundDataFieldName].Count;
					int[] lowerBounds = new int[rank];
					int[] lengths = new int[rank];
					for (int dimension = 0; dimension < rank; dimension++)
					{
						lengths[dimension] = source.GetInteger32(lengthDataFieldName, dimension);
						lowerBounds[dimension] = source.GetInteger32(lowerBoundDataFieldName, dimension);
					}
					// Always an object array, so the element type of the original array is not
					// restored.
					return Array.CreateInstance(typeof(object), lengths, lowerBounds);
				default:
					return null;
			}
		}

		/// <summary>
		/// Fills an allocated collection with the encoded items.
		/// </summary>
		/// <param name="source">The persistent object holding the data.</param>
		/// <param name="destination">The collection returned by <see cref="Allocate"/>.</param>
		/// <param name="context">The persistence context.</param>
		/// <param name="tag">The tag returned by <see cref="Allocate"/>.</param>
		/// <returns>Always <b>false</b>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="source"/> or <paramref name="destination"/> is a <b>null</b> reference.</exception>
		public bool Init(IPersistentObject source, object destination, IPersistenceContext context, ref object tag)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (destination == null)
			{
				throw new ArgumentNullException("destination");
			}
			int itemCount = 0;
			if (source.Contains(itemDataFieldName))
			{
				itemCount = source[itemDataFieldName].Count;
			}
			switch ((CollectionType)source.GetInteger32(typeDataFieldName, 0))
			{
				case CollectionType.ArrayList:
				{
					// Must match the conditions in Allocate; then tag holds the inner list the
					// wrapper reads.
					bool isWrapped = source.GetBoolean(isFixedSizeDataFieldName, 0) || source.GetBoolean(isReadOnlyDataFieldName, 0);
					ArrayList list = (ArrayList)(isWrapped ? tag : destination);
					for (int index = 0; index < itemCount; index++)
					{
						list.Add(source.GetValue(itemDataFieldName, index, DataFieldType.Undefined));
					}
					break;
				}
				case CollectionType.Stack:
				{
					Stack stack = (Stack)destination;
					// Pushing the last stored item first leaves the first stored item on top, as
					// in the original stack.
					for (int index = itemCount - 1; index >= 0; index--)
					{
						stack.Push(source.GetValue(itemDataFieldName, index, DataFieldType.Undefined));
					}
					break;
				}
				case CollectionType.Queue:
				{
					Queue queue = (Queue)destination;
					for (int index = 0; index < itemCount; index++)
					{
						queue.Enqueue(source.GetValue(itemDataFieldName, index, DataFieldType.Undefined));
					}
					break;
				}
				case CollectionType.Array:
				{
					int rank = source[lowerBoundDataFieldName].Count;
					int[] lowerBounds = new int[rank];
					int[] lengths = new int[rank];
					int[] indices = new int[rank];
					for (int dimension = 0; dimension < rank; dimension++)
					{
						lengths[dimension] = source.GetInteger32(lengthDataFieldName, dimension);
						lowerBounds[dimension] = source.GetInteger32(lowerBoundDataFieldName, dimension);
						indices[dimension] = lowerBounds[dimension];
					}
					Array array = (Array)destination;
					int itemIndex = 0;
					// An empty array, or one with any zero length, stores no items and skips
					// filling.
					bool finished = itemCount == 0;
					while (!finished)
					{
						// Items are placed in row-major order, matching the enumeration order used
						// when encoding. For bounds {1,1} and lengths {2,2} the order is
						// (1,1),(1,2),(2,1),(2,2).
						array.SetValue(source.GetValue(itemDataFieldName, itemIndex++, DataFieldType.Undefined), indices);

						// advance the multi-dimensional index, last dimension first
						int dimension = rank - 1;
						bool advanced = false;
						while (!advanced)
						{
							indices[dimension]++;
							// The dimension wrapped, so it is reset and the next outer one is
							// advanced. When the outermost wraps, dimension goes below zero and
							// filling stops.
							if (indices[dimension] == lengths[dimension] + lowerBounds[dimension])
							{
								indices[dimension] = lowerBounds[dimension];
								dimension--;
							}
							else
							{
								advanced = true;
							}
							advanced |= dimension < 0;
						}
						finished = dimension < 0;
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Completes the decoding of an instance; nothing to do for collections.
		/// </summary>
		/// <param name="instance">The decoded instance.</param>
		/// <param name="context">The persistence context.</param>
		/// <param name="tag">The tag returned by <see cref="Allocate"/>.</param>
		public void Fixup(object instance, IPersistenceContext context, ref object tag)
		{
		}

		private static void AddToManager()
		{
			// Format registration is shared process-wide and done only once; the encoder and
			// decoder are added again for each manager.
			if (!DataFormatRegistry.Instance.Contains(CollectionDataFormat.Id))
			{
				DataFormatRegistry.Instance.Add(CollectionDataFormat);
			}
			manager.Encoders.Add(typeof(ICollection), CollectionDataFormat.Id, current);
			manager.Decoders.Add(CollectionDataFormat.Id, typeof(ICollection), current);
		}

		private static CollectionType GetCollectionType(Type type)
		{
			if (type == typeof(Queue))
			{
				return CollectionType.Queue;
			}
			if (type == typeof(Stack))
			{
				return CollectionType.Stack;
			}
			// Subclasses of ArrayList are written as ArrayList and read back as a plain ArrayList.
			if (type == typeof(ArrayList) || type.IsSubclassOf(typeof(ArrayList)))
			{
				return CollectionType.ArrayList;
			}
			return CollectionType.Array;
		}
	}
}
