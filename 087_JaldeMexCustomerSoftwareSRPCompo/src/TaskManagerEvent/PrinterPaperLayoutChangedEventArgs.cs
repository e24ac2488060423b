/*
 * Holds one landscape flag, set by the constructor, for subscribers to a paper layout change.
 */
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	public class PrinterPaperLayoutChangedEventArgs
	{
		public bool LandScape { get; set; }

		public PrinterPaperLayoutChangedEventArgs( bool landScape )
		{
			LandScape = landScape;
		}
	}
}
