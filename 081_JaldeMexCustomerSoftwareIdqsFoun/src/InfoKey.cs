namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;

	/// <summary>
	/// Represents a key made of a type and a data format identifier.
	/// </summary>
	public sealed class InfoKey
	{
		private readonly Type type;
		private readonly DataFormatId formatId;

		/// <summary>
		/// Gets the type.
		/// </summary>
		public Type Type
		{
			get { return this.type; }
		}

		/// <summary>
		/// Gets the data format identifier.
		/// </summary>
		public DataFormatId FormatId
		{
			get { return this.formatId; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InfoKey"/> class.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="formatId">The data format identifier.</param>
		/// <exception cref="ArgumentNullException"><paramref name="type"/> is a <b>null</b> reference.</exception>
		public InfoKey(Type type, DataFormatId formatId)
		{
			// Only type is required; a null formatId is allowed, but Equals and GetHashCode would
			// then throw on it.
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			this.type = type;
			this.formatId = formatId;
		}

		/// <summary>
		/// Determines whether the specified object is a key with the same type and data format.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns><b>true</b> if the keys are equal; <b>false</b> otherwise.</returns>
		public override bool Equals(object obj)
		{
			InfoKey other = obj as InfoKey;
			if (other == null)
			{
				return false;
			}
			// Both parts must match; two keys with the same format id but different types are
			// unequal yet share a hash code.
			return this.type.Equals(other.type) && this.formatId.Equals(other.formatId);
		}

		/// <summary>
		/// Returns the hash code of this instance.
		/// </summary>
		/// <returns>The hash code of the data format identifier.</returns>
		public override int GetHashCode()
		{
			// The hash uses only the format id, so keys of different types with one format land in
			// the same bucket; this is legal because equal keys always share a format id.
			return this.formatId.GetHashCode();
		}
	}
}
