using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events
{
  /// <summary>
  /// Parameter event argument
  /// </summary>
  public class ParameterEventArgs : EventArgs
  {
    #region Private Attributes
    /// <summary>
    /// parameter item
    /// </summary>
    private Parameter parameterItem;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ParameterEventArgs"/> class.
    /// </summary>
    public ParameterEventArgs()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ParameterEventArgs"/> class.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    public ParameterEventArgs(Parameter parameter)
    {
      // With the parameterless constructor, Parameter is null.
      parameterItem = parameter;
    }

    #region Properties
    /// <summary>
    /// Gets parameter.
    /// </summary>
    /// <value>The parameter.</value>
    public Parameter Parameter
    {
      get
      {
        return parameterItem;
      }
    }     
    #endregion
  }
}
