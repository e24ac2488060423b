/*
 * Connects two business connection points and carries a business identifier fixed at construction.
 * The == and != operators compare references, while CompareTo and the < and > operators order
 * connections by that identifier.
 */
using System;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
	[Serializable]
	public class BusinessConnection : Connection, Basics.IBusinessIdentifiable, IComparable
	{	
		private readonly Guid businessComponentIdentifier;
		
		public BusinessConnection (Guid businessComponentIdentifier, BusinessConnectionPoint firstPoint, BusinessConnectionPoint secondPoint) : base(firstPoint, secondPoint)
		{
			this.businessComponentIdentifier = businessComponentIdentifier;
		}
				
		public Guid BusinessIdentifier
		{
			get { return businessComponentIdentifier; }
		}
		
		#region equals and comparisons

		/// <summary>
		/// Reference identity, so two distinct connections with the same identifier are unequal
		/// here, and two nulls are equal.
		/// </summary>
		public static bool operator == (BusinessConnection baseComponentA, BusinessConnection baseComponentB)
		{
			return Object.ReferenceEquals(baseComponentA, baseComponentB);
		}
		
		public static bool operator != (BusinessConnection baseComponentA, BusinessConnection baseComponentB)
		{
			return !(baseComponentA == baseComponentB);
		}
		
		/// <summary>
		/// The left operand must not be null, since CompareTo is called on it.
		/// </summary>
		public static bool operator <(BusinessConnection baseComponentA, BusinessConnection baseComponentB)
		{
			return baseComponentA.CompareTo(baseComponentB) < 0;
		}
		
		public static bool operator >(BusinessConnection baseComponentA, BusinessConnection baseComponentB)
		{
			return baseComponentA.CompareTo(baseComponentB) > 0;
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}
		
		public int CompareTo(object obj)
		{
			// Null or a non-BusinessConnection gives 1; other connections are ordered
			// by their business identifier.
			BusinessConnection other = obj as BusinessConnection;
			// An instance compared with itself returns 0 here; two distinct connections with equal
			// identifiers also reach 0, through Guid.CompareTo below.
			if (this == other)
				return 0;
			if (other == null)
				return 1;
			return businessComponentIdentifier.CompareTo(other.businessComponentIdentifier);
		}
		
		#endregion
	}
}
