using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
  /// <summary>
  /// Définit un builder d'ElectricalProperty
  /// </summary>
  public class ElectricalPropertyBuilder : IParameterBuilder
  {
    #region Private attributes

    /// <summary>
    /// L'unique instance
    /// </summary>
    private static ElectricalPropertyBuilder instance;

    #endregion

    /// <summary>
    /// Constructeur par défaut
    /// </summary>
    private ElectricalPropertyBuilder()
    {
    }

    /// <summary>
    /// Accesseur sur l'instance unique du builder
    /// </summary>
    public static IParameterBuilder ParameterBuilderInstance
    {
      get
      {
        // Lazy creation without locking: two threads arriving at once could each create an
        // instance.
        if (instance == null)
        {
          instance = new ElectricalPropertyBuilder();
        }

        return instance;
      }
    }

    #region methodes de construction d'ElectricalProperty a partir d'une valeur

    /// <summary>
    /// Construit une ElectricalProperty a partir d'une valeur sans puissance 10
    /// </summary>
    /// <param name="value">la valeur de l'ElectricalProperty a construire, le type
    /// de l'ElectricalProperty construit est determine a partir de ce parametre</param>
    /// <returns>une ElectricalProperty</returns>
    public static INotifyingParameter Build(object value)
    {
      // Par defaut, pas de puissance 10
      return Build(value, Power10Ratio.UnityRatio);
    }

    /// <summary>
    /// Construit une ElectricalProperty a partir d'une valeur
    /// </summary>
    /// <param name="value">la valeur de l'ElectricalProperty a construire, le type
    /// de l'ElectricalProperty construit est determine a partir de ce parametre</param>
    /// <param name="power">la puissance 10 de l'ElectricalProperty</param>
    /// <returns>une ElectricalProperty</returns>
    public static INotifyingParameter Build(object value, Power10Ratio power)
    {
      // Par defaut, des valeurs de Mksa sont celles de la classe Mksa
      return Build(value, power, MksaUnit.Ampere);
    }

    /// <summary>
    /// Construit une ElectricalProperty a partir d'une valeur et de ses attributs
    /// disponibles
    /// </summary>
    /// <param name="value">la valeur de l'ElectricalProperty a construire, le type
    /// de l'ElectricalProperty construit est determine a partir de ce parametre</param>
    /// <param name="power">la puissance 10 de l'ElectricalProperty</param>
    /// <param name="mksaUnit">les valeurs d'unites de l'ElectricalProperty
    ///  </param>
    /// <returns>une ElectricalProperty</returns>
    public static INotifyingParameter Build(object value, Power10Ratio power,
                                         MksaUnit mksaUnit)
    {
      // The MKSA overload defaults to Ampere and the power overload defaults to UnityRatio, so a
      // plain Build(value) yields an Ampere, unity-ratio property.
      return BuildElectricalProperty(value, power, mksaUnit);
    }

    /// <summary>
    /// Builds an ElectricalProperty.
    /// </summary>
    /// <param name="value">the object of the Electrical Property</param>
    /// <param name="power">The Power</param>
    /// <param name="mksaUnit">The MKSA unit</param>
    /// <returns>the builded Electrical Property</returns>
    public static ElectricalProperty BuildElectricalProperty(object value,
      Power10Ratio power, MksaUnit mksaUnit)
    {
      ElectricalProperty elecProperty = null;

      // on recupere le type
      System.Type typePropertyItem = value.GetType();
      // The type is matched exactly, so a boxed long or decimal is not numeric here and falls
      // through to the ToString branch. A null value throws on GetType.
      double doubleValue = double.MinValue;
      if (typePropertyItem == typeof(double))
      {
        doubleValue = (double)value;
        elecProperty = new DoubleElectricalProperty(power, mksaUnit) { Value = doubleValue };
      }
      else if (typePropertyItem == typeof(float))
      {
        // Widened to double, so a float such as 0.1f is stored as 0.100000001490116.
        doubleValue = (float)value;
        elecProperty = new DoubleElectricalProperty(power, mksaUnit) { Value = doubleValue };
      }
      else if (typePropertyItem == typeof(int))
      {
        doubleValue = (int)value;
        // The int keeps its integer property type; doubleValue is assigned but never read.
        elecProperty = new IntegerElectricalProperty(power, mksaUnit)
                        {
                          Value = (int)value
                        };
      }
      else if (typePropertyItem == typeof(string))
      {
        elecProperty = new StringElectricalProperty { Value = (string)value };
      }
      else if (typePropertyItem.BaseType.Name == "Enum")
      {
        // Enums are recognised by the base type name, and the translated label is stored rather
        // than the raw enum value.
        elecProperty = new StringElectricalProperty { Value = ConvertEnumToString(value) };
      }
      else
      {
        // Any other type keeps only its ToString text, so the original object cannot be recovered.
        elecProperty = new StringElectricalProperty { Value = value.ToString() };
      }

      return elecProperty;
    }

    /// <summary>
    /// Converts the enum to string.
    /// </summary>
    /// <param name="value">the enum value to convert</param>
    /// <returns>the string corresponding to the enum</returns>
    private static string ConvertEnumToString(object value)
    {
      string displayValue = "";
      System.Type typePropertyItem = value.GetType();
      string keyName = null;
      AbstractDictionaryAccessor myAccessor = null;


      // Each listed enum type maps to a fixed resource key prefix and to the dictionary, neutral
      // or IEC, that holds its labels.
      if (typePropertyItem == typeof(RcdClass))
      {
        keyName = "EC.SWG.ATT.EarthLeakageClass.CircuitBreaker";
        myAccessor = NeutralDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof (DistributedConstantConductorCore))
      {
        keyName = "EC.DC.ATT.PhaseConductorCore.DistributedConstant";
        myAccessor = 
          InternationalIec.Utilities.InternationalIecDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof(BtsFeederType))
      {
        keyName = "Enum.BtsFeederType";
        myAccessor = NeutralDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof(BtsRequestIp))
      {
        keyName = "EC.BTS.ATT.RequestedIP.Bts";
        myAccessor = NeutralDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof(BtsRequestIK))
      {
        keyName = "EC.BTS.ATT.RequestedIk.Bts";
        myAccessor = InternationalIec.Utilities.InternationalIecDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof(FuseTechnologyTypeOf))
      {
        keyName = "EC.FCU.ATT.FuseTechnology.FuseCombinationUnit";
        myAccessor = InternationalIec.Utilities.InternationalIecDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof(FuseTypeOf))
      {
        keyName = "EC.FCU.ATT.TypeOf.FuseCombinationUnit";
        myAccessor = InternationalIec.Utilities.InternationalIecDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof(IProtectApplication))
      {
        keyName = "EC.SWG.ATT.ApplicationTypeOf.Switchgear";
        myAccessor = NeutralDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof(SwitchgearStandardTypeOf))
      {
        keyName = "EC.SWG.ATT.StandardTypeOf.Switchgear";
        myAccessor = NeutralDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof(SystemEarthingArrangementEnumeration))
      {
        keyName = "EC.CMP.ATT.SystemEarthingArrangement.ElectricalComponent";
        myAccessor = InternationalIec.Utilities.InternationalIecDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof(NeutralPhaseRatioEnum))
      {
        keyName = "EC.DC.ATT.NeutralPhaseRatio";
        myAccessor = NeutralDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof (PolarityEnumeration))
      {
        keyName = "EC.CMP.ATT.Polarity.ElectricalComponent";
        myAccessor = InternationalIec.Utilities.InternationalIecDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof(RcdImplementation))
      {
        keyName = "EC.SWG.ATT.EarthLeakageImplementation.CircuitBreaker";
        myAccessor = NeutralDictionaryAccessor.Instance;
      } 
      else if (typePropertyItem == typeof(SurgeArresterType))
      {
        keyName = "EC.SWG.ATT.SurgeArresterType";
        myAccessor = NeutralDictionaryAccessor.Instance;
      }
      else if (typePropertyItem == typeof(DisconnectorType))
      {
        keyName = "EC.SWG.ATT.DisconnectorType";
        myAccessor = NeutralDictionaryAccessor.Instance;
      }

      // Enum types not listed above have no accessor and show their raw member name.
      if (myAccessor != null)
      {
        // keyValue with the type name
        if (keyName == null)
        {
          // Never reached at present, because every branch that sets an accessor also sets
          // keyName.
          keyName = typePropertyItem.Name;
        }

        // key = keyValue.value
        string keyValue = keyName + "." + value.ToString();
        try
        {
          displayValue = myAccessor.GetString(keyValue);
        }
        catch (System.Exception)
        {
          // A failed lookup shows the key itself instead of throwing, so a missing translation is
          // visible but harmless.
          displayValue = keyValue;
        }

        if (displayValue == null)
        {
          displayValue = keyValue;
        }
      }
      else
      {
        // value without dictionary
        displayValue = value.ToString();
      }

      return displayValue;
    }
    #endregion

    #region IParameterBuilder Members

    /// <summary>
    /// Construit un paramètre sans unité et sans puissance
    /// </summary>
    /// <param name="value">la valeur du paramètre</param>
    /// <returns>un INotifyingParameter</returns>
    INotifyingParameter IParameterBuilder.Build(object value)
    {
      // The interface members route to the static overloads, so the same defaults apply either
      // way.
      return Build(value);
    }

    /// <summary>
    /// Construit un paramètre sans unité
    /// </summary>
    /// <param name="value">la valeur du paramètre</param>
    /// <param name="power">la puissance</param>
    /// <returns>un INotifyingParameter</returns>
    INotifyingParameter IParameterBuilder.Build(object value, Power10Ratio power)
    {
      return Build(value, power);
    }

    /// <summary>
    /// Construit un paramètre avec unité et puissance
    /// </summary>
    /// <param name="value">la valeur du paramètre</param>
    /// <param name="power">la puissance</param>
    /// <param name="mksaUnit">l'unité</param>
    /// <returns>un INotifyingParameter</returns>
    INotifyingParameter IParameterBuilder.Build(object value, Power10Ratio power,
                                                MksaUnit mksaUnit)
    {
      return Build(value, power, mksaUnit);
    }
    #endregion
  }
}
