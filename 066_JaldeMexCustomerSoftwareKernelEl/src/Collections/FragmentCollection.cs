using System;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections
{
  /// <summary>
  /// Class definition for fragment collection
  /// </summary>
  [Serializable]
  public class FragmentCollection : ObservableCollection<IFragment>
  {
    #region Properties
    /// <summary>
    /// Get or set the value
    /// </summary>
    /// <param name="index">index to get or set</param>
    /// <returns>the value</returns>
    public new IFragment this[int index]
    {
      // Hides the base indexer only to give it a typed signature; the behaviour is unchanged.
      get { return base[index]; }
      set { base[index] = value; }
    }

    /// <summary>
    /// Get or set the value
    /// </summary>
    /// <param name="type">The fragment type parameter to get or set</param>
    /// <returns>the value</returns>
    public IFragment this[FragmentTypeEnum type]
    {      
      get
      {
        // Linear search; with several fragments of the same type, only the first one is ever
        // returned.
        foreach (IFragment fragment in this)
        {
          if (fragment.Type == type)
          {
            return fragment;
          }
        }
        // Null, not an exception, when no fragment has this type, so callers must check for null.
        return null;
      }
    }
    #endregion
  }
}
