using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
  /// <summary>
  /// Abstract base for PE conductor sizing; adds nothing to ConductorSizingController.
  /// </summary>
  public abstract class PEConductorSizingController : ConductorSizingController
  {
    #region constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    protected PEConductorSizingController()
    {
    }
    #endregion
  }
}
