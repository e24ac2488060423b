using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;


using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.SaudiArabiaCenelec;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.SaudiArabiaCenelec
{
  /// <summary>
  /// Provide tools to size a component of type cable.
  /// </summary>
  [CoverageExclude]
  public class CableSizingController : EuropeCenelec.CableSizingController
  {
    #region private fields

    private Cable saudiArabiaCableToSize;

    #endregion pivate field
    #region protected properties
    /// <summary>
    /// Gets the cable to size.
    /// </summary>
    protected new Cable CableToSize
    {
      get
      {
        // Cached lazily; stays null if the wished cable is not the Saudi Arabia Cable type, and is
        // retried on each access then.
        if (saudiArabiaCableToSize == null)
        {
          saudiArabiaCableToSize = CableSizingWishes.CableToSize as Cable;
        }
        return saudiArabiaCableToSize;
      }
    }
    #endregion protected properties

    #region protected method
    /// <summary>
    /// Initializes the sizing.
    /// </summary>
    /// <param name="cableSizingWishes">The cable sizing wishes.</param>
    protected override void InitializeSizing(CableSizingWishes cableSizingWishes)
    {
      // Cleared before the base initialization so a new sizing never reuses the cable of the
      // previous wishes.
      saudiArabiaCableToSize = null;
      base.InitializeSizing(cableSizingWishes);
    }
    #endregion

    #region public constructors
    /// <summary>
    /// Constructor.
    /// </summary>
    public CableSizingController()
    {

    }
    #endregion
  }
}
