using System;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
    {
    /// <summary>
    /// Settings concerning cable I2t
    /// </summary>
    [Serializable]  //Backup
   public class CableSettings : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.IHasElectricalProperty
    {
        /// <summary>
        /// Indicates if test value must be done in each property during coherence check.
        /// </summary>
        bool isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = false;

        /// <summary>
        /// Both fields are typed DoubleElectricalProperty, but BuildProperties stores collection
        /// properties in them through the setters.
        /// </summary>
        DoubleElectricalProperty kProperty;
        DoubleElectricalProperty sProperty;

        public string Name { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public CableSettings()
        {            
            BuildProperties();
        }
        
        /// <summary>
        /// Properties instanciation
        /// </summary>
        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            // Public setters let callers replace K and S after construction, which bypasses the
            // instances built here.
            this.K = new DoubleCollectionElectricalProperty(resources, "MAS.CBS.ATT.K", this.GetType(), this, "K");
            this.S = new DoubleCollectionElectricalProperty(resources, "MAS.CBS.ATT.S", this.GetType(), this, "S");
        }

        /// <summary>
        /// Computed property K * S * K * S
        /// </summary>
        public double K2S2
        {
            // S is scaled by 1000 before squaring; for example K 115 and S 0.0025 give 115² × 2.5²
            // = 82656.25.
            get { return (this.K.Value * this.K.Value) * (this.S.Value * 1000.0) * (this.S.Value * 1000.0); }
        }

        /// <summary>
        /// Indicates if the current instance contains one or more electrical properties or belongs to another object that contains at least one electrical property.
        /// </summary>
        public bool HasElectricalProperty
        {
            // Always true, so this object is always handled as a holder of electrical properties.
            get { return true; }
        }

        /// <summary>
        /// indicates if test value must be done in each property during coherence check
        /// </summary>
        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get { return this.isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck; }
            set { this.isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value; }
        }

        /// <summary>
        /// Clean all event added on electrical properties.
        /// </summary>
        public void CleanAllEvents()
        {
            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities.ElectricalPropertyHelper.CleanAllEvents(this);
        }
      
        /// <summary>
        /// Property K
        /// </summary>
        public DoubleElectricalProperty K
        {
            get { return kProperty; }
            set { kProperty = value; }
        }

        /// <summary>
        /// Property S
        /// </summary>
        public DoubleElectricalProperty S
        {
            get { return sProperty; }
            set { sProperty = value; }
        }
    }
}
