namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;

	/// <summary>
	/// Represents the event data for the <see cref="IPersistenceManager.Error"/> event.
	/// </summary>
	/// <requirement TestName="TestPersistenceManagerErrorEventArgsTypeDataFormatIdConstructor" Kind="Code">
	/// 	The class will expose a constructor parameterized with a type and a data format id.
	/// </requirement>
	/// <requirement TestName="TestPersistenceManagerErrorEventArgsTypeInfoConstructor" Kind="Code">
	/// 	The class will expose a constructor parameterized with a type and persistence information.
	/// </requirement>
	/// <requirement TestName="TestPersistenceManagerErrorEventArgsMustInvalidate" Kind="Code">
	/// 	The class will expose a property to express the invalidation choice of the object triggering the error.
	/// </requirement>
	/// <requirement TestName="TestPersistenceManagerErrorEventArgsInfo" Kind="Code">
	/// 	Whenever available the <see cref="IPersistenceInfo"/> instance mapping the type is exposed by the class. 
	/// </requirement>
	/// <requirement TestName="TestPersistenceManagerErrorEventArgsDataFormatId" Kind="Code">
	/// 	Whenever available the <see cref="DataFormatId"/> instance mapping the type is exposed by the class. 
	/// </requirement>
	/// <requirement TestName="TestPersistenceManagerErrorEventArgsObjectType" Kind="Code">
	/// 	The type is exposed by the class.
	/// </requirement>
	/// <requirement TestName="TestPersistenceManagerErrorEventArgsIgnore" Kind="Code">
	/// 	The class exposes a method to ignore the invalidation of the object.
	/// </requirement>
	/// <requirement TestName="TestPersistenceManagerErrorEventArgsInvalidate" Kind="Code">
	/// 	The class exposes a method to notify that the object must be invalidated for further use.
	/// </requirement>
	public class PersistenceManagerErrorEventArgs : System.EventArgs
	{
		private readonly IPersistenceInfo info;
		private readonly DataFormatId dataFormatId;
		private readonly Type objectType;

		/// <summary>
		/// Once set, Ignore no longer has any effect, so an Invalidate from any handler wins over
		/// an Ignore from a later one.
		/// </summary>
		private bool invalidateCalled;

		///<summary>
		/// Whether the persistence manager should mark the object as invalid or should leave it alone.
		/// </summary>
		private bool mustInvalidate = true;

		/// <summary>
		/// Gets whether the persistence manager should mark the object as invalid or should leave it alone.
		/// </summary>
		public bool MustInvalidate
		{
			get
			{
				return mustInvalidate;
			}
		}

        /// <summary>
        /// Gets the information, if available.
        /// </summary>
		public IPersistenceInfo Info
		{
			get {return this.info;}
		}

        /// <summary>
        /// Gets the format id, if available.
        /// </summary>
		public DataFormatId DataFormatId
		{
			get {return this.dataFormatId;}
		}

        /// <summary>
        /// Gets the type.
        /// </summary>
		public Type ObjectType
		{
			get {return this.objectType;}
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="PersistenceManagerErrorEventArgs"/> class.
        /// </summary>
        /// <param name="type">The type mapped by the object.</param>
		/// <param name="formatId">The <see cref="DataFormatId"/> instance identifying the format of the object.</param>
		/// <exception cref="ArgumentNullException"><paramref name="type"/> is a <b>null</b> reference.</exception>
		public PersistenceManagerErrorEventArgs(Type type, DataFormatId formatId)
        {
			// The format id may be null; Info stays null with this constructor.
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			this.objectType = type;
			this.dataFormatId = formatId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistenceManagerErrorEventArgs"/> class.
        /// </summary>
        /// <param name="type">The type mapped by the object.</param>
		/// <param name="info">The <see cref="IPersistenceInfo"/> whose configuration of the object is faulty.</param>
		/// <exception cref="ArgumentNullException"><paramref name="type"/> is a <b>null</b> reference.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="info"/> is a <b>null</b> reference.</exception>
		public PersistenceManagerErrorEventArgs(Type type, IPersistenceInfo info)
        {
			// With this constructor the DataFormatId property stays null.
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}
			this.objectType = type;
			this.info = info;
		}

        /// <summary>
        /// Marks the object where the error took place as invalid.
        /// </summary>
        /// <remarks>
        /// An invalidated object cannot be used further and the result of any operation on it
        /// is unpredictable and may cause runtime exceptions.
        /// </remarks>
		public void Invalidate()
		{
			this.mustInvalidate = true;
			this.invalidateCalled = true;
		}

        /// <summary>
        /// Ignores the error and leaves the object as valid.
        /// </summary>
        /// <remarks>
        /// An invalidated object cannot be used further and the result of any operation on it
        /// is unpredictable and may cause runtime exceptions.
        /// </remarks>
		public void Ignore()
		{
			// Ignore works only as the first decision taken; once Invalidate or Ignore has run, a
			// later Ignore changes nothing.
			if (!invalidateCalled)
			{
				this.mustInvalidate = false;
				this.invalidateCalled = true;
			}
		}

	}
}
