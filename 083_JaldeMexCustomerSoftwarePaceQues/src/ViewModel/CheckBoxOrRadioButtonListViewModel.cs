using System.Collections.ObjectModel;

using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel
{
	/// <summary>
	/// Holds the items of a check box or radio button list for binding.
	/// </summary>
	public class CheckBoxOrRadioButtonListViewModel : ViewModelBase
	{
		private readonly ObservableCollection<CheckBoxOrRadioButtonListItemViewModel> listItems;

		public ObservableCollection<CheckBoxOrRadioButtonListItemViewModel> ListItems
		{
			get { return listItems; }
		}

		public CheckBoxOrRadioButtonListViewModel()
		{
			listItems = new ObservableCollection<CheckBoxOrRadioButtonListItemViewModel>();
		}

		public void Add(string code, string label, bool isChecked, bool isOther, string otherValue)
		{
			var listItem = new CheckBoxOrRadioButtonListItemViewModel(code, label, isChecked, isOther, otherValue);

			// Any item property change is reported as a change of ListItems, so bindings on the
			// whole list re-evaluate; the handler is never removed.
			listItem.PropertyChanged += delegate
			{
				OnPropertyChanged("ListItems");
			};


			listItems.Add(listItem);
			OnPropertyChanged("ListItems");
		}
	}
}
