using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities
{
    /// <summary>
    /// Provides easy access on resources dictionary of the EuropeCenelec project
    /// </summary>
    public class EuropeCenelecDictionaryAccessor : InternationalIecDictionaryAccessor
    {
        /// <summary>
        /// Protected so that only the static Instance, or a subclass, creates an accessor.
        /// </summary>
        protected EuropeCenelecDictionaryAccessor() : base()
        {            
            // create resource manager of the current project          
            Dictionary = new ResourceManager(
                    "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Dictionary",
                    Assembly.GetExecutingAssembly());

            // Lookups not found in this project's dictionary fall back to the IEC accessor.
            ParentRegulationAreaDictionaryAccessor = InternationalIecDictionaryAccessor.Instance;
        }

        /// <summary>
        /// Created eagerly when the type is first used, so the IEC parent Instance is already built
        /// when this constructor reads it.
        /// </summary>
        private static readonly EuropeCenelecDictionaryAccessor instanceItem = new EuropeCenelecDictionaryAccessor();
        public static EuropeCenelecDictionaryAccessor Instance
        {
            get
            {
                return instanceItem;
            }
        }
    }
}
