using System;
using System.Collections;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System.Collections.Generic;

	/// <summary>
    /// Represents a document that stores an arbitrary graph of objects.
    /// </summary>
    public class OutputDocument : PersistentDocument
    {
        #region PRIVATE CLASSES

        /// <summary>
        /// A write-side view of one persistent entry that turns object references into ids and
        /// queues the referenced objects for encoding.
        /// </summary>
        private class OutputItem: PersistentObject
        {
            #region FIELDS

            private readonly OutputDocument owner;
            
            #endregion

            #region CONSTRUCTORS

            /// OutputItem >> [Constructor]
            /// <summary>
            /// Initializes a new instance of <see cref="OutputItem"/>.
            /// </summary>
            /// <param name="owner">The persistent document used as storage.</param>
            /// <param name="data">The persistent data associated with this item.</param>
            /// <exception cref="ArgumentNullException">
            ///		<para>When <paramref name="owner"/> is a <b>null</b> reference.</para>
            ///		<para>
            ///			When <paramref name="data"/> is a <b>null</b> reference and the object is permanent. 
            ///		</para>
            /// </exception>
            public OutputItem(OutputDocument owner, IPersistentData data) : base(data)
            {
                if (owner == null)
                {
                    throw new ArgumentNullException("owner");
                }
                this.owner = owner;
            }

            #endregion

            #region PROTECTED METHODS

            /// <summary>
            /// Returns the id for obj. A strong reference seen for the first time is queued for
            /// full encoding. A weak one is only recorded in WeakItems. An object first met weakly
            /// and later strongly is queued once and then leaves WeakItems.
            /// </summary>
            protected override long GetId(object obj, bool isWeak)
            {
                bool firstTime;
                long id = this.owner.idGenerator.GetId(obj, out firstTime);

                if (firstTime)
                {
                    if (!isWeak)
                    {
                        // adding a complete item
                        this.owner.objectQueue.Add(obj);
                    }
                    else
                    {
                        // first weak item
                        this.owner.WeakItems.Add(id);
                    }
                }
                else if (!isWeak && this.owner.WeakItems.Contains(id))
                {
                    // adding an item that has been added before as a weak one
                    this.owner.objectQueue.Add(obj);
                    this.owner.WeakItems.Remove(id);
                }
                return id;
            }

            /// <summary>
            /// Output items never resolve ids back to objects; reading belongs to the input side.
            /// </summary>
            protected override object GetObject(long id, out bool isWeak)
            {
                // this method is not supposed to be called
                throw new System.InvalidOperationException();
            }

            #endregion

            #region PUBLIC METHODS

            /// <summary>
            /// Creates a child element.
            /// </summary>
            /// <param name="name">
            /// A <see cref="String"/> containing the name of the new element.
            /// </param>
            /// <param name="formatId">
            ///	The <see cref="DataFormatId"/> instance containing the format identifier for the
            ///	element.
            /// </param>
            /// <returns>
            /// An <see cref="IPersistentObject"/> instance that represents the created element.
            /// </returns>
            public override IPersistentObject CreateChild(string name, DataFormatId formatId)
            {
                // The child takes this item's id and shares the document's idToEntry table; it is
                // counted in the format statistics like any top-level entry.
                PersistentData data = new PersistentData(this.Id, formatId, (DataFieldGroup)null, this.owner.idToEntry);
                this.Data.AddChild(name, data);
                this.owner.IncrementDataFormatCounter(data);
                return new OutputDocument.OutputItem(this.owner, data);
            }

            /// <summary>
            /// Gets a child element.
            /// </summary>
            /// <param name="name">
            /// A <see cref="String"/> containing the name of the element to look for.
            /// </param>
            /// <returns>
            /// An <see cref="IPersistentObject"/> instance that represents the found element.
            /// </returns>
            public override IPersistentObject GetChild(string name)
            {
                // Wraps an existing child; it throws if GetChild returns null, because the
                // OutputItem constructor passes that data to the base.
                return new OutputDocument.OutputItem(this.owner, this.Data.GetChild(name));
            }

            #endregion
        }
        #endregion

        #region FIELDS

        private readonly IPersistenceContext context;
        /// <summary>
        /// Gives each object a stable id by reference for the lifetime of the document; cleared on
        /// Seal.
        /// </summary>
        private ObjectIDGenerator idGenerator;
        private IDictionary<string, IDictionary<long, object> > idToEntry;
        /// <summary>
        /// Objects found while encoding that still await their own encoding; non-null only during
        /// AddRoot.
        /// </summary>
        private IList objectQueue;

		#endregion

		#region CONSTRUCTORS

		// OutputDocument >> [Constructor]
		/// <summary>
        /// Initializes a new instance of <see cref="OutputDocument"/>.
        /// </summary>
        /// <param name="context">The persistence context used for storing and retrieving objects.</param>
        /// <exception cref="ArgumentNullException">
        ///		<paramref name="context"/> is a <b>null</b> reference.
        /// </exception>
        public OutputDocument(IPersistenceContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            this.context = context;
            idGenerator = new ObjectIDGenerator();
			idToEntry = new Dictionary<string, IDictionary<long, object>>();
        }

		#endregion

		#region PUBLIC PROPERTIES

		public IPersistenceContext Context
        {
            get
            {
                return this.context;
            }
        }

		#endregion

		#region PUBLIC METHODS

		// OutputDocument >> AddRoot(object)
		/// <summary>
        /// Stores the specified object as root of the graph and its cascade.
        /// </summary>
        /// <param name="root">
        /// The object to be stored in this instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="root"/> is a null reference.
        /// </exception>
        public void AddRoot(object root)
        {
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }
            if (IsSealed)
            {
                throw new InvalidOperationException(NonLocalizedResources.DocumentSealed);
            }
            // Encoding breadth first. Each pass swaps in a fresh queue so objects found while
            // encoding the current batch land in the next batch and not in the list being
            // enumerated. The loop ends when a pass queues nothing.
            this.objectQueue = new ArrayList();
            long rootId = this.AddObject(root);
            this.MarkAsRoot(rootId);
            while(this.objectQueue.Count > 0)
            {
                ICollection localQueue = (ICollection)this.objectQueue;
                this.objectQueue = new ArrayList();
                foreach (object obj in localQueue)
                {
                    this.AddObject(obj);
                }
            }
            // Cleared so that a GetId call after AddRoot has returned fails instead of queuing
            // into a stale list.
            this.objectQueue = null;
        }
        #region Seal
        /// <summary>
        /// Seals this document.
        /// </summary>
        /// <remarks>
        /// When a document is sealed no more changes can be made. 
        /// If the document contains any object whose repository does not allow the creation of a new persistent entry, the document will contain only the data 
        /// and no entries.
        /// </remarks>
        public override void Seal()
        {
            this.Seal(true);
            // Dropping these makes any later AddRoot fail; the IsSealed check reports that case
            // first.
            this.idGenerator = null;
            this.idToEntry = null;
        }
        #endregion

		#endregion

		#region PRIVATE METHODS
        
		private static string GetHintFromType(Type type)
		{
			if (type == null)
			{
				return null;
			}

			// For example, System.Collections.ArrayList gives
			// "dotnet:System.Collections.ArrayList".
			return "dotnet:" + type.FullName;
		}

		#region AddObject(object)
		/// <summary>
        /// Stores the specified object in this instance.
        /// </summary>
        /// <param name="obj">
        /// The object to be stored in this instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="obj"/> is a null reference.
        /// </exception>
        private long AddObject(object obj)
        {
            return this.AddObject(obj, false);
        }
        #endregion
        
        #region AddObject(object, bool)
        /// <summary>
        /// Stores the specified object in this instance.
        /// </summary>
        /// <param name="obj">
        /// The object to be stored in this instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="obj"/> is a null reference.
        /// </exception>
        private long AddObject(object obj, bool isWeak)
        {
            long id;
            bool firstTime;

            id = this.idGenerator.GetId(obj, out firstTime);
            // An id already stored as data is skipped, so an object reached by several paths is
            // encoded only once and cycles end.
            if (!this.Contains(id))
            {
                if (isWeak)
                {
                    if (!this.WeakItems.Contains(id))
                    {
                        this.WeakItems.Add(id);
                    }
                }
                else
                {
                    // A strong reference takes over from an earlier weak one, so the object is
                    // encoded in full.
                    if (this.WeakItems.Contains(id))
                    {
                        this.WeakItems.Remove(id);
                    }
                    // The context may choose a type other than obj.GetType(), for example a base
                    // type or interface that has a codec.
                    Type objectType = context.GetTypeForEncoding(obj);

					if (objectType == null)
					{
						throw new MissingCodecException(
							String.Format(
								System.Globalization.CultureInfo.CurrentUICulture,
								NonLocalizedResources.MissingEncoder,
								obj.GetType().Name));
					}

                    var formatId = this.context.GetDataFormatId(objectType);
                    IObjectEncoder encoder = this.context.GetObjectEncoder(objectType, formatId);
                    if (encoder == null)
                    {
                        throw new MissingCodecException(
                            String.Format(
                                System.Globalization.CultureInfo.CurrentUICulture,
                                NonLocalizedResources.MissingEncoder,
                                objectType));
                    }
                    // The data is added only after Encode returns, so an encoder that throws
                    // leaves no partial entry in the document.
                    IPersistentData data = new PersistentData(id, formatId, this.context.GetFields(formatId), GetHintFromType(objectType), this.idToEntry);
                    IPersistentObject wrapper = new OutputDocument.OutputItem(this, data);
                    encoder.Encode(obj, wrapper, context);
                    this.AddData(data);
                }
            }
            return id;
        }
        #endregion

		#endregion

	}
}
