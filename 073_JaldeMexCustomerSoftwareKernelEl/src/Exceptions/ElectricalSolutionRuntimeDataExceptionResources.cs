using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions
{
    /// <summary>
    /// Messages of the exceptions of this assembly, in the current culture.
    /// </summary>
    public sealed class ElectricalSolutionRuntimeDataExceptionResources
    {
        private static readonly ElectricalSolutionRuntimeDataExceptionResources instanceItem = new ElectricalSolutionRuntimeDataExceptionResources();

        private static readonly ResourceManager resourceManagerItem = new ResourceManager(
            "JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions.ElectricalSolutionRuntimeDataException",
            Assembly.GetExecutingAssembly());

        private ElectricalSolutionRuntimeDataExceptionResources()
        {
        }

        public static ElectricalSolutionRuntimeDataExceptionResources Instance
        {
            get { return instanceItem; }
        }

        public string GetString(string id, params string[] parameters)
        {
            return ElectricalResourcesExceptionResources.Format(resourceManagerItem.GetString(id, CultureInfo.CurrentUICulture), parameters);
        }
    }
}
