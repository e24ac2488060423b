namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
	using System;

    /// <summary>
    /// Marks a method as an action to be called after deserialization.
    /// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple=false, Inherited=false)]
	public sealed class PostActionAttribute : Attribute
	{
		/// <summary>
		/// Stored as given; the attribute does not check the range or uniqueness of the value.
		/// </summary>
		private readonly int order;

		/// <summary>
		/// Gets the order in which the action is called.
		/// </summary>
		public int Order
		{
			get { return this.order; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PostActionAttribute"/> class.
		/// </summary>
		/// <param name="order">The order in which the action is called.</param>
		public PostActionAttribute(int order)
		{
			this.order = order;
		}
	}
}
