using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
  /// <summary>
  /// Abstract base for neutral conductor sizing; adds nothing to ConductorSizingController.
  /// </summary>
  public abstract class NeutralConductorSizingController : ConductorSizingController
  {
    #region constructors
    /// <summary>
    /// Constructor.
    /// </summary>
    protected NeutralConductorSizingController()
    {
    }
    #endregion
  }
}
