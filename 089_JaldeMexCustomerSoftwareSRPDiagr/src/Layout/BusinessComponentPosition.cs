namespace JaldeMex.CustomerSoftware.SRP.Diagram.Layout
{
	using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

	/// <summary>
	/// Placement of one business component on the diagram; fixed once built, since setters are
	/// private.
	/// </summary>
	public class BusinessComponentPosition
	{
		public BusinessComponentPosition(Point topLeft, Size bounding)
		{
			this.TopLeft = topLeft;
			this.Bounding = bounding;
		}

		/// <summary>
		/// Position and size change only through constructing a new instance.
		/// </summary>
		public Point TopLeft
		{
			get;
			private set;
		}

		public Size Bounding
		{
			get;
			private set;
		}

	}
}
