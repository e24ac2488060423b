using System;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Search;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Represent a general asynchronous motor.
    /// </summary>
    [Serializable]
    public abstract class AsynchronousMotor : AbstractPassiveLoad, IContainsMotor, IPolaritySource
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// True if MSW evaluates is unable to find a motor starter with proper voltage drop
        /// when motor is starting.
        /// </summary>
        private bool _startupVoltageDropIsToHigh;

        /// <summary>
        /// Motor sizing uses its own power value, separate from the Pmr selection list.
        /// </summary>
        private DoubleElectricalProperty pmrForMotorstarterSizing;
        private DoubleElectricalProperty iLRDividedByIrProperty;
        private DoubleElectricalProperty iLRProperty;
        private StringCollectionElectricalProperty iLRSubDividedByILRProperty;
        private DoubleElectricalProperty iLRSubProperty;
        private DoubleCollectionElectricalProperty pmrProperty;
        private StringCollectionElectricalProperty startupTypeOfProperty;
        private DoubleElectricalProperty deltaUMaxDemProperty;
        private StringCollectionElectricalProperty _applicationType;

        #endregion PRIVATE FIELDS

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the AsynchronousMotor class.
        /// </summary>
        protected AsynchronousMotor()
            : base()
        {
            // A motor is a load whose impedance is needed, so this is set before the properties
            // are built.
            ImpedanceNeeded = true;
            BuildProperties();
        }

        #endregion CONSTRUCTOR

        #region PROPERTIES

        /// <summary>
        /// Ir at 400V
        /// </summary>
        public double Ir400V { get; set; } = 0.0;

        /// <summary>
        /// Electrical property of the startup type of the motor (eg: TD, TY...)
        /// </summary>
        [PastedProperty()]
        public StringCollectionElectricalProperty StartupTypeOf { get { return startupTypeOfProperty; } } 

        /// <summary>
        /// Application type of VSD
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty ApplicationType { get { return _applicationType; } } 

        /// <summary>
        /// Selection electrical property of the nominal power of a asynchronous definition
        /// </summary>
        [PastedProperty()]
        public DoubleCollectionElectricalProperty Pmr { get { return pmrProperty; } }

        /// <summary>
        ///  Power at electrical power for motor sizing (Pmr)
        /// </summary>
        [PastedProperty()]
        public DoubleElectricalProperty PmrForMotorSizing { get { return pmrForMotorstarterSizing; } } 

        ///<summary>
        /// Ratio between the start-up ILR and the rated Ir
        ///</summary>
        [PastedProperty()]
        public DoubleElectricalProperty ILRDividedByIr { get { return iLRDividedByIrProperty; } }

        /// <summary>
        /// Start-up current ILR 
        /// </summary>
        [PastedProperty()]
        public DoubleElectricalProperty ILR { get { return iLRProperty; } }

        /// <summary>
        ///Option list to determine the ratio between the sub-transient current during start-up and the ratio between the start-up ILR and the rated Ir
        /// </summary>
        [PastedProperty()]
        public StringCollectionElectricalProperty ILRSubDividedByILR { get { return iLRSubDividedByILRProperty; } }

        /// <summary>
        ///ratio between the sub-transient current during start-up and the start-up current 
        /// </summary>
        [PastedProperty()]
        public DoubleElectricalProperty ILRSub { get { return iLRSubProperty; } }

        /// <summary>
        /// Electrical property of the maximum startup voltage drop
        /// </summary>
        [PastedProperty()]
        public DoubleElectricalProperty DeltaUMaxDem { get { return deltaUMaxDemProperty; } }

        /// <summary>
        /// Get a bool value saying if motor startup voltage drop is to high
        /// according starter capacities.
        /// </summary>
        public bool StartupVoltageDropIsToHigh
        {
            get { return _startupVoltageDropIsToHigh; }
            set { _startupVoltageDropIsToHigh = value; }
        }

        /// <summary>
        /// Gets the maximum total startup voltage drop in case of non attendance during the cascade.
        /// </summary>
        public Double MaximumTotalStartupVoltageDrop { get; set; } 

        /// <summary>
        /// Launch Vr for Motor wizard
        /// </summary>
        [PastedProperty()]
        public double MotorStarterWizardLaunchVr { get; set; }

        #endregion PROPERTIES

        #region METHODS

        /// <summary>
        /// Build all properties of an AsynchronousMotor
        /// </summary>
        private void BuildProperties()
        {
            var data = ElectricalEquipmentResources.Instance;

            // Each property is built from the shared resource set with a resource key and the name
            // of the C# property that exposes it, so the key and the name must stay matched.
            startupTypeOfProperty = new StringCollectionElectricalProperty(data, "EC.ASM.ATT.StartupTypeOf", GetType(), this, "StartupTypeOf");
            pmrProperty = new DoubleCollectionElectricalProperty(data, "EC.ASM.ATT.Pmr", GetType(), this, "Pmr");
            iLRDividedByIrProperty = new DoubleElectricalProperty(data, "EC.ASM.ATT.ILRDividedByIr", GetType(), this, "ILRDividedByIr");
            iLRProperty = new DoubleElectricalProperty(data, "EC.ASM.ATT.ILR", GetType(), this, "ILR");
            iLRSubDividedByILRProperty = new StringCollectionElectricalProperty(data, "EC.ASM.ATT.ILRSubDividedByILR", GetType(), this, "ILRSubDividedByILR");
            iLRSubProperty = new DoubleElectricalProperty(data, "EC.ASM.ATT.ILRSub", GetType(), this, "ILRSub");
            deltaUMaxDemProperty = new DoubleElectricalProperty(data, "EC.ASM.ATT.DeltaUMaxDem", GetType(), this, "DeltaUMaxDem");
            pmrForMotorstarterSizing = new DoubleElectricalProperty(data, "EC.ASM.ATT.PmrForMotorstarterSizing", GetType(), this, "PmrForMotorSizing");
            // Pmr is limited to the catalogue power list; 11000 is passed with that list to
            // UpdateAuthorizedValues.
            Pmr.UpdateAuthorizedValues(MotorSearch.Powers, 11000d);
            // ContainsMotor is set from here, so every motor reports that it contains a motor as
            // soon as it is built.
            ContainsMotor.Value = true;
            // Application type uses a VSD resource key, not an ASM one, so it is shared with the
            // variable speed drive resources.
            _applicationType = new StringCollectionElectricalProperty(data, "EC.VSD.ATT.ApplicationType", GetType(), this, "ApplicationType");
        }

        /// <summary>
        /// Calculate the ILR
        /// </summary>
        protected void CalculateILR()
        {
            // ILR is derived and not stored on its own: with a ratio of 6 and Ir of 20 A, ILR is
            // 120 A. Call it again whenever the ratio or Ir changes, or ILR will be out of date.
            ILR.Value = ILRDividedByIr.Value * Ir.Value;
        }

        /// <summary>
        /// Calculated the active power from the power factor, the apparent power and the power percentage
        /// </summary>
        public virtual void CalculatePowerFromVIPowerFactor()
        {
        }

        /// <summary>
        /// calculate the cosPhi from the power electrical property
        /// </summary>
        public void EvaluateCosPhiFromPmr()
        {
            // The power factor follows the selected catalogue power, so call this after Pmr
            // changes.
            CosPhiRated.Value = MotorSearch.GetCosPhiFromPmr(Pmr.Value);
        }

        /// <summary>
        /// Evaluates the Ir from the DB
        /// </summary>
        /// <returns>Ir</returns>
        public double EvaluateIrFromDb()
        {
            double cosPhi, ir400V, efficiency;
            // The lookup is made at 400 V, so the value returned is the catalogue current at 400
            // V, not at the installation voltage.
            if (MotorSearch.GetCosPhiEfficiencyIrFromPmr(Pmr.Value, 400d, out cosPhi, out ir400V, out efficiency))
            {
                return ir400V;
            }

            // 0 means the catalogue has no entry for this Pmr, so callers must treat 0 as no
            // result and not as a real current.
            return 0;
        }

        /// <summary>
        /// Determines the IlrM ratio with the startup type
        /// </summary>
        /// <param name="typeOf"></param>
        /// <returns></returns>
        public static double GetIlrDividedByIrMinimumWithStartupType(MotorBlockStartUpTypeOf typeOf)
        {
            // This gives the lower bound of the allowed ILR/Ir ratio for each startup type; any
            // type not listed falls back to 1.
            switch (typeOf)
            {
                // Direct on line allows a ratio from 4 to 10.
                case MotorBlockStartUpTypeOf.DirectOnLine:
                    return 4d;
                // Star-delta allows a ratio from 1 to 3.
                case MotorBlockStartUpTypeOf.StarDeltaAuto:
                    return 1d;
                // A variable speed drive has both bounds at 1, so the ratio is fixed at 1.
                case MotorBlockStartUpTypeOf.VariableSpeedDrive:
                    return 1d;
                // A soft starter allows a ratio from 3 to 5.
                case MotorBlockStartUpTypeOf.SoftStarter:
                    return 3d;
                default:
                    return 1d;
            }
        }

        /// <summary>
        /// Determines the IlrM ratio with the startup type
        /// </summary>
        /// <param name="typeOf"></param>
        /// <returns></returns>
        public static double GetIlrDividedByIrMaximumWithStartupType(MotorBlockStartUpTypeOf typeOf)
        {
            // This must stay paired with the minimum method above so that the minimum is never
            // greater than the maximum for any startup type.
            switch (typeOf)
            {
                case MotorBlockStartUpTypeOf.DirectOnLine:
                    return 10d;
                case MotorBlockStartUpTypeOf.StarDeltaAuto:
                    return 3d;
                case MotorBlockStartUpTypeOf.VariableSpeedDrive:
                    return 1d;
                case MotorBlockStartUpTypeOf.SoftStarter:
                    return 5d;
                default:
                    return 1d;
            }
        }

        /// <summary>
        /// Intialize application type eppecialy when history cast by line cable available
        /// </summary>
        public void IntializeApplicationType()
        {
            // An object restored from older saved data can come back without this field, since the
            // constructor may not run; this rebuilds it only when it is null.
            if (_applicationType == null)
            {
                var data = ElectricalEquipmentResources.Instance;
                _applicationType = new StringCollectionElectricalProperty(data, "EC.VSD.ATT.ApplicationType", GetType(), this, "ApplicationType");
            }
        }

        /// <summary>
        /// Update Pmr from data
        /// </summary>
        public void UpdatePmrFromDb()
        {
            // A new property is built only to read its default value; the Pmr instance and its
            // allowed values are kept.
            var pmrProperty = new DoubleCollectionElectricalProperty(ElectricalEquipmentResources.Instance, "EC.ASM.ATT.Pmr", GetType(), this, "Pmr");
            Pmr.Value = pmrProperty.DefaultValue;
        }

        /// <summary>
        /// Avoid breaking Kernel 0.401X Compatibility with motor in database before 4OO6 upgrade
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X491Compatibity()
        {
            // This checks the public getter, which returns the same field, so it behaves the same
            // as IntializeApplicationType.
            if (ApplicationType == null)
            {
                var data = ElectricalEquipmentResources.Instance;
                _applicationType = new StringCollectionElectricalProperty(data, "EC.VSD.ATT.ApplicationType", GetType(), this, "ApplicationType");
            }
        }
        #endregion METHODS
    }
}
