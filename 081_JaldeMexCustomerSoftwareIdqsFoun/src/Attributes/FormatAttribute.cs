namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
	using System;

    /// <summary>
    /// Represents a persistence attribute that names the data format of a class, value type or interface.
    /// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple=false, Inherited=false)]
	public sealed class FormatAttribute : Attribute
	{
		/// <summary>
		/// Stored as given; no check for null or empty names.
		/// </summary>
		private readonly string name;

		/// <summary>
		/// Gets the name of the data format.
		/// </summary>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FormatAttribute"/> class.
		/// </summary>
		/// <param name="name">The name of the data format.</param>
		public FormatAttribute(string name)
		{
			this.name = name;
		}
	}
}
