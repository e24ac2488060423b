using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    using ElecEqUtils = ElectricalEquipment.Utilities;
    using ElectricalProperties;

    /// <summary>
    /// The fuse combination unit base class.
    /// </summary>
    [Serializable]
    public abstract class FuseCombinationUnit : ElectricalEquipment.Switchgear, ISynchronizedElectricalComponent, ElectricalResources.IIdentifiable
    {
        #region Private Properties

        /// <summary>
        /// When biting a downstream protection devices if temporization and filiation is asked or not
        /// </summary>
        private BooleanElectricalProperty isFiliationAsked;

        /// <summary>
        /// When biting a downstream protection devices if user want to size the fuse by itself or not
        /// </summary>
        private BooleanElectricalProperty isFuseSizedAlone;

        /// <summary>
        /// Fuse Technology used to compute Cet.
        /// </summary>
        private StringCollectionElectricalProperty fuseTechnology;

        /// <summary>
        /// Property to store the type of fusecombination unit.
        /// </summary>
        private StringCollectionElectricalProperty typeOfProperty;

        /// <summary>
        ///  Distance between the origin of the installation and the FuseCombinationUnit = L_o
        /// </summary>
        private DoubleElectricalProperty distanceFromOrigin;

        /// <summary>
        /// The synchronized electrical properties, by key.
        /// </summary>
        private Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;
        #endregion

        #region Constructors

        /// <summary>
        /// initializes a new instance of the <see cref="FuseCombinationUnit"/> class.
        /// </summary>
        protected FuseCombinationUnit()
        {
            var resources = ElecEqUtils.ElectricalEquipmentResources.Instance;
            this.isFiliationAsked = new BooleanElectricalProperty(
                resources, "EC.FCU.ATT.IsFiliationAsked", this.GetType(), this, "IsFiliationAsked");
            this.isFuseSizedAlone = new BooleanElectricalProperty(
                resources, "EC.FCU.ATT.IsFuseSizedAlone", this.GetType(), this, "IsFuseSizedAlone");
            this.typeOfProperty = new StringCollectionElectricalProperty(
                resources, "EC.FCU.ATT.TypeOf", this.GetType(), this, "TypeOf");
            this.fuseTechnology = new StringCollectionElectricalProperty(
                resources, "EC.FCU.ATT.FuseTechnology", this.GetType(), this, "FuseTechnology");
            this.distanceFromOrigin = new DoubleElectricalProperty(
               resources, "EC.FCU.ATT.DistanceFromOrigin", this.GetType(), this, "DistanceFromOrigin");

            //default
            this.DistanceFromOrigin.IsApplicable = false;

            // Runs after the FCU properties above are created, because it adds them to the
            // dictionary by key; it also reads base-class properties, which must already be built.
            this.BuildSynchronizableProperties();
            // Filiation is not applicable by default; it is set after the dictionary is built and
            // is not synchronized.
            this.isFiliationAsked.IsApplicable = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets IsFiliationAsked.
        /// </summary>
        [PastedProperty]
        public BooleanElectricalProperty IsFiliationAsked
        {
            get { return this.isFiliationAsked; }
        }

        /// <summary>
        /// Gets a value indicating whether IsFuseSizedAlone.
        /// </summary>
        [PastedProperty]
        public BooleanElectricalProperty IsFuseSizedAlone
        {
            get { return this.isFuseSizedAlone; }
        }

        /// <summary>
        /// Gets FuseTechnology.
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty FuseTechnology
        {
            get { return this.fuseTechnology; }
        }

        /// <summary>
        /// Gets the type of the component.
        /// Example : "Motorized Air Combination Unit", "Fused MCCB" for French environment
        /// </summary>
        [PastedProperty(CopiedInSwitchComponent = false, PastedPropertyOrder = 110)]
        public StringCollectionElectricalProperty TypeOf
        {
            get { return this.typeOfProperty; }
        }

        /// <summary>
        /// Distance between the origin of the installation and the FuseCombinationUnit = L_o
        /// </summary>
        [PastedProperty(CopiedInSwitchComponent = true)]
        public DoubleElectricalProperty DistanceFromOrigin
        {
            get { return this.distanceFromOrigin; }
            set { this.distanceFromOrigin = value; }
        }

        #endregion

        public void BuildSynchronizableProperties()
        {
            // Rebuilding replaces the whole dictionary. Add throws on a duplicate key, so every
            // property below must have a distinct Key.
            this.synchronizedElectricalProperties =
                new Dictionary<string, ElectricalProperty>();

            this.synchronizedElectricalProperties.Add(
                this.MotorMechanismRequired.Key, this.MotorMechanismRequired);
            this.synchronizedElectricalProperties.Add(
                this.IsWithdrawable.Key, this.IsWithdrawable);
            this.synchronizedElectricalProperties.Add(
                this.HasRcd.Key, this.HasRcd);
            this.synchronizedElectricalProperties.Add(
                this.EarthLeakageClass.Key, this.EarthLeakageClass);
            this.synchronizedElectricalProperties.Add(
                this.EarthLeakageImplementation.Key, this.EarthLeakageImplementation);
            this.synchronizedElectricalProperties.Add(
                this.HasDirectContactProtection.Key, this.HasDirectContactProtection);
            this.synchronizedElectricalProperties.Add(
                this.HasProtectionAgainstFire.Key, this.HasProtectionAgainstFire);
            this.synchronizedElectricalProperties.Add(
                this.IsFuseSizedAlone.Key, this.IsFuseSizedAlone);
            this.synchronizedElectricalProperties.Add(
                this.FuseTechnology.Key, this.FuseTechnology);
            this.synchronizedElectricalProperties.Add(
                this.TypeOf.Key, this.TypeOf);
        }

        public bool IsSynchronized
        {
            get { return true; }
        }

        public ISynchronizedElectricalComponentManager ParentManager { get; set; }

        public Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get { return this.synchronizedElectricalProperties; }
        }

        public Collection<string> SynchronizedNonElectricalProperties
        {
            // Returns null rather than an empty collection, so callers must check for null.
            get { return null; }
        }

        public bool IsModular
        {
            // The unit counts as modular only while CurveType is null or empty.
            get { return string.IsNullOrEmpty(this._curveType); }
        }

        private string _curveType = null;
        public string CurveType { get { return this._curveType; } set { this._curveType = value; } }

        public Guid ExploitationModeIdentifier
        {
            // Always returns the empty Guid.
            get { return Guid.Empty; }
        }

        public void ModifyForKernelProjectDevVersion0X31Compatibity()
        {
            // The cast yields null if this is not an InternationalIec unit, and the next line
            // would then throw.
            InternationalIec.FuseCombinationUnit internationalFcu = this as InternationalIec.FuseCombinationUnit;
            var resources = ElecEqUtils.ElectricalEquipmentResources.Instance;
            internationalFcu.GlobalWantOverloadProtection = new BooleanElectricalProperty(
                resources, "EC.FCU.ATT.GlobalWantOverloadProtection", this.GetType(), this, "GlobalWantOverloadProtection");
            // Starts not applicable; only a FranceNfc unit that has WantOverloadProtection copies
            // its applicability and value below.
            internationalFcu.GlobalWantOverloadProtection.IsApplicable = false;

            if (this is FranceNfc.FuseCombinationUnit)
            {
                FranceNfc.FuseCombinationUnit franceFcu = this as FranceNfc.FuseCombinationUnit;
                if (franceFcu != null && franceFcu.WantOverloadProtection != null)
                {
                    internationalFcu.GlobalWantOverloadProtection.IsApplicable = franceFcu.WantOverloadProtection.IsApplicable;
                    internationalFcu.GlobalWantOverloadProtection.Value = franceFcu.WantOverloadProtection.Value;
                }
            }
        }
        /// <summary>
        /// Only recreates DistanceFromOrigin when older saved data lacks it, so a value that was
        /// saved is never overwritten.
        /// </summary>
        public virtual void ModifyForKernelProjectDevVersion0X33Compatibity()
        {
            var resources = ElecEqUtils.ElectricalEquipmentResources.Instance;
            if (this.DistanceFromOrigin == null)
            {
                this.DistanceFromOrigin = new DoubleElectricalProperty(
                resources, "EC.FCU.ATT.DistanceFromOrigin", this.GetType(), this, "DistanceFromOrigin");
            }
        }
    }
}
