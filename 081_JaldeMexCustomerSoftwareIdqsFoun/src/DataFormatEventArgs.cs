namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;

    /// <summary>
    /// Provides data for events related to a <see cref="DataFormat"/>.
    /// </summary>
    /// <requirement TestName="TestDataFormatEventArgsConstructor" Kind="Code">
    /// The class will expose a constructor parameterized with a data format.
    /// </requirement>
    /// <requirement TestName="TestDataFormatEventArgsFormat" Kind="Code">
    /// The class exposes a property providing the data format.
    /// </requirement>
    /// <requirement TestName="TestDataFormatEventArgsFormatId" Kind="Code">
    /// The class exposes a property providing the identifier of the data format.
    /// </requirement>
	public class DataFormatEventArgs : System.EventArgs
	{
		private readonly DataFormat format;

        /// <summary>
        /// Gets the data format.
        /// </summary>
		public DataFormat DataFormat
		{
			get { return this.format; }
		}

        /// <summary>
        /// Gets the data format identifier.
        /// </summary>
		public DataFormatId DataFormatId
		{
			// Read from the format on each call rather than stored, so it always matches the
			// DataFormat property.
			get { return this.format.Id; }
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="DataFormatEventArgs"/> class.
        /// </summary>
        /// <param name="format">
        /// The <see cref="DataFormat"/> instance described by this event.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The format parameter is a null reference.
        /// </exception>
		public DataFormatEventArgs(DataFormat format)
        {
            // The null check guarantees that DataFormatId never throws on a null format.
            if (format == null)
            {
                throw new ArgumentNullException("format");
            }
			this.format = format;
        }
	}
}
