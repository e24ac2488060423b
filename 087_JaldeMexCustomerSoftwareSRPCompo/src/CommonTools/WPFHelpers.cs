using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools
{
	/// <summary>
	/// The shell toolkit's dispatcher and cursor helpers, under the name the SRP modules use.
	/// </summary>
	public static class WPFHelpers
	{
		public static void WaitForPriority( DispatcherPriority priority )
		{
			DispatcherHelper.WaitForPriority( priority );
		}

		public static void StartWaitCursor()
		{
			SECursor.OverrideCursor = Cursors.Wait;
		}

		public static void StopWaitCursor()
		{
			SECursor.OverrideCursor = null;
		}
	}
}
