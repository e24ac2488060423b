using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{   
    /// <summary>
    /// Plain serializable snapshot of the method-of-installation choices, with no validation or
    /// links to rule tables, so any value may be stored.
    /// </summary>
    [Serializable]
    public class MethodOfInstallationWishes
    {
        /// <summary>
        /// Count of extra circuits touching this one; nothing here rejects negative values.
        /// </summary>
        int additionalTouchingCircuitsNumberOfProperty;
        double ambientTemperatureAirProperty;
        double ambientTemperatureGroundProperty;
        string arrangementTouchingCircuitProperty;
        string descriptionProperty;
        double groundThermalResistivityProperty;
        /// <summary>
        /// Kept as text, like the other identifiers, so it can be compared directly with the text
        /// of XML rows.
        /// </summary>
        string installationMethodNumber;
        string installationProperty;
        int numberOfTrays;
        string referenceMethod;
        string situationProperty;
        string subInstallationSystemProperty;

        public int AdditionalTouchingCircuitsNumberOfProperty
        {
            get { return additionalTouchingCircuitsNumberOfProperty; }
            set { additionalTouchingCircuitsNumberOfProperty = value; }
        }

        public double AmbientTemperatureAirProperty
        {
            get { return ambientTemperatureAirProperty; }
            set { ambientTemperatureAirProperty = value; }
        }

        public double AmbientTemperatureGroundProperty
        {
            get { return ambientTemperatureGroundProperty; }
            set { ambientTemperatureGroundProperty = value; }
        }

        public string ArrangementTouchingCircuitProperty
        {
            get { return arrangementTouchingCircuitProperty; }
            set { arrangementTouchingCircuitProperty = value; }
        }

        public string DescriptionProperty
        {
            get { return descriptionProperty; }
            set { descriptionProperty = value; }
        }

        public double GroundThermalResistivityProperty
        {
            get { return groundThermalResistivityProperty; }
            set { groundThermalResistivityProperty = value; }
        }

        public string InstallationMethodNumber
        {
            get { return installationMethodNumber; }
            set { installationMethodNumber = value; }
        }

        public string InstallationProperty
        {
            get { return installationProperty; }
            set { installationProperty = value; }
        }

        public int NumberOfTrays
        {
            get { return numberOfTrays; }
            set { numberOfTrays = value; }
        }

        public string ReferenceMethod
        {
            get { return referenceMethod; }
            set { referenceMethod = value; }
        }

        public string SituationProperty
        {
            get { return situationProperty; }
            set { situationProperty = value; }
        }

        public string SubInstallationSystemProperty
        {
            get { return subInstallationSystemProperty; }
            set { subInstallationSystemProperty = value; }
        }
        /// <summary>
        /// Defaults to true, so a fresh snapshot counts as applicable until a caller clears it.
        /// </summary>
        bool isApplicable = true;

        public bool IsApplicable
        {
            get { return isApplicable; }
            set { isApplicable = value; }
        }
    }
}
