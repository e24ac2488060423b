using System;
using System.ComponentModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// This class is and ENUMERATION (to list all the exploitation
    /// mode associated with the electricsl project).
    /// Often call "ExploitationMode"
    /// </summary>
    [Serializable]
    public class ExploitationMode : IIdentifiable, ElectricalEquipment.ElectricalProperties.IHasElectricalProperty,
                              System.Runtime.Serialization.IDeserializationCallback, System.ComponentModel.INotifyPropertyChanged
    {
        #region Attributes
        private ElectricalEquipment.ElectricalProperties.StringElectricalProperty commentProperty;
        private Guid exploitationModeIdProperty;
        private ElectricalEquipment.ElectricalProperties.StringElectricalProperty nameProperty;
        private int orderPriorityProperty;
        private bool isToCompensate;
        #endregion Attributes

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ExploitationMode()
            : base()
        {
            var resources = ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance;

            // The Id is created once per instance and has no setter, so only deserialization of
            // this field can restore an earlier value.
            exploitationModeIdProperty = Guid.NewGuid();
            nameProperty = new ElectricalEquipment.ElectricalProperties.StringElectricalProperty(resources,
                "EC.EXP.Name", GetType(), this, "");
            commentProperty = new ElectricalEquipment.ElectricalProperties.StringElectricalProperty(resources,
                "EC.EXP.Comment", GetType(), this, "");
            // Going through the property raises PropertyChanged, but no listener can be subscribed
            // yet during construction.
            this.IsToCompensate = false;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public ElectricalEquipment.ElectricalProperties.StringElectricalProperty Name
        {
            get { return nameProperty; }
            // Unlike IsToCompensate, replacing Name or Comment raises no PropertyChanged event.
            set { nameProperty = value; }
        }

        /// <summary>
        /// Gets or sets the Comment
        /// </summary>
        public ElectricalEquipment.ElectricalProperties.StringElectricalProperty Comment
        {
            get { return commentProperty; }
            set { commentProperty = value; }
        }

        /// <summary>
        /// Gets or sets the OrderPriority
        /// </summary>
        public int OrderPriority
        {
            get { return orderPriorityProperty; }
            // No range check is made here; a new mode starts at 0.
            set { orderPriorityProperty = value; }
        }

        /// <summary>
        /// Gets the Id
        /// </summary>
        public System.Guid Id
        {
            get { return exploitationModeIdProperty; }
        }

        /// <summary>
        /// Gets or sets the IsToCompensate
        /// </summary>
        public bool IsToCompensate
        {
            get { return isToCompensate; }
            set
            {
                isToCompensate = value;
                // Raised on every assignment, even when the value does not change.
                this.onPropertyChanged("IsToCompensate");
            }
        }
        #endregion Properties

        #region Events
        /// <summary>
        /// Implements the PropertyChanged event from INotifyPropertyChanged
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Auxiliary function to issue PropertyChanged
        /// events
        /// </summary>
        /// <param name="propertyName"></param>
        private void onPropertyChanged(string propertyName)
        {
            // Copying the handler to a local means a listener that unsubscribes between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Events

        #region Methods
        /// <summary>
        /// Implements the OnDeserialization function from IDeserializationCallback
        /// </summary>
        /// <param name="sender"></param>
        public void OnDeserialization(object sender)
        {
            // The constructor is not run when this object is deserialized, so the resources it
            // passed to both properties are assigned again here from the shared instance.
            // PropertyChanged subscribers are not serialized, so listeners must subscribe again.
            nameProperty.AssemblyResources = ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance;
            commentProperty.AssemblyResources = ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance;
        }
        #endregion

        #region IHasElectricalProperty Members

        /// <summary>
        /// implement IHasElectricalProperty.HasElectricalProperty
        /// </summary>
        public bool HasElectricalProperty
        {
            // Always true for an exploitation mode.
            get { return true; }
        }

        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        bool isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;
        /// <summary>
        /// implements IHasElectricalProperty.IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        /// </summary>
        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get
            {
                return this.isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;
            }
            set
            {
                this.isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value;
            }
        }

        /// <summary>
        /// implements IHasElectricalProperty.CleanAllEvents
        /// </summary>
        public void CleanAllEvents()
        {
            ElectricalEquipment.Utilities.ElectricalPropertyHelper.CleanAllEvents(this);
        }

        #endregion        
    }
}
