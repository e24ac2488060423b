namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
	
	/// <summary>
	/// Defines the base type of protective devices (electronic and thermal magnetic).
	/// </summary>
    [Serializable]
    public abstract class TripUnit : ElectricalComponent, IProtect
    {
        /// <summary>
        /// Protection function values stored in the trip unit.
        /// </summary>
        private ProtectionFunctionCollection protectionFunctionCollectionItem;

        /// <summary>
        /// Represents the inphase electrical property.
        /// </summary>
        private DoubleElectricalProperty inPhaseProperty;

        /// <summary>
        /// Represents the applications electrical property.
        /// </summary>
        private FlagsEnumElectricalProperty applicationsProperty;

        /// <summary>
        /// Represents the detected poles electrical property.
        /// </summary>
        private IntegerCollectionElectricalProperty detectedPolesProperty;

        /// <summary>
        /// Initializes a new instance of the <see cref="TripUnit"/> class.
        /// </summary>
        protected TripUnit()
        {
            AbstractAssemblyResources equipmentResources = ElectricalEquipmentResources.Instance;

            this.inPhaseProperty = new DoubleElectricalProperty(
                equipmentResources,
                "EC.IPR.ATT.InPhase",
                this.GetType(),
                this,
                "InPhase");

            this.applicationsProperty = new FlagsEnumElectricalProperty(
                equipmentResources,
                "EC.IPR.ATT.Applications",
                this.GetType(),
                this,
                "Applications");

            this.detectedPolesProperty = new IntegerCollectionElectricalProperty(
                equipmentResources,
                "EC.IPR.ATT.DetectedPoles",
                this.GetType(),
                this,
                "DetectedPoles");
            
            // Created here rather than passed in, so the handler below sees every function added
            // from now on.
            this.protectionFunctionCollectionItem = new ProtectionFunctionCollection();
            // Subscribed in the constructor so that every function added later gets this trip unit
            // as its owner.
            this.ProtectionFunctionCollection.CollectionChanged += 
                new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.ProtectionFunctionCollection_CollectionChanged);
        }

        /// <summary>
        /// Gets the protection function collection for protective devices.
        /// </summary>
        /// <value>The protection function collection for protective devices</value>
        public ProtectionFunctionCollection ProtectionFunctionCollection
        {
            get
            {
                return this.protectionFunctionCollectionItem;
            }
        }        

        /// <summary>
        /// Gets the applications flags electrical property.
        /// </summary>
        /// <value>The applications flags electrical property.</value>
        public FlagsEnumElectricalProperty Applications
        {
            get { return this.applicationsProperty; }
        }

        /// <summary>
        /// Gets the detected polarisations.
        /// </summary>
        /// <value>The detected polarisations.</value>
        public IntegerCollectionElectricalProperty DetectedPoles
        {
            get { return this.detectedPolesProperty; }
        }

        /// <summary>
        /// Gets the ANSI 50/51 value.
        /// </summary>
        /// <value>The IInPhase value.</value>
        public DoubleElectricalProperty InPhase
        {
            get
            {
                return this.inPhaseProperty;
            }
        }

        /// <summary>
        /// Gets the protective element curve of ANSI 50/51.
        /// </summary>
        /// <value>The protective element curve.</value>
        public IProtectionFunction Ansi5051ProtectionFunction
        {
            get
            {
                // Depends on how the collection's indexer behaves when no ANSI 50/51 function is
                // present.
                return this.ProtectionFunctionCollection[ProtectionFunctionType.Ansi_50_51];
            }
        }

        /// <summary>
        /// Protection functions the collection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void ProtectionFunctionCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace are handled. Removed functions keep their reference to this
            // trip unit, and a Reset adds nothing.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    // If an item in NewItems is not an IProtectionFunction, the foreach cast
                    // throws InvalidCastException.
                    foreach (IProtectionFunction protectionFunction in e.NewItems)
                    {    
                        protectionFunction.IProtect = this;
                    }
                    
                    break;
            }
        }

        #region Methods

        /// <summary>
        /// Sets the application type list.
        /// </summary>
        /// <param name="applicationTypeCodes">The application Type list codes.</param>
        public void SetApplicationTypeList(int applicationTypeCodes)
        {            
            // AddValues is used, so names are added to the existing flags and flags already set
            // are never cleared here.
            this.Applications.AddValues(GetApplicationTypeList(applicationTypeCodes));
        }

        /// <summary>
        /// Gets the application type list.
        /// </summary>
        /// <param name="applicationFlags">The applications block codes.</param>
        /// <returns>Returns an array of string that correspond to the IProtectApplication.</returns>
        private static string[] GetApplicationTypeList(int applicationFlags)
        {
            // Each bit that is set in applicationFlags adds one enum name, in a fixed order. Zero
            // gives an empty array, and bits with no matching test below are ignored.
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
            if ((applicationFlags & (int)IProtectApplication.Line) != 0)
            {
                result.Add(IProtectApplication.Line.ToString());
            }

            if ((applicationFlags & (int)IProtectApplication.Capacitor) != 0)
            {
                result.Add(IProtectApplication.Capacitor.ToString());
            }

            if ((applicationFlags & (int)IProtectApplication.Motor) != 0)
            {
                result.Add(IProtectApplication.Motor.ToString());
            }

            if ((applicationFlags & (int)IProtectApplication.Distributiontransformer) != 0)
            {
                result.Add(IProtectApplication.Distributiontransformer.ToString());
            }

            if ((applicationFlags & (int)IProtectApplication.Generator) != 0)
            {
                result.Add(IProtectApplication.Generator.ToString());
            }

            if ((applicationFlags & (int)IProtectApplication.Busbar) != 0)
            {
                result.Add(IProtectApplication.Busbar.ToString());
            }

            if ((applicationFlags & (int)IProtectApplication.Cable) != 0)
            {
                result.Add(IProtectApplication.Cable.ToString());
            }

            if ((applicationFlags & (int)IProtectApplication.Main) != 0)
            {
                result.Add(IProtectApplication.Main.ToString());
            }

            if ((applicationFlags & (int)IProtectApplication.Autotransformerprimarywinding) != 0)
            {
                result.Add(IProtectApplication.Autotransformerprimarywinding.ToString());
            }

            if ((applicationFlags & (int)IProtectApplication.Possiblebrokenlineordevicedetection) != 0)
            {
                result.Add(IProtectApplication.Possiblebrokenlineordevicedetection.ToString());
            }

            if ((applicationFlags & (int)IProtectApplication.Frequencyprotection) != 0)
            {
                result.Add(IProtectApplication.Frequencyprotection.ToString());
            }

            // For example, if the Line and Motor bits are set, the result is {"Line", "Motor"}.
            return result.ToArray();
        }
        #endregion
    }
}
