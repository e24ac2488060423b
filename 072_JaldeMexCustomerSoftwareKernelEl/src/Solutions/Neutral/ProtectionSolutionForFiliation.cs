
/*
 * Holds one protection choice for a filiation, namely a current value, a switchgear solution and
 * two flags, with value equality over all four.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
	public struct ProtectionSolutionForFiliation
	{
		public double IkMax { get; set; }

		public SwitchgearSolution SolutionSwitchgear { get; set; }

		public bool IsFromMutualizedSourceBlock { get; set; }

		/// <summary>
		/// Informs if the protection is above LV transformer.
		/// </summary>
		public bool IsProtectionAboveLvTransformer { get; set; }

		public override bool Equals(object obj)
		{
			// Only a boxed instance of this exact struct can match; null or any other type gives
			// false.
			if (obj != null && obj.GetType() == typeof(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ProtectionSolutionForFiliation))
			{
				ProtectionSolutionForFiliation e = (ProtectionSolutionForFiliation)obj;
				// The double is compared exactly, and the switchgear must be the same object
				// rather than an equal one, so two null switchgears match.
				if (e.IkMax == IkMax && e.IsFromMutualizedSourceBlock == IsFromMutualizedSourceBlock &&
					e.IsProtectionAboveLvTransformer == IsProtectionAboveLvTransformer && object.ReferenceEquals(e.SolutionSwitchgear, SolutionSwitchgear))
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

		public static bool operator ==(ProtectionSolutionForFiliation solutionForFilation1, ProtectionSolutionForFiliation solutionForFilation2)
		{
			// Both operators pass the right operand, boxed, to Equals and so follow its rules.
			return solutionForFilation1.Equals(solutionForFilation2);
		}

		public static bool operator !=(ProtectionSolutionForFiliation solutionForFilation1, ProtectionSolutionForFiliation solutionForFilation2)
		{
			return !solutionForFilation1.Equals(solutionForFilation2);
		}
	}
}
