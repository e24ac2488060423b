using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
  /// <summary>
  /// Abstract base for PEN conductor sizing; adds nothing to ConductorSizingController.
  /// </summary>
  public abstract class PENConductorSizingController : ConductorSizingController
  {
    #region constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    protected PENConductorSizingController()
    {
    }
    #endregion
  }
}
