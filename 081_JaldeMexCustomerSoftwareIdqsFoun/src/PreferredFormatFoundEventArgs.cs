namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;

    /// <summary>
    /// Represents the event data raised when a preferred data format is found.
    /// </summary>
    /// <requirement TestName="TestPreferredFormatFoundEventArgsConstructor" Kind="Code">
    /// The class exposes a constructor parameterized with the type and format provided.
    /// </requirement>
    /// <requirement TestName="TestPreferredFormatFoundEventArgsType" Kind="Code">
    /// The class will expose a property to access the required type
    /// </requirement>
    /// <requirement TestName="TestPreferredFormatFoundEventArgsFormatId" Kind="Code">
    /// The class will expose a property to access the required data format.
    /// </requirement>
    public class PreferredFormatFoundEventArgs : System.EventArgs
	{
		private readonly Type type;
		private readonly DataFormatId formatId;
		
		public Type Type
		{
			get { return this.type; }
		}

		public DataFormatId FormatId
		{
			get { return this.formatId; }
		}
		
		/// <summary>
        /// Initializes a new instance of the <see cref="PreferredFormatFoundEventArgs"/> class.
        /// </summary>
        /// <param name="type">The type for which when the event occurred.</param>
        /// <param name="formatId">The preferred data format found by the event.</param>
		/// <exception cref="ArgumentNullException"><paramref name="type"/> is a <b>null</b> reference.</exception>
		public PreferredFormatFoundEventArgs(Type type, DataFormatId formatId)
		{
			// The type is required and the format id may be null, as with the other event data
			// classes here.
			if(type == null)
			{
				throw new ArgumentNullException("type");
			}
			this.type = type;
			this.formatId = formatId;
		}
	}
}
