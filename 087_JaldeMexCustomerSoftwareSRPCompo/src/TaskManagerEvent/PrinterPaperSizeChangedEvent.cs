using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for change the default paper size
	/// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; in require class -> create instance of the event below
	/// </summary>
	public class PrinterPaperSizeChangedEvent : CompositePresentationEvent<PrinterPaperSizeChangedEventArgs>
	{
	}

	/// <summary>
	/// contain the args for use in event PrinterPaperSizeChangedEvent
	/// </summary>
	public class PrinterPaperSizeChangedEventArgs
	{
		public string PaperSize{ get; set; }

		public PrinterPaperSizeChangedEventArgs( string paperSize )
		{
			PaperSize = paperSize;
		}
	}
}
