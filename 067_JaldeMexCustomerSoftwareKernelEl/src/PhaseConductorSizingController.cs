using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
  /// <summary>
  /// Abstract base for phase conductor sizing; adds nothing to ConductorSizingController.
  /// </summary>
  public abstract class PhaseConductorSizingController : ConductorSizingController
  {
    #region constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    protected PhaseConductorSizingController()
    {
    }
    #endregion
  }
}
