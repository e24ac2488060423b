using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities
{
    /// <summary>
    /// Reflection helpers that work on every public ElectricalProperty of a component.
    /// </summary>
    [Serializable]
    public sealed class ElectricalPropertyHelper
    {
        #region CONSTRUCTORS
        private ElectricalPropertyHelper()
        {
        }
        #endregion

        #region METHODS

        public static void CleanAllEvents(IHasElectricalProperty objectO)
        {
            // Removes every subscription on each property, including ones added by other objects.
            ICollection<ElectricalProperty> electricalPropertyCollection = GetElectricalPropertyCollection(objectO);
            foreach (ElectricalProperty electricalPropertyItem in electricalPropertyCollection)
            {
                electricalPropertyItem.DeleteAllEventSubscribtion();
            }
        }

        public static ICollection<ElectricalProperty> GetElectricalPropertyCollection(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.IHasElectricalProperty component)
        {
            ICollection<ElectricalProperty> collection = new Collection<ElectricalProperty>();
            // Reads only public instance properties, so private property fields are skipped.
            foreach (PropertyInfo pi in component.GetType().GetProperties())
            {
                if (typeof(ElectricalProperty).IsAssignableFrom(pi.PropertyType))
                {
                    // A property that returns null is skipped. Two properties that return the same
                    // object add it twice.
                    ElectricalProperty electricalProperty = pi.GetValue(component, null) as ElectricalProperty;
                    if (electricalProperty != null)
                    {
                        collection.Add(electricalProperty);
                    }
                }
            }
            return collection;
        }
        #endregion
    }
}
