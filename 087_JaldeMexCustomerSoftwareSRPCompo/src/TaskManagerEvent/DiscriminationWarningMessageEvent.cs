using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for Discrimination Warning Message
	/// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; 
	/// in require class -> create instance of the event below
	/// </summary>
	public class DiscriminationWarningMessageEvent : CompositePresentationEvent<DiscriminationWarningMessageEventArgs>
	{
	}

	/// <summary>
	/// Contain the args for use in event DiscriminationWarningMessageEvent
	/// </summary>
	public class DiscriminationWarningMessageEventArgs
	{
		/// <summary>
		/// Define wheather is Discrimination or not
		/// </summary>
		public bool IsDiscrimination{ get; set; }

		public DiscriminationWarningMessageEventArgs( bool isDiscriminitation )
		{
			IsDiscrimination = isDiscriminitation;
		}
	}
}
