namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.Exceptions
{
    using System;
    using System.Reflection;
    using System.Resources;
    using System.Text;

    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// GUI Controller Exceptions Resources Binder 
    /// </summary>
    [Serializable]
    internal sealed class GUIControllerExceptionResources : IMessageLocalizer
    {
        /// <summary>
        /// defines the ressource manager
        /// </summary>
        private static ResourceManager _resourceManager =
            new ResourceManager("JaldeMex.CustomerSoftware.SRP.GUI.Controller.Exceptions.GUIControllerException", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Initializes a new instance of the GUIControllerExceptionResources class.
        /// </summary>
        public GUIControllerExceptionResources()
        {
        }

        /// <summary>
        /// Gets strings matching the specified id
        /// </summary>
        /// <param name="id">id of the string</param>
        /// <returns>a string</returns>
        public string GetString(string id)
        {
            return _resourceManager.GetString(id, System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
