using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for Open Start Page
	/// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; in require class -> create instance of the event below
	/// </summary>
	public class OpenStartPageEvent : CompositePresentationEvent<OpenStartPageEventArgs>
	{
	}

	/// <summary>
	/// contain the args for use in event OpenStartPageEvent
	/// </summary>
	public class OpenStartPageEventArgs
	{
		public bool CanClose
		{
			get;
			set;
		}

		public OpenStartPageEventArgs( bool canClose )
		{
			CanClose = canClose;
		}

	}
}
