using System;
using System.Collections.Specialized;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices
{
	/// <summary>
	/// A protection device caches its breaker, fuse, trip unit and IProtect components. The caches
	/// fill either from collection events or lazily on first read.
	/// </summary>
	[Serializable]
	public abstract class ProtectionDevice : Device
	{
		#region Fields

		private CircuitBreaker circuitBreakerItem;
		private FuseCombinationUnit fuseCombinationUnitItem;
		private IProtect iProtectComponentItem;
        private TripUnit tripUnitItem;
        private TripUnit thermalRelayItem;
        private double voltageMaxItem;
        private double voltageMinItem;

		#endregion

        public TripUnit ThermalRelayItem
        {
            get { return thermalRelayItem; }
            set { thermalRelayItem = value; }
        }
		#region Ctor

		protected ProtectionDevice()
		{
			// The constructor subscribes so that components added later refresh the caches
			// immediately.
			ElectricalComponentCollection.CollectionChanged += ElectricalComponentCollection_CollectionChanged;
		}

        #endregion

        #region Properties
		/// <summary>
		/// Gets the IProtect component.
		/// </summary>
		/// <value>The IProtect component.</value>
		public IProtect IProtectComponent
		{
			get
			{
				// The lazy scan keeps the last IProtect in the collection, as the event handler
				// keeps the most recently added one.
				if (iProtectComponentItem == null)
				{
                    // The electricalComponentCollectionItem may contain zero or several IProtect components.
                    // But, the last IProtect component is the right one.
                    // The database makes arrive first the TripUnit component, and then the CircuitBreaker component
                    // which are all 2 protections. Now, the right one (because of its currentInMaxSensorCode and currentInSensorCode)
                    // is the CircuitBreaker.
                    for (int i = ElectricalComponentCollection.Count - 1; i >= 0; i--)
                    {
                        // This check stops the scan from overwriting an IProtect once one has been
                        // found.
                        if (iProtectComponentItem == null)
                        {
                            iProtectComponentItem = ElectricalComponentCollection[i] as IProtect;
                        }
                    }
				}
				return iProtectComponentItem;
			}
		}

		/// <summary>
		/// Gets the circuit breaker component.
		/// </summary>
		/// <value>The circuit breaker component.</value>
		public CircuitBreaker CircuitBreakerComponent
		{
			get
			{
				// A null cache triggers a fresh scan on each read until a CircuitBreaker is
				// present. An empty collection returns null.
				if (circuitBreakerItem == null)
				{
					// Of several breakers, the first in the collection wins here. A breaker added
					// later through the event still replaces the cached one.
					for (int i = 0; i < ElectricalComponentCollection.Count; i++)
					{
						if (ElectricalComponentCollection[i] is CircuitBreaker)
						{
							circuitBreakerItem = ElectricalComponentCollection[i] as CircuitBreaker;
							break;
						}
					}
				}
				return circuitBreakerItem;
			}
		}

		/// <summary>
		/// Gets the fuse combination unit component.
		/// </summary>
		/// <value>The fuse combination unit component.</value>
		public FuseCombinationUnit FuseCombinationUnitComponent
		{
			get
			{
				if (fuseCombinationUnitItem == null)
				{
					for (int i = 0; i < ElectricalComponentCollection.Count; i++)
					{
						if (ElectricalComponentCollection[i] is FuseCombinationUnit)
						{
							fuseCombinationUnitItem = ElectricalComponentCollection[i] as FuseCombinationUnit;
							break;
						}
					}
				}
				return fuseCombinationUnitItem;
			}
		}

		/// <summary>
		/// Gets the trip unit component.
		/// </summary>
		/// <value>The trip unit component.</value>
		public TripUnit TripUnitComponent
		{
			get
			{
				if (tripUnitItem == null)
				{
					for (int i = 0; i < ElectricalComponentCollection.Count; i++)
					{
						if (ElectricalComponentCollection[i] is TripUnit)
						{
							tripUnitItem = ElectricalComponentCollection[i] as TripUnit;
							break;
						}
					}
				}
				return tripUnitItem;
			}
		}

        /// <summary>
        /// Gets or sets the voltage min.
        /// </summary>
        /// <value>The voltage min.</value>
        public double VoltageMin { get { return voltageMinItem; } set { voltageMinItem = value; } }

        /// <summary>
        /// Gets or sets the voltage max.
        /// </summary>
        /// <value>The voltage max.</value>
        public double VoltageMax { get { return voltageMaxItem; } set { voltageMaxItem = value; } }
        #endregion

		#region Event Handling Methods

		/// <summary>
		/// When a new one is added, the new one replaces the old one.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">The arguments passed by the event.</param>
		private void ElectricalComponentCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Add and Replace update the caches. Other actions leave the cached components
			// unchanged.
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
				case NotifyCollectionChangedAction.Replace:
					foreach (ElectricalComponent newItem in e.NewItems)
					{
						// Breakers and fuse units are only cached when they also implement IBreak.
						if (newItem is IBreak) // just Circuit Breaker, FuseCombination and Switchboard can break.
						{
							CircuitBreaker cb = newItem as CircuitBreaker;
							if (cb != null)
								circuitBreakerItem = cb;

							FuseCombinationUnit fuc = newItem as FuseCombinationUnit;
							if (fuc != null)
								fuseCombinationUnitItem = fuc;
						}

						// The IProtect cache is updated independently of IBreak, so the last item
						// added that implements IProtect always becomes the cached one.
						IProtect p = newItem as IProtect;
						if (p != null)
							iProtectComponentItem = p;
					}
					break;
			}
		}
		#endregion
	}
}
