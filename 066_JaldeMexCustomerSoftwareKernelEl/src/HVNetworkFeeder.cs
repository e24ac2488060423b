using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	[Serializable]
	public abstract class HVNetworkFeeder : NetworkFeeder,
		ISynchronizedElectricalComponent,
		IIdentifiable, IVoltageSource
	{
        
		/// <summary>
		/// BuildProperties must run first. BuildSynchronizableProperties reads the Sk3min, Sk3max,
		/// X1DividedByZ1 and Ik3max properties it creates, and reading their Key would fail on null
		/// fields.
		/// </summary>
		protected HVNetworkFeeder()
		{
            //Building properties
			BuildProperties();
            //Building synchronizable properties
			BuildSynchronizableProperties();            
		}
		        
		#region Equipment properties
        private DoubleElectricalProperty
            sk3maxProperty,
            sk3minProperty;

        private VoltageElectricalProperty
            vrFromTransformerProperty;

        private DoubleElectricalProperty x1DividedByZ1Property;
        
        private IntegerCollectionElectricalProperty frequencyProperty;
        
        /// <summary>
		/// Class property corresponding to X1DividedByZ1.
		/// </summary>
        [PastedProperty]
        public DoubleElectricalProperty X1DividedByZ1
		{
			get
			{
				return x1DividedByZ1Property;
			}
		}
        
        [PastedProperty]
        public DoubleElectricalProperty Sk3min
	    {
		    get
		    {
                return sk3minProperty;
            }
        }
        
        [PastedProperty]
        public DoubleElectricalProperty Sk3max
		{
            get
            {
                return sk3maxProperty;
            }
        }
        
		/// <summary>
		/// Class property corresponding to VrFromTransformer.
		/// </summary>
        public VoltageElectricalProperty VrFromTransformer
		{
			get
			{
                return vrFromTransformerProperty;
			}
        }

        public double R1MaxFromHV
        {
            get
            {
                // R1 is derived from X1, not from Z1, through the R1/X1 ratio. For example, 1.592
                // × 0.1 gives 0.1592.
                return X1MaxFromHV * R1DividedByX1.Value;
            }
        }

        public double X1MaxFromHV
		{
			get
            {
                // X1 = Z1 × (X1/Z1). For example, 1.6 × 0.995 gives 1.592. This is recomputed from
                // the current property values on every read, so nothing is cached.
                return Z1MaxFromHV * X1DividedByZ1.Value;
            }
        }

        public double Z1MaxFromHV
        {
            get
            {
                return CalculateZ1MaxFromHV();
            }
        }

        public double R1MinFromHV
        {
            get
            {
                return X1MinFromHV * R1DividedByX1.Value;
            }
        }

        public double X1MinFromHV
		{
			get
            {
                return Z1MinFromHV * X1DividedByZ1.Value;
            }
        }

        public double Z1MinFromHV
        {
            get
            {
                return CalculateZ1MinFromHV();
            }
        }

        /// <summary>
		/// Class property corresponding to Frequency.
		/// </summary>
        public IntegerCollectionElectricalProperty Frequency
		{
			get
			{
				return frequencyProperty;
			}
		}
       
		#endregion

		private void BuildProperties()
        {
			AbstractAssemblyResources resources=ElectricalEquipmentResources.Instance;

		    sk3minProperty = new DoubleElectricalProperty(resources,
                    "EC.HVNF.ATT.Sk3min", GetType(), this, "Sk3min");

		    sk3maxProperty = new DoubleElectricalProperty(resources,
                    "EC.HVNF.ATT.Sk3max", GetType(), this, "Sk3max");

		    vrFromTransformerProperty = new VoltageElectricalProperty(resources,
				"EC.HVNF.ATT.VrFromTransformer",
				GetType(), this, "VrFromTransformer");
            
		    Ik3max = new DoubleElectricalProperty(resources,
                    "EC.HVNF.ATT.Ik3max", GetType(), this, "Ik3max");

		    // Ik3min and the frequency property are built through these protected methods so that
		    // a derived type can call them again on their own.
		    BuildNonSerializedProperties();            
			BuildNonSerializedFrequecyProperty();

            x1DividedByZ1Property = new DoubleElectricalProperty(resources,
                   "EC.HVNF.ATT.X1DividedByZ1",
                   GetType(), this, "X1DividedByZ1");
        }

        protected void BuildNonSerializedProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            Ik3min = new DoubleElectricalProperty(resources,
                "EC.HVNF.ATT.Ik3min", GetType(), this, "Ik3min");
        }

        protected void BuildNonSerializedFrequecyProperty()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            frequencyProperty = new IntegerCollectionElectricalProperty(resources,
                    "EC.HVNF.ATT.Frequency",
                        GetType(), this, "Frequency");
        }

        public void BuildSynchronizableProperties()
        {
            // Each call replaces the whole dictionary. Dictionary.Add throws on a duplicate key,
            // so every property listed here must have a distinct Key.
            synchronizedElectricalProperties = new Dictionary<string, ElectricalProperty>();            
            synchronizedElectricalProperties.Add(Sk3min.Key, Sk3min);            
            synchronizedElectricalProperties.Add(Sk3max.Key, Sk3max);
            synchronizedElectricalProperties.Add(Vr.Key, Vr);
            synchronizedElectricalProperties.Add(R1DividedByX1.Key, R1DividedByX1);
            synchronizedElectricalProperties.Add(X1DividedByZ1.Key, X1DividedByZ1);
            synchronizedElectricalProperties.Add(CosPhiRated.Key, CosPhiRated);
            synchronizedElectricalProperties.Add(Ik3max.Key, Ik3max);            
        }
        
        #region Validation methods
		/// <summary>
		/// Control that Sk3max >= Sk3min
		/// </summary>
		protected void CheckSk3maxLowerThanSk3min()
		{
			// Equal values are accepted. Only a maximum strictly below the minimum throws, and the
			// message carries both labels and displayed values.
			if (Sk3max.Value < Sk3min.Value)
            {
				throw new ArgumentOutOfRangeException(null,
                    ElectricalEquipmentExceptionResources.GetString(
                    "Equipment.Feeder.Sk3.Error.MaxLowerThanMin",
                    Sk3max.ShortLabel,
                    Sk3max.DisplayedValue,
                    Sk3min.ShortLabel,
                    Sk3min.DisplayedValue));
			}			
        }
        #endregion

        /// <summary>
        /// Z1 = Vr² / Sk3. The minimum impedance divides by the maximum short-circuit power,
        /// because stronger supplies have lower impedance. For example, Vr 20,000 and Sk3max
        /// 500,000,000 give 400,000,000 / 500,000,000 = 0.8.
        /// </summary>
        public double CalculateZ1MinFromHV()
        {
            return
                Math.Pow(Vr.Value, 2.0) / Sk3max.Value;
        }

        /// <summary>
        /// The maximum impedance divides by Sk3min. With the same Vr 20,000 and Sk3min 250,000,000,
        /// Z1Max is 1.6, double Z1Min.
        /// </summary>
        public double CalculateZ1MaxFromHV()
        {
            return
                Math.Pow(Vr.Value, 2.0) / Sk3min.Value;
        }

        #region ISynchronizedElectricalComponent

        public bool IsSynchronized
        {
            // This feeder always reports itself as synchronized.
            get { return true; }
        }

        private ISynchronizedElectricalComponentManager parentManager;
        public ISynchronizedElectricalComponentManager ParentManager
        {
            get
            {
                return parentManager;
            }
            set
            {
                parentManager = value;
            }
        }

        private Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;
        public Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get
            {
                return synchronizedElectricalProperties;
            }
        }

        public Collection<string> SynchronizedNonElectricalProperties
        {
            // No non-electrical properties are synchronized. Callers get null here, not an empty
            // collection.
            get { return null; }
        }

        public Guid ExploitationModeIdentifier
        {
            // Guid.Empty is always returned as the exploitation mode identifier.
            get { return System.Guid.Empty; }
        }
        #endregion
    }
}
