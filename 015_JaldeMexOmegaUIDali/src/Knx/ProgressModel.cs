/*
 * Carries one progress report: a whole percentage and whether the operation has finished.
 */
using System.Runtime.CompilerServices;

namespace JaldeMex.Omega.UI.Dali.Knx
{
	public class ProgressModel
	{
		public int Percentage { get; set; }

		public bool Done { get; set; }

		public ProgressModel(int percentage, bool done)
		{
			Percentage = percentage;
			Done = done;
		}
	}
}
