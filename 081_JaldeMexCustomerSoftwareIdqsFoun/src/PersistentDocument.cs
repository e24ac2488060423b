using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Base class for documents coming from the input or destined to the output.
	/// </summary>
	public abstract class PersistentDocument
	{
		#region Setup
		/// <summary>
		/// Constructor which sets up the basic context.
		/// </summary>
		protected PersistentDocument()
		{
			rootIds = new ArrayList();
			allFormatIds = new Dictionary<DataFormatId, long>();
			formatIdToItemList = new Dictionary<DataFormatId, List<IPersistentData>>();
			idToItem = new Dictionary<long, IPersistentData>();
			weakItems = new List<long>();
			dependencies = new DependencyGraph();
		}

		#endregion


		#region Public members and properties

		/// <summary>
		/// Seal the document, ensuring no more modification can occur afterwards, and that the directed
		/// graph is consistent.
		/// </summary>
		/// <exception cref="InvalidOperationException"><em>IsSealed</em> is already true.</exception>
		/// <exception cref="InconsistencyException">Sealing operation has failed, due to missing pieces.</exception>
		public abstract void Seal();


		/// <summary>
		/// List of output item IDs which are known by reference -- should not resolve to NULL.
		/// </summary>
		public IList<long> WeakItems
		{
			get
			{
				return weakItems;
			}
		}


		/// <summary>
		/// Indicate whether the expected format should be enforced at the item integration.
		/// </summary>
		public bool CheckFormat
		{
			get
			{
				return checkFormat;
			}
			set
			{
				checkFormat = value;
			}
		}


		/// <summary>
		/// List of format identifiers used to register the data.
		/// </summary>
		/// <remarks>.. do not expose the actual Dictionary container, because there
		/// is no way to differentiate between TrimExcess() and Remove()</remarks>
		public ICollection<DataFormatId> FormatIds
		{
			get
			{
				return formatIdToItemList.Keys;
			}
		}


		/// <summary>
		/// List of format identifiers used to register the data, including those
		/// for which no content is stored, but a dependency exist.
		/// </summary>
		public ICollection<DataFormatId> AllFormatIds
		{
			get
			{
				return allFormatIds.Keys;
			}
		}


		/// <summary>
		/// Collection of everything that is integrated in this document.
		/// </summary>
		public ICollection<IPersistentData> Content
		{
			get
			{
				return idToItem.Values;
			}
		}


		/// <summary>
		/// Indicate whether that document is not further modifiable.
		/// </summary>
		public bool IsSealed
		{
			get
			{
				return isSealed;
			}
		}


		/// <summary>
		/// Get specified instance of data.
		/// </summary>
		public IPersistentData this[long id]
		{
			get
			{
				return idToItem[id];
			}
		}


		/// <summary>
		/// Obtain a read-only list of Id(s) of the root item(s) (think document root)
		/// </summary>
		public IEnumerable RootIds
		{
			get
			{
				return ArrayList.ReadOnly(rootIds);
			}
		}
		#endregion


		#region Accesor to the protected methods and members
		/// <summary>
		/// Finalize the persistent scope, ensuring that dependency graph is properly built (i.e., no dependency hole).
		/// </summary>
		/// <param name="checkGraphCompleteness">
		/// <p>true: Indicate that all dependencies should be added to the graph before sealing it. An exception is thrown otherwise.</p>
		/// <p>false: Allow weak references. See remarks for details.</p>
		/// </param>
		protected void Seal(bool checkGraphCompleteness)
		{
			// Sealing is one-shot; a second call fails before the weak ids are added to the graph
			// again.
			if (IsSealed)
			{
				throw new InvalidOperationException(NonLocalizedResources.DocumentSealed);
			}
			try
			{
				// We added the weak dependencies for the decoding stage,
				// in such a way that we can check for their existence when calling Lock().
				foreach (long weakItem in WeakItems)
				{
					// Weak ids go into the graph only at sealing, so Lock() can check that the
					// references they stand for exist.
					dependencies.Add(weakItem);
				}
				dependencies.Lock(checkGraphCompleteness);
				// The flag is set only after Lock succeeds; on failure the document stays unsealed
				// and the error is wrapped in an InconsistencyException.
				isSealed = true;
			}
			catch (Exception e)
			{
				throw new InconsistencyException(NonLocalizedResources.InvalidDocument, e);
			}
		}


		/// <summary>
		/// Returns true if the specified ID is identified as an already defined ID by the object being sealed.
		/// </summary>
		/// <param name="id">The identifier to lookup.</param>
		/// <returns>true/false</returns>
		protected bool Contains(long id)
		{
			return idToItem.ContainsKey(id);
		}


		/// <summary>
		/// Add an instance of incoming data in the sealed object.
		/// </summary>
		/// <param name="data">Data to be added.</param>
		protected void AddData(IPersistentData data)
		{
			if (IsSealed)
			{
				throw new InvalidOperationException(NonLocalizedResources.DocumentSealed);
			}
			if (data == null)
			{
				// A null item is ignored without error. InputDocument.AddData, by contrast,
				// rejects null.
				return; // that is ok.
			}
			if (idToItem.ContainsKey(data.Id))
			{
				throw new ArgumentException(NonLocalizedResources.IdentiferNotUnique);
			}
			if (CheckFormat)
			{
				// Validation runs before Lock and before any index is touched, so an item that
				// fails the check leaves the document unchanged.
				data.Check();
			}
			data.Lock();
			idToItem.Add(data.Id, data);
			List<IPersistentData> items;
			if (!formatIdToItemList.TryGetValue(data.FormatId, out items))
			{
				items = new List<IPersistentData>();
				formatIdToItemList.Add(data.FormatId, items);
			}
			items.Add(data);
			// The per-format counter is raised on every add, so AllFormatIds covers every format
			// that has been registered.
			IncrementDataFormatCounter(data);
			dependencies.Add(data);
		}


		/// <summary>
		/// Increment the data format counter, whether or not there is any data written in the section.
		/// <para>Assumké that derived limited documents (i.e., input/output) have the same implemenation,
		/// i.e., the document data reference counting</para>
		/// </summary>
		/// <param name="data">Data Format contained in the ID.</param>
		protected void IncrementDataFormatCounter(IPersistentData data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			long counter;
			allFormatIds.TryGetValue(data.FormatId, out counter);
			// A missing key leaves counter at 0, so the first item of a format stores 1.
			allFormatIds[data.FormatId] = ++counter;
		}


		/// <summary>
		/// Set an object as a root of this document.
		/// </summary>
		/// <param name="id">Identifier returned when the data was added</param>
		protected void MarkAsRoot(long id)
		{
			// Ids that were never added are dropped without error instead of becoming roots.
			if (idToItem.ContainsKey(id))
			{
				rootIds.Add(id);
			}
		}
		#endregion


		#region Graph construction and filtering
		public IObjectGraphBuilder CreateGraphBuilder(IPersistenceContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			// Building needs the locked dependency graph, so it is allowed only after Seal.
			if (!IsSealed)
			{
				throw new InvalidOperationException(NonLocalizedResources.DocumentSealed);
			}
			return new Builder(this, context);
		}
		#endregion


		/// <summary>
		/// Quick access to the all data items which are supposed to contain data in the current format.
		/// </summary>
		/// <param name="formatId">Format identifier</param>
		/// <returns>Set of all items corresponding to the requested format identifier</returns>
		public IList GetItemDataByFormat(DataFormatId formatId)
		{
			List<IPersistentData> found;
			IList items = formatIdToItemList.TryGetValue(formatId, out found) ? found : null;
			// An unknown format returns an empty read-only list rather than null.
			return ArrayList.ReadOnly(items == null ? new ArrayList() : items);
		}

		// This flag is set to true to indicate that Check() needs to be called when added data.
		bool checkFormat = true;


		readonly IList rootIds;
		readonly IDictionary<DataFormatId, long> allFormatIds;
		readonly IDictionary<DataFormatId, List<IPersistentData>> formatIdToItemList;
		readonly IDictionary<long, IPersistentData> idToItem;
		readonly List<long> weakItems;
		readonly DependencyGraph dependencies;
		bool isSealed;


		sealed class Builder : IObjectGraphBuilder, IGraphVisitor
		{
			public Builder(PersistentDocument document, IPersistenceContext context)
			{
				this.document = document;
				this.context = context;
			}


			/// <summary>
			/// Context used to create the object graph.
			/// </summary>
			public IPersistenceContext Context
			{
				get
				{
					return context;
				}
			}


			/// <summary>
			/// List of all root objects that are builty be the Build call.
			/// </summary>
			public IList<object> Roots
			{
				get
				{
					return roots;
				}
			}


			/// <summary>
			/// Builty the complete output graph.
			/// </summary>
			public IList<object> Build()
			{
				// Each builder runs Build only once; the check is repeated under the lock so two
				// threads cannot both start.
				if (building)
				{
					throw new InvalidOperationException();
				}
				lock (this)
				{
					if (building)
					{
						throw new InvalidOperationException();
					}
					building = true;
				}
				idGenerator = new ObjectIDGenerator();
				// Weak ids are nodes in the graph but get no Item, so they are left out of the
				// slot count.
				allocated = new Item[document.dependencies.Count - document.weakItems.Count];
				current = 0;
				idToItem = new Dictionary<long, Item>(allocated.Length); // Dictionary that maps output items IDs to their corresponding output item instances.
				// Visit allocates each node in dependency order through the IGraphVisitor
				// callbacks on this builder.
				if (!document.dependencies.Visit(this))
				{
					throw new InvalidOperationException();
				}

				// All Init calls finish before any Fixup, so every fixup sees objects that are
				// fully initialised; only items whose Init returned true are fixed up.
				bool[] initOrder = new bool[allocated.Length];
				for (int i = 0; i < initOrder.Length; i++)
				{
					initOrder[i] = allocated[i].Init();
				}
				for (int i = 0; i < initOrder.Length; i++)
				{
					if (initOrder[i])
					{
						allocated[i].Fixup();
					}
				}
				List<object> r = new List<object>(document.rootIds.Count);
				foreach (long id in document.rootIds)
				{
					// Roots are looked up by id; every root was added to the document, so it is in
					// the graph and was allocated.
					r.Add(idToItem[id].Content);
				}
				roots = r.AsReadOnly();
				// The working state is released, and because building stays true the builder
				// cannot be run again.
				idToItem = null;
				allocated = null;
				idGenerator = null;
				return roots;
			}


			#region To become private
			private Item GetItem(IPersistentData data)
			{
				Item item;
				if (idToItem.ContainsKey(data.Id))
				{
					item = idToItem[data.Id];
				}
				else
				{
					item = new Item(this, data);
					// Each distinct id takes one slot. Allocating more items than the slot count
					// computed in Build overflows the array.
					allocated[current++] = item;
					idToItem.Add(data.Id, item);
				}
				return item;
			}


			/// <summary>
			/// Check whether an item must be processed before its children.
			/// </summary>
			/// <param name="data">Implementation of the interface defining the node.</param>
			/// <returns>true, if the traitment of the input item requires edges to be
			/// treated first before being able to proceed further.</returns>
			public bool IsSinkRequired(IPersistentData data)
			{
				if (data == null)
				{
					throw new ArgumentNullException("data");
				}
				IDataDecoder decoder = GetItem(data).Decoder;
				DecoderConstraints constraints = decoder.GetAllocateConstraints(context);
				// Only a decoder that reports required fields makes the node wait until its edges
				// are handled.
				return constraints != null && constraints.HasRequiredFields;
			}


			/// <summary>
			/// Visit one node of the graph.
			/// </summary>
			/// <param name="data">Data node to visit</param>
			public void Visit(IPersistentData data)
			{
				if (data == null)
				{
					throw new ArgumentNullException("data");
				}
				GetItem(data).Allocate();
			}
			#endregion


			class Item : PersistentObject
			{
				public Item(Builder owner, IPersistentData data)
					: base(data)
				{
					this.owner = owner;
					runtimeType = owner.context.GetObjectType(this);
					// No decoder is looked up when the context cannot resolve a runtime type, so
					// an unknown type and a missing decoder both end in MissingCodecException.
					decoder = (runtimeType == null) ? null : owner.context.GetDataDecoder(data.FormatId, runtimeType);
					if (decoder == null)
					{
						throw new MissingCodecException(String.Format(System.Globalization.CultureInfo.CurrentUICulture, NonLocalizedResources.MissingCodec, runtimeType, data.FormatId.Name, data.FormatId.Version));
					}
				}

				/// <summary>
				/// IDataDecoder instance toward which the current item has been hooked.
				/// </summary>
				public IDataDecoder Decoder
				{
					get
					{
						return decoder;
					}
				}
				
				/// <summary>
				/// Access the decoded content.
				/// </summary>
				public object Content
				{
					get
					{
						return content;
					}
				}


				/// <summary>
				/// Instantiate this item, if possible (i.e., if the decoder allows for delayed instantiation).
				/// </summary>
				public void Allocate()
				{
					object o;
					if (decoder.GetAllocateConstraints(owner.context) == null)
					{
						// null means that the decoder has no constraint, i.e. its allocate route isn't implemented
						o = null;
					}
					else
					{
						o = decoder.Allocate(this, owner.context, out tag);
					}
					if (o == null)
					{
						// When the decoder creates nothing, an object is made without running a
						// constructor, and Init and Fixup fill it in later.
						o = FormatterServices.GetSafeUninitializedObject(runtimeType);
					}
					// A boxed value type is accepted only if the decoder declares the ValueType
					// flag.
					if (o.GetType().IsValueType && (decoder.Flags & DecoderFlags.ValueType) == 0)
					{
						throw new InvalidOperationException(NonLocalizedResources.ValueTypeReturnedUnexpectedly);
					}
					content = o;
				}


				public override IPersistentObject CreateChild(string name, DataFormatId formatId)
				{
					throw new InvalidOperationException(NonLocalizedResources.CreateChildReading);
				}


				/// <summary>
				/// Access a named child, if present.
				/// </summary>
				/// <param name="name">Name of the entry desired.</param>
				/// <returns>Instance of the entry desired, if present. Otherwise, a null reference (Nothing in Visual Basic).</returns>
				public override IPersistentObject GetChild(string name)
				{
					IPersistentData child = Data.GetChild(name);
					if (child != null)
					{
						// A child is wrapped in a new Item that is neither allocated nor stored in
						// the builder's map.
						return new Item(owner, child);
					}
					else 
					{
						return null;
					}
				}


				public bool Init()
				{
					// Value types and decoders without init constraints skip Init and therefore
					// get no Fixup either.
					return !runtimeType.IsValueType && decoder.GetInitConstraints(owner.context) != null && decoder.Init(this, content, owner.context, ref tag);
				}


				public void Fixup()
				{
					decoder.Fixup(content, owner.context, ref tag);
				}


				protected override long GetId(object obj, bool isWeak)
				{
					bool firstTime;
					// Object ids are issued by the generator on demand, so an object seen for the
					// first time gets a fresh id.
					return owner.idGenerator.GetId(obj, out firstTime);
				}


				protected override object GetObject(long id, out bool isWeak)
				{
					object obj;
					if (owner.idToItem.ContainsKey(id))
					{
						isWeak = false;
						obj = owner.idToItem[id].Content;
					}
					else if (owner.document.weakItems.Contains(id))
					{
						isWeak = true;
						obj = null;
					}
					else
					{
						throw new InvalidOperationException();
					}
					return obj;
				}


				readonly Builder owner;
				readonly Type runtimeType;
				readonly IDataDecoder decoder;
				object content;
				object tag;
			}


			readonly PersistentDocument document; // Document for which this builder is creating an instance of the object graph.
			readonly IPersistenceContext context;
			ObjectIDGenerator idGenerator; // Generates unique object IDs for items instantiated in the Build() routine.
			IDictionary<long, Item> idToItem; // Dictionary that maps output items IDs to their corresponding output item instances.
			IList<object> roots;
			bool building;
			Item[] allocated;
			int current;
		}
	}
}
