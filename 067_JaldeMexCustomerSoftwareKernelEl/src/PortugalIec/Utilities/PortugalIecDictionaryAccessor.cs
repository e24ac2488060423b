using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PortugalIec.Utilities
{
    /// <summary>
    /// This is the PortugalIec dictionary. It is a singleton created once on first use of the type.
    /// </summary>
    public class PortugalIecDictionaryAccessor : EuropeCenelecDictionaryAccessor
    {
        #region Fields

        private static readonly PortugalIecDictionaryAccessor instanceItem = new PortugalIecDictionaryAccessor();

        #endregion

        #region Constructors

        protected PortugalIecDictionaryAccessor()
        {
            // The base name must match the embedded resource name, or lookups find nothing.
            Dictionary = new ResourceManager(
                "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PortugalIec.Dictionary",
                Assembly.GetExecutingAssembly());
            // This links to the EuropeCenelec dictionary as its parent.
            ParentRegulationAreaDictionaryAccessor = EuropeCenelecDictionaryAccessor.Instance;
        }

        #endregion


        #region Properties

        public static PortugalIecDictionaryAccessor Instance
        {
            get
            {
                return PortugalIecDictionaryAccessor.instanceItem;
            }
        }

        #endregion
    }
}
