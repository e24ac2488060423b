using System;
using System.Security.Permissions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    [Serializable]
    public abstract class BaseProtectionFunction
    {
        /// <summary>
        /// Builds a protection function by type name. settingBehaviour must name a type in this
        /// namespace ending with ProtectionFunction and having a parameterless constructor; if the
        /// type is not found, Type.GetType returns null and Activator throws ArgumentNullException,
        /// which is rethrown.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
        public static IProtectionFunction CreateInstance(string settingBehaviour, double rating)
        {
            try
            {
                IProtectionFunction protectionFunction = (IProtectionFunction)Activator.CreateInstance(Type.GetType("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves." + settingBehaviour + "ProtectionFunction"));
                protectionFunction.Rating = rating;
                return protectionFunction;
            }
            catch (ArgumentNullException)
            {
                throw;
            }
        }
    }
}
