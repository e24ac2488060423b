namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;

    /// <summary>
    /// Represents the event data for the <see cref="IPersistenceManager.MatchingFieldsProvider"/> event.
    /// </summary>
    /// <requirement TestName="TestMatchingFieldsProviderEventArgsConstructor" Kind="Code">
    /// The class exposes a constructor parameterized with the type and format provided.
    /// </requirement>
    /// <requirement TestName="TestMatchingFieldsProviderEventArgsType" Kind="Code">
    /// The class will expose a property to access the required type
    /// </requirement>
    /// <requirement TestName="TestMatchingFieldsProviderEventArgsFormatId" Kind="Code">
    /// The class will expose a property to access the required data format.
    /// </requirement>
    /// <requirement TestName="TestMatchingFieldsProviderEventArgsCancel" Kind="Code">
    /// The class will expose a method to cancel the event.
    /// </requirement>
    public class MatchingFieldsProviderEventArgs : System.EventArgs
	{
		private readonly Type type;
		private readonly DataFormatId formatId;
		
		private bool cancel;

		public Type Type
		{
			get { return this.type; }
		}

		public DataFormatId FormatId
		{
			get { return this.formatId; }
		}

		/// <summary>
		/// Starts false and, once Cancel is called, cannot be reset through this class.
		/// </summary>
		public bool IsCancel
		{
			get { return this.cancel; }
		}
		
		/// <summary>
        /// Initializes a new instance of the <see cref="MatchingFieldsProviderEventArgs"/> class.
        /// </summary>
        /// <param name="type">The type for which the provider is being asked to tell which fields to consider.</param>
        /// <param name="formatId">The data format according to which the providing method is to decide which fields to consider.</param>
		/// <exception cref="ArgumentNullException"><paramref name="type"/> is a <b>null</b> reference.</exception>
		public MatchingFieldsProviderEventArgs(Type type, DataFormatId formatId)
		{
			// Only the type is required; the format id may be null.
			if(type == null)
			{
				throw new ArgumentNullException("type");
			}
			this.type = type;
			this.formatId = formatId;
		}

		public void Cancel()
		{
			this.cancel = true;
		}
	}
}
