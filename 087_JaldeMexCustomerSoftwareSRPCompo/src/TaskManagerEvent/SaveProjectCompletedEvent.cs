/*
 * Prism publish/subscribe event whose payload holds a saved project's full path; the parameterless
 * constructor leaves FullPath null.
 */
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	public class SaveProjectCompletedEvent : CompositePresentationEvent<SaveProjectCompletedEventArgs>
	{
	}

	public class SaveProjectCompletedEventArgs
	{
		public string FullPath { get; set; }

		public SaveProjectCompletedEventArgs()
		{

		}

		public SaveProjectCompletedEventArgs( string fullPath )
		{
			FullPath = fullPath;
		}
	}
}
