using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// A set of indicators.
	/// </summary>
	[Flags]
	public enum DecoderFlags
	{
		/// <summary>
		/// No indicator.
		/// </summary>
		None = 0,

		/// <summary>
		/// The indicator for value types - structures
		/// </summary>
		ValueType = 1
	}
}
