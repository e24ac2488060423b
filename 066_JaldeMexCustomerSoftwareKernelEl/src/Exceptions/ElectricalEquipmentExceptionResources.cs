using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions
{
  /// <summary>
  /// Classe des resources du message de la classe ElectricalResourcesException
  /// </summary>
  [Serializable]
  public sealed class ElectricalEquipmentExceptionResources
  {
    /// <summary>
    /// Table de récupération des messages d'exceptions en fonction
    /// du code langue de l'application
    /// </summary>
    private static ResourceManager resourceManagerItem =
      new ResourceManager(
        "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Exceptions." + 
        "ElectricalEquipmentException"
        ,
        Assembly.GetExecutingAssembly());


    /// <summary>
    /// Constructeur
    /// </summary>
    private ElectricalEquipmentExceptionResources()
    {
      // rien
    }

    /// <summary>
    /// Parse le message contenu dans l'ID en fonction de la culture courante
    /// </summary>
    /// <param name="id">L'identifiant de ressource de l'exception</param>
    /// <param name="parameters">Les paramètres additionnels</param>
    /// <returns>Le message en fonction de la culture courante</returns>
    public static string GetString(string id, params string[] parameters)
    {
      // GetString returns null for an unknown id, and that null is passed on to Format as the
      // message.
      string message = resourceManagerItem.GetString(id, CultureInfo.CurrentUICulture);

      // The parameters are substituted into the translated message by the shared exception
      // resource formatter.
      return ElectricalResourcesExceptionResources.Format(message, parameters);
    }

  }
}
