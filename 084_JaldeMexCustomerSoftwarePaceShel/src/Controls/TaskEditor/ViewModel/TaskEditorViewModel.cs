using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskEditor.ViewModel
{
	public class TaskEditorViewModel : ViewModelBase
	{
		private readonly IUserModification<IUserView> taskModification;
		private readonly ObservableCollection<ViewEditorViewModel> views;

		/// <summary>
		/// Builds one module row per status in ItemsStatus, once; items added to or removed from
		/// that collection later are not reflected in Views.
		/// </summary>
		public TaskEditorViewModel(IUserModification<IUserView> taskModification)
		{
			if (taskModification == null)
				throw new ArgumentNullException("taskModification");

			this.taskModification = taskModification;
			this.views = new ObservableCollection<ViewEditorViewModel>();
			foreach(IUserStatus<IUserView> viewItemStatus in this.taskModification.ItemsStatus)
			{
				this.views.Add(new ViewEditorViewModel(viewItemStatus));
			}
		}

		public ObservableCollection<ViewEditorViewModel> Views
		{
			get { return this.views; }
		}

		public string Id
		{
			get { return this.taskModification.Id; }
		}
		public bool ModificationInProgress
		{
			get { return this.taskModification.ModificationInProgress; }
		}

		public string Name
		{
			get { return this.taskModification.Name; }
			set
			{
				// Ordinal compare skips writes and notifications when the text is unchanged, so
				// per-keystroke binding updates only raise Name when it really differs.
				if (!string.Equals(this.taskModification.Name, value, StringComparison.Ordinal))
				{
					this.taskModification.Name = value;
					OnPropertyChanged("Name");
				}
			}
		}
		public string Description
		{
			get { return this.taskModification.Description; }
			set
			{
				if (!string.Equals(this.taskModification.Description, value, StringComparison.Ordinal))
				{
					this.taskModification.Description = value;
					OnPropertyChanged("Description");
				}
			}
		}
	}
}
