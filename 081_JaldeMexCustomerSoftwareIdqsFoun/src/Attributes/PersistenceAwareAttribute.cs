namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
	using System;

    /// <summary>
    /// Marks an assembly as aware of the persistence attributes.
    /// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false)]
	public sealed class PersistenceAwareAttribute : Attribute
	{
		/// <summary>
		/// These flags only record what the constructor is given; this class does not check them
		/// against the assembly's types.
		/// </summary>
		private readonly bool usesFormatAttribute;
		private readonly bool usesPersistenceInfoAttribute;

		/// <summary>
		/// Gets whether the assembly uses <see cref="FormatAttribute"/>.
		/// </summary>
		public bool UsesFormatAttribute
		{
			get { return this.usesFormatAttribute; }
		}

		/// <summary>
		/// Gets whether the assembly uses persistence information attributes.
		/// </summary>
		public bool UsesPersistenceInfoAttribute
		{
			get { return this.usesPersistenceInfoAttribute; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PersistenceAwareAttribute"/> class.
		/// </summary>
		/// <param name="usesFormatAttribute">Whether the assembly uses <see cref="FormatAttribute"/>.</param>
		/// <param name="usesPersistenceInfoAttribute">Whether the assembly uses persistence information attributes.</param>
		public PersistenceAwareAttribute(bool usesFormatAttribute, bool usesPersistenceInfoAttribute)
		{
			this.usesFormatAttribute = usesFormatAttribute;
			this.usesPersistenceInfoAttribute = usesPersistenceInfoAttribute;
		}
	}
}
