using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using System.Collections.Specialized;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Base class for fuses
    /// </summary>
    [Serializable]
    public abstract class Fuse : ElectricalComponent, IProtect
    {
        #region Members

        // Electrical Properties
        private FlagsEnumElectricalProperty applicationsProperty;
        /// <summary>
        /// The poles used for detection are kept as an integer collection property.
        /// </summary>
        private IntegerCollectionElectricalProperty detectedPolesProperty;
        // fuse different from PCS56 and PCS35
        private DoubleElectricalProperty inPhaseProperty;
        // the protection functions collection
        private ProtectionFunctionCollection protectionFunctionCollectionItem;
        #endregion Members


        /// <summary>
        /// Initializes a new instance of the <see cref="Fuse"/> class.
        /// </summary>
        protected Fuse()
        {
            // The properties are built before the collection is created. The event handler is
            // attached right after, so every function added later gets this fuse as its owner.
            BuildProperties();

            protectionFunctionCollectionItem = new ProtectionFunctionCollection();
            // Any Add or Replace on the collection routes through the handler below. That keeps
            // each protection function pointing back to this fuse.
            protectionFunctionCollectionItem.CollectionChanged += ProtectionFunctionCollection_CollectionChanged;
        }

        #region Properties

        /// <summary>
        /// The fuse applications (download, Switch-disconnecter, trip)
        /// </summary>
        public FlagsEnumElectricalProperty Applications { get { return applicationsProperty; } }

        /// <summary>
        /// The poles that are used to detect.
        /// </summary>
        /// <value>The detected poles.</value>
        public IntegerCollectionElectricalProperty DetectedPoles { get { return detectedPolesProperty; } }

        /// <summary>
        /// Fuse La Isu is the valu eof the fuse rated 'current (also know as the basic Fuse current)
        /// it's the only isu is used for sizing simulation
        /// </summary>
        public DoubleElectricalProperty InPhase { get { return inPhaseProperty; } }

        /// <summary>
        /// Gets the <see cref="IProtectionFunction"/> which type is Ansi5051.
        /// This should be the only accessor on ProtectionFunctionCollection used by the calculation.
        /// </summary>
        /// <value>The Ansi5051 <see cref="IProtectionFunction"/> item.</value>
        public IProtectionFunction Ansi5051ProtectionFunction { get { return ProtectionFunctionCollection[ProtectionFunctionType.Ansi5051]; } }

        /// <summary>
        /// Gets or sets the IProtect, which is pratically the fuse itself.
        /// </summary>
        /// <value>The IProtect.</value>
        public virtual IProtect IProtect
        {
            // The fuse is its own protection device, so this always returns this instance.
            get { return this; }

            // Assigning another device is rejected with InvalidOperationException, because the
            // fuse cannot delegate its protection.
            set
            {
                // This fuse is the IProtect, so you can't initialize it from a another ...
                throw new InvalidOperationException("The fuse is athe IProtect");
            }
        }

        /// <summary>
        /// Gets or sets the protection function collection.
        /// </summary>
        /// <value>The protection function collection.</value>
        public virtual ProtectionFunctionCollection ProtectionFunctionCollection { get { return protectionFunctionCollectionItem; } }
        #endregion Properties

        #region Private methods

        /// <summary>
        /// Builds the elecctrical properties
        /// </summary>
        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            inPhaseProperty = new DoubleElectricalProperty(resources, "EC.IPR.ATT.InPhase", GetType(), this, "InPhase");
            applicationsProperty = new FlagsEnumElectricalProperty(resources, "EC.IPR.ATT.Applications", GetType(), this, "Applications");
            detectedPolesProperty = new IntegerCollectionElectricalProperty(resources, "EC.IPR.ATT.DetectedPoles", GetType(), this, "DetectedPoles");
        }
        #endregion Private methods

        #region Event handler

        /// <summary>
        /// Handles the CollectionChanged event of the protectionFunctionCollection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void ProtectionFunctionCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // Can happen only via the accessor.
                case NotifyCollectionChangedAction.Add:
                // Replace gets the same treatment as Add, so a swapped-in function is also tied to
                // this fuse. Remove, Move and Reset do nothing, so a removed function keeps its
                // old owner reference.
                case NotifyCollectionChangedAction.Replace:
                    foreach (IProtectionFunction item in e.NewItems)
                    {
                        // Ownership is assigned on every insertion, even if the item already
                        // pointed to another protect device.
                        item.IProtect = this;
                    }
                    break;

            }
        }
        #endregion Event handler
    }
}
