/*
 * Holds a fuse-combination solution together with an IkMax value and two placement flags. It gives
 * the struct value equality over those four properties, and the == and != operators are routed
 * through Equals so all three comparisons agree.
 */
using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
	public struct FuseCombinationUnitSolutionForFiliation
	{
		public double IkMax
		{
			get;
			set;
		}

		public FuseCombinationUnitSolution SolutionCB
		{
			get;
			set;
		}

		public bool IsFromMutualizedSourceBlock
		{
			get;
			set;
		}

		public bool IsProtectionAboveLvTransformer
		{
			get;
			set;
		}

		public override bool Equals(object obj)
		{
			// Needs an exact runtime type match, so null or any other type gives false.
			if (obj != null && obj.GetType() == typeof(FuseCombinationUnitSolutionForFiliation))
			{
				FuseCombinationUnitSolutionForFiliation fuseCombinationUnitSolutionForFiliation = (FuseCombinationUnitSolutionForFiliation)obj;
				// IkMax uses double ==, so a NaN IkMax matches nothing, not even itself.
				// SolutionCB is matched with object.ReferenceEquals rather than its own Equals.
				if (fuseCombinationUnitSolutionForFiliation.IkMax == this.IkMax && fuseCombinationUnitSolutionForFiliation.IsFromMutualizedSourceBlock == this.IsFromMutualizedSourceBlock && fuseCombinationUnitSolutionForFiliation.IsProtectionAboveLvTransformer == this.IsProtectionAboveLvTransformer && object.ReferenceEquals(fuseCombinationUnitSolutionForFiliation.SolutionCB, this.SolutionCB))
				{
					return true;
				}
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static bool operator ==(FuseCombinationUnitSolutionForFiliation solutionForFilation1, FuseCombinationUnitSolutionForFiliation solutionForFilation2)
		{
			// Both operators defer to Equals, so they follow the same four-property rule.
			return solutionForFilation1.Equals(solutionForFilation2);
		}

		public static bool operator !=(FuseCombinationUnitSolutionForFiliation solutionForFilation1, FuseCombinationUnitSolutionForFiliation solutionForFilation2)
		{
			return !solutionForFilation1.Equals(solutionForFilation2);
		}
	}
}
