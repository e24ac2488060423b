using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	/// <summary>
	/// A capacitor : a passive load that compensates the cosPhi.
	/// </summary>
	[Serializable]
	public abstract class Capacitor : DistributedConstant, IPolaritySource
	{
		/// <summary>
		/// Gets the threshold used to determine which type of capacitor the capacitor is.
		/// </summary>
		public double NatureThreshold { get; private set; }

		/// <summary>
		/// Gets the threholds used to determine which type of capacitor the capacitor is.
		/// </summary>
		public List<CapacitorTypeThreshold> TypeThresholds { get; private set; }

		/// <summary>
		/// Initializes properties
		/// </summary>
		protected internal Capacitor()
		{
			// Every property is created with this instance as owner and the concrete runtime type,
			// so resources resolve per subclass.
			AbstractAssemblyResources ar = ElectricalEquipmentResources.Instance;
			installationType = new StringCollectionElectricalProperty(ar, "EC.CAP.ATT.InstallationType", GetType(), this, "InstallationType");
			cosPhiBeforeCompensation = new DoubleElectricalProperty(ar, "EC.CAP.ATT.CosPhiBeforeCompensation", GetType(), this, "CosPhiBeforeCompensation");
			downstreamReactivePowerToCompensate = new DoubleElectricalProperty(ar, "EC.CAP.ATT.DownstreamReactivePowerToCompensate", GetType(), this, "DownstreamReactivePowerToCompensate");
			upstreamReactivePowerToCompensate = new DoubleElectricalProperty(ar, "EC.CAP.ATT.UpstreamReactivePowerToCompensate", GetType(), this, "UpstreamReactivePowerToCompensate");
			totalReactivePowerToCompensate = new DoubleElectricalProperty(ar, "EC.CAP.ATT.TotalReactivePowerToCompensate", GetType(), this, "TotalReactivePowerToCompensate");
			nature = new StringCollectionElectricalProperty(ar, "EC.CAP.ATT.Nature", GetType(), this, "Nature");
			networkPollution = new DoubleElectricalProperty(ar, "EC.CAP.ATT.NetworkPollution", GetType(), this, "NetworkPollution");
			cosPhiAfterCompensation = new DoubleElectricalProperty(ar, "EC.CAP.ATT.CosPhiAfterCompensation", GetType(), this, "CosPhiAfterCompensation");
			reactivePowerAfterCompensation = new DoubleElectricalProperty(ar, "EC.CAP.ATT.ReactivePowerAfterCompensation", GetType(), this, "ReactivePowerAfterCompensation");
            downstreamActivePowerToCompensate = new DoubleElectricalProperty(ar, "EC.CAP.ATT.DownstreamActivePowerToCompensate", GetType(), this, "DownstreamActivePowerToCompensate");
            // Thresholds are read once, at construction. Objects restored by deserialization keep
            // the values that were saved with them.
            UpdateThresholds();
        }



        /// <summary>
        /// Reads the thresholds used to determine whether a capacitor is fixed or variable.
        /// </summary>
        private void UpdateThresholds()
		{
			// The reader comes from the resources factory, so the thresholds depend on the loaded
			// resource data rather than on values in this class.
			CapacitorReader reader = ElectricalResourcesFactory.CreateCapacitorReader();
			
			//Read the type thresholds
			TypeThresholds = reader.ReadCapacitorTypeThresholds();

			//Read the nature threshold
			NatureThreshold = reader.ReadCapacitorNatureThreshold();
		}

		/// <summary>
		/// Gets the maximum value from all type of capacitor thresholds.
		/// </summary>
		public double MaxTypeThreshold
		{
			get
			{
				// Starting from 0 means an empty list returns 0, and negative thresholds can never
				// be the maximum. For example, thresholds 10, 25 and 15 give 25. TypeThresholds
				// must not be null, or the loop throws.
				double max = 0;
				foreach (CapacitorTypeThreshold t in TypeThresholds)
				{
					// Uses a strict greater-than, so equal thresholds keep the first maximum
					// found. The result is the same in either case.
					if (t.threshold > max)
					{
						max = t.threshold;
					}
				}
				return max;
			}
		}

		#region Electrical properties declaration

		private StringCollectionElectricalProperty installationType;
		private DoubleElectricalProperty cosPhiBeforeCompensation;
		private DoubleElectricalProperty downstreamReactivePowerToCompensate;
		private DoubleElectricalProperty upstreamReactivePowerToCompensate;
        private DoubleElectricalProperty downstreamActivePowerToCompensate;
        private DoubleElectricalProperty totalReactivePowerToCompensate;
        private StringCollectionElectricalProperty nature;
        private DoubleElectricalProperty networkPollution;
        private DoubleElectricalProperty cosPhiAfterCompensation;
        private DoubleElectricalProperty reactivePowerAfterCompensation;
        

		#region Properties
		/// <summary>
		/// Gets the property containing the capacitor installation type, Upstream or Downstream, in one phase or three phases.
		/// </summary>
		[PastedProperty]
		public StringCollectionElectricalProperty InstallationType
		{
			get { return installationType; }
		}

		/// <summary>
		/// Gets the property containing the cosPhi before compensation.
		/// </summary>
		[PastedProperty]
		public DoubleElectricalProperty CosPhiBeforeCompensation
		{
			get { return cosPhiBeforeCompensation; }
		}

		/// <summary>
		/// Gets the property containing the downstream reactive power to compensate.
		/// </summary>
		[PastedProperty]
		public DoubleElectricalProperty DownstreamReactivePowerToCompensate
		{
			get { return downstreamReactivePowerToCompensate; }
		}

		/// <summary>
		/// Gets the property containing the upstream reactive power to compensate.
		/// </summary>
		[PastedProperty]
		public DoubleElectricalProperty UpstreamReactivePowerToCompensate
		{
			get { return upstreamReactivePowerToCompensate; }
		}

        /// <summary>
        /// Gets the property containing the downstream active power to compensate.
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty DownstreamActivePowerToCompensate
        {
            get { return downstreamActivePowerToCompensate; }
        }

        /// <summary>
        /// Gets the property containing the total reactive power to compensate.
        /// </summary>
        [PastedProperty]
		public DoubleElectricalProperty TotalReactivePowerToCompensate
		{
			get { return totalReactivePowerToCompensate; }
		}

		/// <summary>
		/// Gets the property containing the network pollution.
		/// </summary>
		[PastedProperty]
		public DoubleElectricalProperty NetworkPollution
		{
			get { return networkPollution; }
		}

		/// <summary>
		/// Gets the property containing the cosPhi after compensation.
		/// </summary>
		[PastedProperty]
		public DoubleElectricalProperty CosPhiAfterCompensation
		{
			get { return cosPhiAfterCompensation; }
		}

		/// <summary>
		/// Gets the property containing the reactive power after compensation.
		/// </summary>
		public DoubleElectricalProperty ReactivePowerAfterCompensation
		{
			get { return reactivePowerAfterCompensation; }
		}

		/// <summary>
		/// Gets the property containing the capacitor nature: Variable or Fix.
		/// </summary>
		[PastedProperty]
		public StringCollectionElectricalProperty Nature
		{
			get { return nature; }
		}
		#endregion

		#endregion

	}
}
