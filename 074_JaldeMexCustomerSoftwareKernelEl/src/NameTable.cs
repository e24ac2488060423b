namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
  using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;

  /// <summary>
  /// Table to create the name of a component
  /// </summary>
  public sealed class NameTable
  {
    /// <summary>
    /// NameTable initialization.
    /// </summary>
    private NameTable()
    {
    }

    /// <summary>
    /// Determines the name of the component.
    /// </summary>
    /// <param name="innerElectricalComponent">inner electrical component.</param>
    /// <returns>Component name String</returns>
    public static string RetrieveComponentName(object innerElectricalComponent)
    {
      // Throws NullReferenceException when the argument is null.
      string basicString = null;

      // The lookup key is built from the runtime type name, so renaming a class changes its key; a
      // Lighting instance gives "KC.DN.Lighting".
      basicString = innerElectricalComponent.GetType().Name;

      return ElectricalTopologyResources.Instance.Dictionary.GetString("KC.DN." + basicString);
    }

    /// <summary>
    /// Determines the postfix to add to name which specifies that the name is related 
    /// to the second component of the breaking device.
    /// </summary>
    /// <returns>secondComponentPostFix string</returns>
    public static string RetrieveSecondComponentPostfix()
    {
      // Fixed key for the suffix marking the second component of a breaking device.
      return ElectricalTopologyResources.Instance.Dictionary.GetString(
        "KC.DN.SecondComponentPostfix");
    }

    /// <summary>
    /// Determines the name of the functional block component.
    /// </summary>
    /// <param name="innerFunctionnalBlock">The inner functionnal block.</param>
    /// <returns>Component name String</returns>
    public static string RetrieveFunctionalBlockName(object innerFunctionnalBlock)
    {
      string basicString = null;

      // Same key scheme as RetrieveComponentName, so a block class and a component class with the
      // same name share one resource entry.
      basicString = innerFunctionnalBlock.GetType().Name;

      return ElectricalTopologyResources.Instance.Dictionary.GetString("KC.DN." + basicString);
    }

    /// <summary>
    /// Determines the name of LV Switchboard
    /// </summary>
    /// <returns>LV Switchboard name</returns>
    public static string RetrieveSwitchboardName()
    {
      // Fixed key, independent of any instance type.
      return ElectricalTopologyResources.Instance.Dictionary.GetString("KC.DN.NetLVSwitchboard");
    }
  }
}
