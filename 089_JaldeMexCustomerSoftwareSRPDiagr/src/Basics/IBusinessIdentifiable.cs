using System;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
	/// <summary>
	/// Provides access to the "business" identifier of the object.
	/// </summary>
	interface IBusinessIdentifiable
	{
		/// <summary>
		/// Get the "business" identifier of the object.
		/// </summary>
		Guid BusinessIdentifier { get; }
	}
}
