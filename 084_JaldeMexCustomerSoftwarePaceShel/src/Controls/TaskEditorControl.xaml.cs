using JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskEditor.ViewModel;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
	/// <summary>
	/// Interaction logic for TaskEditorControl.xaml
	/// </summary>
	public sealed partial class TaskEditorControl : UserControl
	{
		/// <summary>
		/// Supplied by the host screen; the validate button binds to it by element name, so it
		/// stays independent of the DataContext set from TaskModification.
		/// </summary>
		public static readonly DependencyProperty ValidateCommandProperty =
			DependencyProperty.Register("ValidateCommand", typeof(ICommand), typeof(TaskEditorControl), new UIPropertyMetadata(null));
		public static readonly DependencyProperty CancelCommandProperty =
			DependencyProperty.Register("CancelCommand", typeof(ICommand), typeof(TaskEditorControl), new UIPropertyMetadata(null));

		private IUserModification<IUserView> taskModification;

		/// <summary>
		/// Assigning replaces the DataContext with a fresh view model, so name and module bindings
		/// follow the new task; null clears the DataContext instead of building a view model, whose
		/// constructor rejects null.
		/// </summary>
		public IUserModification<IUserView> TaskModification
		{
			get { return taskModification; }
			set
			{
				taskModification = value;
				if (taskModification != null)
					DataContext = new TaskEditorViewModel(taskModification);
				else
					DataContext = null;
			}
		}

		public TaskEditorControl()
		{
			this.InitializeComponent();
		}

		public ICommand ValidateCommand
		{
			get { return (ICommand)GetValue(ValidateCommandProperty); }
			set { SetValue(ValidateCommandProperty, value); }
		}

		public ICommand CancelCommand
		{
			get { return (ICommand)GetValue(CancelCommandProperty); }
			set { SetValue(CancelCommandProperty, value); }
		}
	}
}
