using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{
    /// <summary>
    /// DescriptionsParser class for the single file dealing with the method of installation metadata that should not be edited by the IECCableSizingTest that is used to automatically set the ElectricalEquipmentName property of CableElectricalObject
    /// </summary>    
    [Serializable]
    public class DescriptionsParser
    {
        /// <summary>
        /// Not serialized; loaded again lazily.
        /// </summary>
        [NonSerialized]
        XDocument methodOfInstallationDescription;


        CableMethodOfInstallation ownerMethodOfInstallation;


        #region constructor

        public DescriptionsParser(CableMethodOfInstallation methodOfInstallation)
        {
            ownerMethodOfInstallation = methodOfInstallation;
            GetDocumentIfNeeded();
        }

        private void GetDocumentIfNeeded()
        {
            if (methodOfInstallationDescription == null)
            {
                methodOfInstallationDescription = MethodsOfInstallationFileCache.Instance.FindMethodOfInstallationDescriptionFile();
            }
        }

        static bool DoesContainsPropertyValue(XElement row, ElectricalProperty property)
        {
            string propertyName = GetPropertyName(property);
            // A missing row or column counts as no match instead of throwing.
            if (row == null || (row != null && row.Element(propertyName) == null))
            {
                return false;
            }
            string elementValue = row.Element(propertyName).Value;
            if (property.IsApplicable)
            {
                // Here values are matched ignoring case, unlike the rule-table matching in
                // DependentProperty.
                return elementValue.Equals(property.ReadValue().ToString(), StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                // "NA" itself must match exact case.
                return elementValue.Equals("NA");
            }
        }

        static string GetPropertyName(ElectricalProperty property)
        {
            // The column name is the last dotted segment of the key, for example "A.B.Situation"
            // gives "Situation".
            return property.Key.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries).Last();
        }
        #endregion constructor

        /// <summary>
        /// Updates the description according to the list of properties that come from MOI resource files.
        /// </summary>
        public void UpdateDescription()
        {
            GetDocumentIfNeeded();
            List<string> descriptions = methodOfInstallationDescription.Descendants("Row").Where(row => DoesRowContainsAllDescriptionProperties(row)).Select(row => row.Element(GetPropertyName(ownerMethodOfInstallation.Description)).Value).ToList();
            //may not be deterministic
            if (descriptions.Count > 1)
            {
                descriptions = methodOfInstallationDescription.Descendants("Row").Where(row => DoesRowContainsAllDescriptionAndInstallationProperties(row)).Select(row => row.Element(GetPropertyName(ownerMethodOfInstallation.Description)).Value).ToList();
            }

            if (descriptions.Count == 1)
            {
                ownerMethodOfInstallation.Description.Value = descriptions[0];
                return;
            }
            // Anything but exactly one description throws, so the descriptions file must separate
            // every combination.
            throw MoiParsingException.GetImpossibleToFindDescriptionException(ownerMethodOfInstallation);
        }

        bool DoesRowContainsAllDescriptionProperties(XElement row)
        {
            return DoesContainsPropertyValue(row, ownerMethodOfInstallation.OwnerCable.LiveConductorType) && DoesContainsPropertyValue(row, ownerMethodOfInstallation.SubInstallationSystem) && DoesContainsPropertyValue(row, ownerMethodOfInstallation.InstallationMethodNumber) && DoesContainsPropertyValue(row, ownerMethodOfInstallation.ReferenceMethod);
        }

        bool DoesRowContainsAllDescriptionAndInstallationProperties(XElement row)
        {
            return DoesContainsPropertyValue(row, ownerMethodOfInstallation.OwnerCable.LiveConductorType) && DoesContainsPropertyValue(row, ownerMethodOfInstallation.SubInstallationSystem) && DoesContainsPropertyValue(row, ownerMethodOfInstallation.InstallationMethodNumber) && DoesContainsPropertyValue(row, ownerMethodOfInstallation.ReferenceMethod) && DoesContainsPropertyValue(row, ownerMethodOfInstallation.InstallationSystem);
        }
    }
}
