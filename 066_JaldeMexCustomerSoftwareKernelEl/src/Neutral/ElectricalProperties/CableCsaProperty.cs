using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Search;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.ElectricalProperties
{
    [Serializable]
    public class CableCsaProperty : DoubleCollectionElectricalProperty
    {
        public CableCsaProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
            :  base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
        }

        /// <summary>
        /// Method called when the primitive electrical property is loaded.
        /// Used by the child class if they needed a particular behavior at the loading.
        /// </summary>
        protected override void Load(Type type)
        {
            base.Load(type);
            CheckXmlSettings();
        }

        /// <summary>
        /// Check Xml settings according to the units in DB
        /// </summary>
        private void CheckXmlSettings()
        {
            var offerSections = CableSearch.OfferSectionsAvaibleInDb;

            List<double> filteredSections = new List<double>();
            foreach (double item in AvailableValues)
            {
                // Scales by 1e6 to the units of the offer list and rounds to one decimal, so
                // floating noise does not defeat the lookup. For example, 2.5e-06 gives 2.5.
                double itemValue = Math.Round(item / 1e-06, 1);
                if (offerSections.Contains(itemValue))
                {
                    // Converted back by dividing by 1e6, so 2.5 becomes 2.5e-06 again.
                    filteredSections.Add(itemValue / 1e06);
                }
                else
                {
                    Log4NetLogger.Info(GetType(), Key + " xmlSection: " + item + " not found in offer section and will not be presented for the user ");
                }
            }
            // If no section survives, the authorized list is empty and the value becomes zero.
            double newValue = 0;

            if (filteredSections.Count > 0)
            {
                // This is an exact comparison. A stored value that differs from the rounded one in
                // its last bits is replaced by the first section.
                newValue = filteredSections.Contains(this.Value) ? this.Value : filteredSections[0];
            }

            UpdateAuthorizedValues(filteredSections, newValue);
        }
    }
}
