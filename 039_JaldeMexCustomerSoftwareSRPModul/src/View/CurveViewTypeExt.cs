namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
  using System.Windows.Input;
  using Microsoft.Practices.Composite.Events;
  using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;

  /// <summary>
  /// Extends the CurveViewType.
  /// </summary>
  public class CurveViewTypeExt : SRPBaseModuleViewModel
  {
    /// <summary>
    /// Defaults to false, so a new entry starts unselected without raising a change notification.
    /// </summary>
    private bool isCurveSelected;

    /// <summary>
    /// Initializes a new instance of the CurveViewTypeExt class.
    /// </summary>
    public CurveViewTypeExt()
      : base((IEventAggregator)null)
    {
    }

    /// <summary>
    /// Gets or sets the CurveViewType.
    /// </summary>
    public CurveViewType CurveViewType { get; set; }

    /// <summary>
    /// Gets or sets the CurveViewTypeName.
    /// </summary>
    public string CurveViewTypeName { get; set; }

    /// <summary>
    /// Gets or sets the DisplayCurveCommand.
    /// </summary>
    public ICommand DisplayCurveCommand { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the CurveViewType is selected.
    /// </summary>
    public bool IsCurveSelected
    {
      get
      {
        return isCurveSelected;
      }

      set
      {
        // Notifies only on a real change, so assigning the current value again does not refresh
        // bindings or re-trigger selection handlers.
        if (isCurveSelected != value)
        {
          isCurveSelected = value;
          OnPropertyChanged("IsCurveSelected");
        }
      }
    }
  }
}
