namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
	using System;

    /// <summary>
    /// Represents a persistence attribute that indicates the <see cref="DataFormat"/> used by a class or value
    /// type when persisted as a sub object contained within the class or value type of another object.
    /// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple=false, Inherited=false)]
	public sealed class ImplicitFormatAttribute : Attribute
	{
		/// <summary>
		/// Stored as given; null is not rejected.
		/// </summary>
		private string formatName;

		/// <summary>
		/// Gets the format of the data category in which the data will be stored.
        /// </summary>
        /// <value>
        /// The format of the data category in which the data will be stored.
        /// </value>
		public string FormatName
		{
			get { return this.formatName; }
		}		
		
		/// <summary>
		/// Initializes a new instance of the the <see cref="ImplicitFormatAttribute"/> class.
		/// </summary>
		/// <param name="formatName">
		/// The format of the data category in which the data will be stored.
		/// </param>
		public ImplicitFormatAttribute(string formatName)
		{
			this.formatName = formatName;
		}
	}
}
