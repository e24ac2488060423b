using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices
{
	/// <summary>
	/// A device owns its components through an observable collection, so subclasses can react to
	/// additions. It also rebuilds its electrical properties after binary deserialization.
	/// </summary>
	[Serializable]
	public abstract class Device : IHasElectricalProperty, IDeserializationCallback
	{
		#region Fields

		private readonly ObservableCollection<ElectricalComponent> electricalComponentCollectionItem;
		private readonly StringCollectionElectricalProperty rangeCodeProperty;
		private StringElectricalProperty designationProperty;

		#endregion

		#region Ctor

		/// <summary>
		/// All property objects are created here, before any subclass constructor runs. Subclasses
		/// can therefore replace Designation but not Range, which is read-only.
		/// </summary>
		protected Device()
		{
			AbstractAssemblyResources resources = ElectricalSolutionResources.Instance;

			rangeCodeProperty = new StringCollectionElectricalProperty(resources, "DVC.DVC.ATT.RangeCode", GetType(), this, "Range");
			designationProperty = new StringElectricalProperty(resources, "DVC.DVC.ATT.Designation", GetType(), this, "Designation");

			// The collection must exist before a subclass constructor subscribes to
			// CollectionChanged.
			electricalComponentCollectionItem = new ObservableCollection<ElectricalComponent>();
		}

        #endregion

		#region Implementation of IHasElectricalProperty


        /// <summary>
        /// Gets a value indicating whether this instance has electrical property.
        /// </summary>
        /// <value><c>true</c> if this instance has electrical property; otherwise, <c>false</c>.</value>
        public bool HasElectricalProperty { get { return true; } }

        /// <summary>
        /// Gets or sets a value indicating whether is test value must be done in each property during coherence check.
        /// </summary>
        /// <value><c>true</c> if is test value must be done in each property during coherence check; otherwise, <c>false</c>.</value>
        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck { get { return false; } set { } }

		#endregion

		#region Methods

		/// <summary>
		/// Cleans all events.
		/// </summary>
		public void CleanAllEvents()
		{
			// Detaches the handlers held by this device's electrical properties, for example
			// before it is discarded.
			ElectricalPropertyHelper.CleanAllEvents(this);
		}

		/// <summary>
        /// Gets the range.
        /// </summary>
        /// <value>The range.</value>
        public StringCollectionElectricalProperty Range { get { return rangeCodeProperty; } }

		/// <summary>
		/// Gets or sets the designation.
		/// </summary>
		/// <value>The designation.</value>
		public StringElectricalProperty Designation { get { return designationProperty; } protected set { designationProperty = value; } }

		/// <summary>
		/// Gets the electrical component collection.
		/// </summary>
		/// <value>The electrical component collection.</value>
		public ObservableCollection<ElectricalComponent> ElectricalComponentCollection { get { return electricalComponentCollectionItem; } }

		#endregion Properties

        #region Method Implementations of OnDeserialization

        /// <summary>
        /// Method is called when an object is deserialized.
        /// </summary>
        /// <param name="sender">The object that initiated the callback. The functionality for this parameter is not currently implemented.</param>
        /// <exception cref="System.Runtime.Serialization.SerializationException">The associated deserialization failed.</exception>        
        public void OnDeserialization(Object sender)
        {
            //After the deserialization, the electricalProperty is null(because the property is non serializable) , 
            // and the linkedElectricalProperty is not null(it is an electricalProperty in place of the electricalProperty , used for serialization only)
            // the linkedElectricalProperty contains the value of the electricalProperty
            foreach (ElectricalProperty ep in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
            {
                // The resources are restored for every property, because they are not carried
                // through serialization.
                ep.AssemblyResources = ElectricalSolutionResources.Instance;

                if (ep.LinkedElectricalProperty != null)
                {
                    // Assigns the property to itself so that its setter runs again on the
                    // deserialized value.
                    ep.LinkedElectricalProperty = ep.LinkedElectricalProperty;
                }
            }
        }

        #endregion

		/// <summary>
		/// Sets the state of the device: in use, no longer sold...
		/// </summary>
		/// <param name="sellBegin">The State sell begin.</param>
		/// <param name="sellEnd">The State sell end.</param>
        /// <returns>A string containing the device status</returns>
        public static String SetDeviceStatus(DateTime sellBegin, DateTime sellEnd)
		{
			
			String status;
			// DateTime.MinValue means "date not set". Both bounds are inclusive and compared with
			// today's date. For example, with a begin of 1 Jan and an end of 31 Dec, both of those
			// days give "InUse".
			if (sellBegin != DateTime.MinValue)
			{
				if (sellEnd != DateTime.MinValue) // si sellBegin et sellEnd sont définis
				{
					if (sellBegin <= DateTime.Today && DateTime.Today <=sellEnd)
						status = "InUse"; //en cours de vente
					else
						status = "NoLongerSell";
				}

				else // si sell begin est défini mais pas sell end
				{
					// Only a start date is set: the device is on sale from that day on. A start
					// date in the future gives "NoLongerSell", not a separate pending state.
					if (sellBegin <= DateTime.Today)
						status = "InUse";
					else
						status = "NoLongerSell";
				}
			}
			else // si sell begin n'est pas défini
			{
				// Only an end date is set: the device is on sale up to and including that day.
				if (sellEnd != DateTime.MinValue)
				{
					if (DateTime.Today<=sellEnd)
						status = "InUse";
					else
						status="NoLongerSell";
				}
				else
					status= "";
			}
			// With neither date set the result is an empty string, not null.
			return status;
		}

        /// <summary>
        /// Adds the component to an electrical component collection.
        /// </summary>
        /// <param name="ec">A electrical component.</param>
        /// <remarks>In this virtual function, the component is added to the electrical component collection. 
        /// However, if you would like to previously decorate some property, this virtual function can be overridden.</remarks>
        public virtual void AddComponentToElectricalComponentCollection(ElectricalComponent ec)
        {   
            // Adding to the collection raises CollectionChanged, which updates the component
            // caches in ProtectionDevice. Overrides should still call this to keep that behaviour.
            electricalComponentCollectionItem.Add(ec);
        }
    }
}
