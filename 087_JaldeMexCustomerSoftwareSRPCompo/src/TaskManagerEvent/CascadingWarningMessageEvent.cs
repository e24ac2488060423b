using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for Cascading Warning Message
	/// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; 
	/// in require class -> create instance of the event below
	/// </summary>
	public class CascadingWarningMessageEvent : CompositePresentationEvent<CascadingWarningMessageEventArgs>
	{
	}

	/// <summary>
	/// Contain the args for use in event CascadingWarningMessageEvent
	/// </summary>
	public class CascadingWarningMessageEventArgs
	{
		/// <summary>
		/// Define wheather is Cascading or not
		/// </summary>
		public bool IsCascading
		{
			get;
			set;
		}

		public CascadingWarningMessageEventArgs( bool isDiscriminitation )
		{
			IsCascading = isDiscriminitation;
		}

	}
}
