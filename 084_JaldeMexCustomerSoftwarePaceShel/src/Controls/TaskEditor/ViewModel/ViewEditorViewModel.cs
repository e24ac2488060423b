using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskEditor.ViewModel
{
	public class ViewEditorViewModel : ViewModelBase
	{
		private readonly IUserStatus<IUserView> viewStatus;

		/// <summary>
		/// Subscribes to the status so a change made outside this row still refreshes its checkbox.
		/// </summary>
		public ViewEditorViewModel(IUserStatus<IUserView> viewStatus)
		{
			if (viewStatus == null) 
				throw new ArgumentNullException("viewStatus");

			this.viewStatus = viewStatus;
			this.viewStatus.AvailabilityChanged += this.ViewStatusAvailabilityChanged;
		}

		private void ViewStatusAvailabilityChanged(object sender, EventArgs e)
		{
			OnPropertyChanged("IsAvailable");
		}

		public IUserStatus<IUserView> Item
		{
			get { return this.viewStatus; }
		}

		public bool IsAvailable
		{
#pragma warning disable 1591
			get { return this.viewStatus.IsAvailable; }
			// Unhooks the handler around the write so the status's own AvailabilityChanged does
			// not raise a second IsAvailable notification; exactly one is raised afterwards.
			set
			{
				if (this.viewStatus.IsAvailable != value)
				{
					this.viewStatus.AvailabilityChanged -= this.ViewStatusAvailabilityChanged;
					this.viewStatus.IsAvailable = value;
					this.viewStatus.AvailabilityChanged += this.ViewStatusAvailabilityChanged;
					OnPropertyChanged("IsAvailable");
				}
			}
		}

		/// <summary>
		/// These read through Item on each call, so a null Item on the status throws here.
		/// </summary>
		public string Id
		{
			get { return this.viewStatus.Item.Id; }
		}
		public string Name
		{
			get { return this.viewStatus.Item.ViewName; }
		}
		public string Description
		{
			get { return this.viewStatus.Item.Description; }
		}
#pragma warning restore 1591
	}
}
