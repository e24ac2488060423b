using System;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities
{
  /// <summary>
  /// Classe de récupération de traduction des DataItem
  /// pour l'application ElectricalEquipment
  /// </summary>
  [Serializable]
  public class NeutralDictionaryAccessor : AbstractDictionaryAccessor
  {
    /// <summary>
    /// Created once by the static initializer; every caller shares this instance through Instance.
    /// </summary>
    private static readonly NeutralDictionaryAccessor instanceItem =
      new NeutralDictionaryAccessor();

    /// <summary>
    /// Constructeur
    /// </summary>
    protected NeutralDictionaryAccessor()
    {
      // The base name must match the embedded resource name in this assembly exactly, or lookups
      // fail when they are made.
      Dictionary = new ResourceManager(
        "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Dictionary"
        ,
        Assembly.GetExecutingAssembly());
      // This dictionary has no parent, so a key it lacks is not looked up anywhere else.
      ParentRegulationAreaDictionaryAccessor = null;
    }

    /// <summary>
    /// Accès à l'instance
    /// </summary>
    public static NeutralDictionaryAccessor Instance
    {
      get { return instanceItem; }
    }

    
  }
}
