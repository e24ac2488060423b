using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for Winform overlap event
	/// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; 
	/// in require class -> create instance of the event below
	/// </summary>
	public class WinformOverlapEvent : CompositePresentationEvent<WinformOverlapEventArgs>
	{
	}

	/// <summary>
	/// Contain the args for use in event WinformOverlapEvent
	/// </summary>
	public class WinformOverlapEventArgs
	{
		public bool IsOverlappingWinform
		{
			get
			{
				return this.isOverlappingWinform;
			}

			set
			{
				this.isOverlappingWinform = value;
			}
		}

		public WinformOverlapEventArgs()
		{
			this.IsOverlappingWinform = false;
		}

		public WinformOverlapEventArgs( bool isOverlappingWinform )
		{
			this.IsOverlappingWinform = isOverlappingWinform;
		}

		private bool isOverlappingWinform;
	}
}
