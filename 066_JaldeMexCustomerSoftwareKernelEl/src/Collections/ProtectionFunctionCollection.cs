using System;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections
{
  /// <summary>
  /// Class definition for protection function collection
  /// </summary>
  [Serializable]
  public class ProtectionFunctionCollection : ObservableCollection<IProtectionFunction>
  {
    #region Properties
    /// <summary>
    /// Get or set the value
    /// </summary>
    /// <param name="index">index to get or set</param>
    /// <returns>the value</returns>
    public new IProtectionFunction this[int index]
    {
      get { return base[index]; }
      set { base[index] = value; }
    }

    /// <summary>
    /// Get or set the value
    /// </summary>
    /// <param name="type">The protection parameter to get or set</param>
    /// <returns>the value</returns>
    public IProtectionFunction this[ProtectionFunctionType type]
    {      
      get
      {
        // Linear search; only the first protection function of a given type can be reached through
        // this indexer.
        foreach (IProtectionFunction protection in this)
        {
          if (protection.Type == type)
          {
            return protection;
          }
        }
        // Null when no function of this type is present.
        return null;
      }
    }
    #endregion
  } 
}
