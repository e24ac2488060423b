using System;
using System.Reflection;
using System.Resources;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.Mathematics.Exceptions {
    /// <summary>
    /// MathematicsException resource
    /// </summary>
    [global::System.Serializable()]
    internal sealed class MathematicsExceptionResources {
        private MathematicsExceptionResources() {
        }

        /// <summary>
        /// Returns the localized string with a specified id.
        /// </summary>
        public static string GetString(string id, params string[] parameters) {
            string result = resourceManagerItem.GetString(id, CultureInfo.CurrentUICulture);
            result = string.Format(System.Globalization.CultureInfo.CurrentCulture, result, parameters);
            return result;
        }
        

        /// <summary>
        /// ResourceManager
        /// </summary>
        static ResourceManager resourceManagerItem = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.Mathematics.Exceptions.MathematicsException", System.Reflection.Assembly.GetExecutingAssembly());
    }
}
