/*
 * Shows the views of the task it is given: each assignment of Task creates a new
 * ViewSelectorViewModel, makes it the DataContext and binds the view list to its Views collection.
 */
namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
  using System.ComponentModel;
  using System.Windows.Controls;

  using JaldeMex.CustomerSoftware.Pace.Shell.Controls.ViewSelector.ViewModel;
  using JaldeMex.CustomerSoftware.Pace.Shell.Model;

  /// <summary>
  /// Interaction logic for ViewSelectorControl.xaml.
  /// </summary>
  public sealed partial class ViewSelectorControl : UserControl, System.IDisposable
  {
    private ViewSelectorViewModel viewModel;

    private IUserTask task;
    
    public ViewSelectorControl()
    {
      this.InitializeComponent();
    }

    public IUserTask Task
    {
      get
      {
        return task;
      }

      set
      {
        // A null assignment is ignored, so the previous task and view model stay in place.
        if (value == null)
          return;

        task = value;

        // The old view model is unhooked and disposed before it is replaced, so only the current
        // one updates the list.
        if (viewModel != null)
        {
          viewModel.PropertyChanged -= this.ModelPropertyChanged;
          viewModel.Dispose();
        }

        viewModel = new ViewSelectorViewModel(task);
        viewModel.PropertyChanged += this.ModelPropertyChanged;
        this.DataContext = viewModel;

        expViews.IsEnabled = true;
        lstViews.ItemsSource = viewModel.Views;
      }
    }

    private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The view model can replace its Views collection, so the list is rebound whenever that
      // property changes.
      if(e.PropertyName == "Views")
      {
        lstViews.ItemsSource = viewModel.Views;
      }
    }

    #region Dispose

    public void Dispose()
    {
      this.Dispose(true);
      System.GC.SuppressFinalize(this);
    }

    ~ViewSelectorControl()
    {
      this.Dispose(false);
    }

    private void Dispose(bool disposing)
    {
      // The finalizer path does nothing, and only an explicit Dispose releases the view model.
      if(disposing)
      {
        if(viewModel != null)
        {
          viewModel.PropertyChanged -= this.ModelPropertyChanged;
          viewModel.Dispose();
        }
      }
    }
    #endregion
  }
}
