using System;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities
{
    /// <summary>
    /// Looks up localized strings in the International IEC resource dictionary and falls back to
    /// the neutral area dictionary.
    /// </summary>
    [Serializable]
    public class InternationalIecDictionaryAccessor : NeutralDictionaryAccessor
    {
        protected InternationalIecDictionaryAccessor()
        {
            this.Dictionary =
                new ResourceManager(
                    "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Dictionary",
                    Assembly.GetExecutingAssembly());
            // Keys missing here are resolved through the neutral accessor set as parent.
            this.ParentRegulationAreaDictionaryAccessor = NeutralDictionaryAccessor.Instance;
        }

        public static InternationalIecDictionaryAccessor Instance
        {
            get { return instanceItem; }
        }

        /// <summary>
        /// The singleton is created when the type initializes, so the neutral Instance must be
        /// available at that point.
        /// </summary>
        private static readonly InternationalIecDictionaryAccessor instanceItem =
            new InternationalIecDictionaryAccessor();
    }
}
