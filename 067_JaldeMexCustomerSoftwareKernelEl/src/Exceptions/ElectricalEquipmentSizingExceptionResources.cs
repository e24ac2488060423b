using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions
{
    [Serializable()]
    public sealed class ElectricalEquipmentSizingExceptionResources
    {
        #region Fields

        /// <summary>
        /// The base name must match the embedded exception resource for lookups to succeed.
        /// </summary>
        private static readonly ResourceManager resourceManagerItem = new ResourceManager(
            "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.Exceptions.ElectricalEquipmentSizingException",
            Assembly.GetExecutingAssembly());

        #endregion

        #region Constructors

        private ElectricalEquipmentSizingExceptionResources()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// This looks up the message for the current UI culture and fills in the parameters using
        /// the shared ElectricalResources formatting rule.
        /// </summary>
        public static string GetString(string id, params string[] parameters)
        {
            return ElectricalResourcesExceptionResources.Format(resourceManagerItem.GetString(id, CultureInfo.CurrentUICulture), parameters);
        }
        #endregion
    }
}
