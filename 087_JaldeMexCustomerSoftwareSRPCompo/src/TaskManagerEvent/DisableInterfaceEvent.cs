using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for Diseable Interface
	/// Using:add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; in require class -> create instance of the event below
	/// </summary>
	public class DisableInterfaceEvent : CompositePresentationEvent<DisableInterfaceEventArgs>
	{
	}

	/// <summary>
	/// contain the args for use in event DisableInterfaceEventArgs
	/// </summary>
	public class DisableInterfaceEventArgs
	{
		/// <summary>
		/// whether view is disable (frozen) or not
		/// </summary>
		public bool IsViewDisable{ get; set; }

		public object Param2{ get; set; }

		public DisableInterfaceEventArgs()
		{
		}

		public DisableInterfaceEventArgs( bool isDisable, object param2 )
		{
			IsViewDisable = isDisable;
			Param2 = param2;
		}
	}
}
