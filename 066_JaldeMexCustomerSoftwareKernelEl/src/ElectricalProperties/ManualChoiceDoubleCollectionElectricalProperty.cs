using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
  /// <summary>
  /// Definit une les donnees d'une propriete electrique de type double
  /// selectionnable.
  /// </summary>
  [Serializable]
  public class ManualChoiceDoubleCollectionElectricalProperty :
    DoubleCollectionElectricalProperty
  {
    #region Private attributes

    /// <summary>
    /// Number of the component containing this electrical property
    /// </summary>
    private int _componentNumber;

    #endregion

    /// <summary>
    /// Constructor without default values
    /// </summary>
    /// <param name="assemblyResources">Couple assembly + les ressources.</param>
    /// <param name="key">The key to the name of the
    /// electrical property.</param>
    /// <param name="type">The type of the underlying data</param>
    /// <param name="ownerObject">The object which owns this property</param>
    /// <param name="ownerObjectPropertyName">the name of the properyty of
    /// ownerObject corresponding to this element</param>
    public
      ManualChoiceDoubleCollectionElectricalProperty(
      AbstractAssemblyResources assemblyResources, string key,
      Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
      : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
    {
    }

    /// <summary>
    /// Gets or sets the component number of this EP.
    /// </summary>
    /// <value>The component number of this EP.</value>
    public int ComponentNumber
    {
      get
      {
        return _componentNumber;
      }
      set
      {
        _componentNumber = value;
      }
    }

    #region REAL VALUE
    /// <summary>
    /// Gets the list of all allowed values with the corresponding string
    /// </summary>
    /// <returns>The list</returns>
    public override IDictionary GetValueList()
    {
      // Keys must be unique: a duplicate double in AvailableValues makes Add throw
      // ArgumentException.
      Dictionary<double, string> listValueItem = new Dictionary<double, string>();

      for (int i = 0; i < AvailableValues.Count; i++)
      {
        listValueItem.Add(AvailableValues[i], ConvertToDisplayedValue(AvailableValues[i]));
      }

      return listValueItem;
    }

    /// <summary>
    /// Obtain first none empty in value list.
    /// </summary>
    /// <returns>first none empty in value list.</returns>
    public double ObtainFirstNoneEmptyInValueList()
    {
      // Relies on dictionary enumeration order matching insertion order, which Dictionary does not
      // guarantee after removals.
      foreach (double val in ValueList.Keys)
      {
        if (!Double.IsNaN(val))
        {
          return val;
        }
      }
      // NaN when the list is empty or holds only NaN.
      return Double.NaN;
    }

    /// <summary>
    /// Set value with first none empty in value list.
    /// </summary>
    public void SetValueWithFirstNoneEmptyInValueList()
    {
      Value = ObtainFirstNoneEmptyInValueList();
    }

    /// <summary>
    /// Converts the value list to dsiplayed value strings.
    /// </summary>
    /// <returns>the displayed value strings</returns>
    public List<string> ToListString()
    {
      List<string> resList = new List<string>();
      foreach (string value in ValueList.Values)
      {
        if (value != null)
        {
          resList.Add(value);
        }
        else
        {
          // Null labels become the text "null" so the list has as many entries as ValueList.
          resList.Add("null");
        }
      }
      return resList;
    }

    /// <summary>
    /// Select a value in the value list with an index
    /// </summary>
    /// <param name="valueIndex">the index of value</param>
    public void SelectInValueList(int valueIndex)
    {
      // Index counting follows the same key enumeration order as ToListString, keeping positions
      // aligned.
      int valueSearched = 0;
      double resVal = Double.NaN;
      foreach (double val in ValueList.Keys)
      {
        if (valueSearched == valueIndex)
        {
          resVal = val;
          break;
        }
        valueSearched++;
      }

      // Out-of-range indexes, or a NaN at that position, leave Value unchanged.
      if (!Double.IsNaN(resVal))
      {
        Value = resVal;
      }
    }

    #endregion

    #region Image mgt

    /// <summary>
    /// Converts the double in a displayable string.
    /// </summary>
    /// <param name="valueToConvert">the value to convert</param>
    /// <returns>the displayable string</returns>
    protected string ConvertDoubleToDisplayValue(double valueToConvert)
    {
      if (double.IsInfinity(valueToConvert) || double.IsNaN(valueToConvert))
      {
        // NaN and infinities skip rounding and use the default culture-dependent ToString.
        return ApplyPower10RatioAndRouding(valueToConvert).ToString();
      }

      double val = ApplyPower10RatioAndRouding(valueToConvert);

      int digits;
      // The number of decimals shrinks as the magnitude grows. Example: 123.456 gives "123",
      // 12.345 gives "12.3", 1.2345 gives "1.23" and 0.12345 gives "0.123".
      double absVal = Math.Abs(val);
      if (absVal > 99)
      {
        digits = 0;
      }
      else if (absVal > 9)
      {
        digits = 1;
      }
      else if (absVal < 1)
      {
        digits = 3;
      }
      else
      {
        digits = 2;
      }

      // Formatted in the current culture, so the decimal separator follows the user settings.
      return
        Math.Round(val, digits).ToString(CultureInfo.CurrentCulture);
    }

    #endregion
  }
}
