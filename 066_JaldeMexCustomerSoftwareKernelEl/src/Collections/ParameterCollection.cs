using System;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections
{
  /// <summary>
  /// Class defintion for parameters collection
  /// </summary>
  [Serializable]
  public class ParameterCollection : ObservableCollection<Parameter>
  {
    #region Properties
    /// <summary>
    /// Get or set the parameter
    /// </summary>
    /// <param name="index">The index of the parameter to get or set.</param>
    /// <returns>The parameter</returns>
    public new Parameter this[int index]
    {
      get { return base[index]; }
      set { base[index] = value; }
    }

    /// <summary>
    /// Get or set the parameter
    /// </summary>
    /// <param name="key">The parameter key to get or set.</param>
    /// <returns>The parameter</returns>
    public Parameter this[ParameterSymbol key]
    {
      get
      {
        // Linear search by symbol; the first matching parameter wins if symbols repeat.
        for (int i = 0; i < Count; i++)
        {
          Parameter parameter = this[i];
          if (parameter.Symbol == key)
          {
            return parameter;
          }
        }
        // Null when the symbol is absent; callers must test for it.
        return null;
      }

      // Replaces the first parameter with this symbol. When none exists, IndexOf(null) gives -1
      // and the indexer throws ArgumentOutOfRangeException.
      set { this[IndexOf(this[key])] = value; }
    }
    #endregion
  }
}
