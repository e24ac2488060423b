using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using System;
using System.Collections.Generic;
using System.Linq;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions 
{
    /// <summary>
    /// Plain data record for one motor-starter candidate. Most ids and numbers start at -1, so a
    /// value of -1 means it has not been set.
    /// </summary>
    public class MotorStarterData
    {
        int _motorStarterId = -1;
        int _cBreakerRangeId = -1;
        int _cBreakerId = -1;
        int _cbTripUnitId = -1;
        int _contactorId = -1;
        int _thermalRelayId = -1;
        int _softStarterId = -1;
        TripUnitThermalOverloadClass _motorSarterThermalRelayStartClass;
        /// <summary>
        /// The defaults AppType3 and Has apply until they are set otherwise. Unlike the numeric
        /// fields, these enums have no "unset" value.
        /// </summary>
        VariableSpeedDrivePermissibleTransient0vertorque _permissibleTransientOvertorque = VariableSpeedDrivePermissibleTransient0vertorque.AppType3;
        string _iP;
        /// <summary>
        /// A power of -1 means the power has not been set, so it must not be read as a real rating.
        /// </summary>
        double _motorPower = -1;
        int _fuseId = -1;
        int _variableSpeedDriveId = -1;
        string _variableSpeedDriveDesignation;
        PolarityEnumeration _variableSpeedDrivePoles;
        VariableSpeedDriveLineInductor _variableSpeedDriveHasLineInductor = VariableSpeedDriveLineInductor.Has;
        double _variableSpeedDriveIscMax = -1;
        double _variableSpeedDriveIscMaxWithInductor = -1;
        double _variableSpeedDriveTransientOvertorque = -1;
        double _variableSpeedDriveInMax = -1;
        double _variableSpeedDriveITransientMax = -1;
        double _variableSpeedDriveLoses = -1;
        string _variableSpeedDriveCsaMaxDownstream;
        string _VSDAppType;

        public int MotorStarterId
        {
            get { return _motorStarterId; }
            set { _motorStarterId = value; }

        }

        public int CBreakerRangeId
        {
            get { return _cBreakerRangeId; }
            set { _cBreakerRangeId = value; }
        }

        public int CBreakerId
        {
            get { return _cBreakerId; }
            set { _cBreakerId = value; }
        }

        public int CbTripUnitId
        {
            get { return _cbTripUnitId; }
            set { _cbTripUnitId = value; }
        }

        public int ContactorId
        {
            get { return _contactorId; }
            set { _contactorId = value; }
        }

        public int ThermalRelayId
        {
            get { return _thermalRelayId; }
            set { _thermalRelayId = value; }
        }

        public int SoftStarterId
        {
            get { return _softStarterId; }
            set { _softStarterId = value; }
        }

        public TripUnitThermalOverloadClass MotorSarterThermalRelayStartClass
        {
            get { return _motorSarterThermalRelayStartClass; }
            set { _motorSarterThermalRelayStartClass = value; }
        }

        public VariableSpeedDrivePermissibleTransient0vertorque PermissibleTransientOvertorque
        {
            get { return _permissibleTransientOvertorque; }
            set { _permissibleTransientOvertorque = value; }
        }

        public string IP
        {
            get { return _iP; }
            set { _iP = value; }
        }

        public double MotorPower
        {
            get { return _motorPower; }
            set { _motorPower = value; }
        }

        public int FuseId
        {
            get { return _fuseId; }
            set { _fuseId = value; }
        }

        public int VariableSpeedDriveId
        {
            get { return _variableSpeedDriveId; }
            set { _variableSpeedDriveId = value; }
        }

        public string VariableSpeedDriveDesignation
        {
            get { return _variableSpeedDriveDesignation; }
            set { _variableSpeedDriveDesignation = value; }
        }

        public PolarityEnumeration VariableSpeedDrivePoles
        {
            get { return _variableSpeedDrivePoles; }
            set { _variableSpeedDrivePoles = value; }
        }

        public VariableSpeedDriveLineInductor VariableSpeedDriveHasLineInductor
        {
            get { return _variableSpeedDriveHasLineInductor; }
            set { _variableSpeedDriveHasLineInductor = value; }
        }

        public double VariableSpeedDriveIscMax
        {
            get { return _variableSpeedDriveIscMax; }
            set { _variableSpeedDriveIscMax = value; }
        }

        public double VariableSpeedDriveIscMaxWithInductor
        {
            get { return _variableSpeedDriveIscMaxWithInductor; }
            set { _variableSpeedDriveIscMaxWithInductor = value; }
        }

        public double VariableSpeedDriveTransientOvertorque
        {
            get { return _variableSpeedDriveTransientOvertorque; }
            set { _variableSpeedDriveTransientOvertorque = value; }
        }
        public double VariableSpeedDriveInMax
        {
            get { return _variableSpeedDriveInMax; }
            set { _variableSpeedDriveInMax = value; }
        }

        public double VariableSpeedDriveITransientMax
        {
            get { return _variableSpeedDriveITransientMax; }
            set { _variableSpeedDriveITransientMax = value; }
        }

        public double VariableSpeedDriveLoses
        {
            get { return _variableSpeedDriveLoses; }
            set { _variableSpeedDriveLoses = value; }
        }

        public string VariableSpeedDriveCsaMaxDownstream
        {
            get { return _variableSpeedDriveCsaMaxDownstream; }
            set { _variableSpeedDriveCsaMaxDownstream = value; }
        }

        public string VSDAppType
        {
            get { return _VSDAppType; }
            set { _VSDAppType = value; }
        }
    }

    public class MotorStarterDataList : List<MotorStarterData>
    { }

    /// <summary>
    /// One row of the application-type table for variable-speed drives. It holds voltage and power
    /// bounds with proposed values, all stored as given and with no checks.
    /// </summary>
    public class VSDApplicationType
    {
        Double voltageMin;
        Double voltageMax;
        Double motorPowerMax;
        Double motorPowerMin;
        String proposedIPs;
        String permissibleTransient0vertorque;
        String appType;
        String proposedVSD;
        String alternateVSD;

        public String AppType
        {
            get
            {
                return appType;
            }
            set
            {
                appType = value;
            }
        }
        
        public Double VoltageMin
        {
            get
            {
                return voltageMin;
            }
            set
            {
                voltageMin = value;
            }
        }
        
        public Double VoltageMax
        {
            get
            {
                return voltageMax;
            }
            set
            {
                voltageMax = value;
            }
        }

        public Double MotorPowerMin
        {
            get
            {
                return motorPowerMin;
            }
            set
            {
                motorPowerMin = value;
            }
        }

        public Double MotorPowerMax
        {
            get
            {
                return motorPowerMax;
            }
            set
            {
                motorPowerMax = value;
            }
        }

        public String ProposedIPs
        {
            get
            {
                return proposedIPs;
            }
            set
            {
                proposedIPs = value;
            }
        }
        
        public String PermissibleTransient0vertorque
        {
            get
            {
                return permissibleTransient0vertorque;
            }
            set
            {
                permissibleTransient0vertorque = value;
            }
        }

        public String ProposedVSD
        {
            get
            {
                return proposedVSD;
            }
            set
            {
                proposedVSD = value;
            }
        }

        public String AlternateVSD
        {
            get
            {
                return alternateVSD;
            }
            set
            {
                alternateVSD = value;
            }
        }
    }


    /// <summary>
    /// Groups the component sizing results of one motor starter. The data list and the solution
    /// groups are not serialized, so both come back null after deserialization.
    /// </summary>
    [Serializable]
    public class MotorStarterSizingResultGroup
    {
        #region Attributes

        private ContactorSizingResult contactorSizingResultProperty;
        private ThermalRelaySizingResult thermalRelaySizingResultProperty;
        private VariableSpeedDriveSizingResult variableSpeedDriveSizingResultProperty;
        private SoftStarterSizingResult softStarterSizingResultProperty;
        private double _relayCurrentSetting;
        private double _motorIr;
        [NonSerialized] 
        private MotorStarterDataList sizingMotorStarterDataListProperty;
        [NonSerialized]
        private List<MotorStarterSolutionGroup> _solutionGroupListProperty = null;


        #endregion
        #region Properties
        /// <summary>
        /// Access to the contactor sizing result.
        /// </summary>
        public ContactorSizingResult MotorStarterContactorSizingResult
        {
            get { return contactorSizingResultProperty; }
            set { contactorSizingResultProperty = value;}
        }

        /// <summary>
        /// Access to thermalRelay sizing result.
        /// </summary>
        public ThermalRelaySizingResult MotorStarterThermalRelaySizingResult
        {
            get { return thermalRelaySizingResultProperty; }
            set { thermalRelaySizingResultProperty = value; }

        }

        /// <summary>
        /// Access to variableSpeedDrive sizing result.
        /// </summary>
        public VariableSpeedDriveSizingResult MotorStarterVariableSpeedDriveSizingResult
        {

            get { return variableSpeedDriveSizingResultProperty; }
            set { variableSpeedDriveSizingResultProperty = value; }

        }
        /// <summary>
        /// Access to SoftStarter sizing result.
        /// </summary>
        public SoftStarterSizingResult MotorStarterSoftStarterSizingResult
        {
            get { return softStarterSizingResultProperty; }
            set { softStarterSizingResultProperty = value; }

        }
        public double RelayCurrentSetting
        {
            get { return _relayCurrentSetting; }
            set { _relayCurrentSetting = value; }
        }
        public double MotorIr
        {
            get { return _motorIr; }
            set { _motorIr = value; }
        }
        public MotorStarterDataList SizingMotorStarterDataList
        {

            get { return sizingMotorStarterDataListProperty; }
            set { sizingMotorStarterDataListProperty = value; }

        }

        public List<MotorStarterSolutionGroup> SolutionGroupListProperty
        {
            get
            {
               // Created lazily, so the getter never returns null. This also covers the null left
               // after deserialization or after setting null.
               if(_solutionGroupListProperty == null)
               {
                   _solutionGroupListProperty = new List<MotorStarterSolutionGroup>();
               }
                return _solutionGroupListProperty;
            }
            set
            {
                _solutionGroupListProperty = value ;
            }
        }
        #endregion
        /// <summary>
        /// Returns a new sorted list and leaves the stored list unchanged. The sort keys are relay
        /// rating, then contactor rating, then drive InMax, then the designations as tie-breakers.
        /// </summary>
        public List<MotorStarterSolutionGroup> OrderByRelayRatingThenContactorRatingThenVariableSpeedRating(){
            // A group missing a part gets 9999999.99, which places it after all real ratings. A
            // missing designation sorts as "" and so goes first.
            return SolutionGroupListProperty.OrderBy(sg => sg.MotorStarterThermalRelaySolution != null ? sg.MotorStarterThermalRelaySolution.RatedCurrent : 9999999.99).
                                            ThenBy(sg=> sg.MotorStarterContactorSolution!=null ? sg.MotorStarterContactorSolution.Rating : 9999999.99).
                                            ThenBy(sg => sg.MotorStarterVariableSpeedDriveSolution !=null ? sg.MotorStarterVariableSpeedDriveSolution.InMax : 9999999.99).
                                            ThenBy(sg => sg.MotorStarterThermalRelaySolution != null ? sg.MotorStarterThermalRelaySolution.Designation : "").
                                            ThenBy(sg => sg.MotorStarterContactorSolution != null ? sg.MotorStarterContactorSolution.Designation : "").
                                            ThenBy(sg => sg.MotorStarterVariableSpeedDriveSolution != null ? sg.MotorStarterVariableSpeedDriveSolution.Designation : "").
                                            ThenBy(sg => sg.MotorStarterSoftStarterSolution != null ? sg.MotorStarterSoftStarterSolution.Designation : "").
                                            ToList<MotorStarterSolutionGroup>();
        }
    }

    /// <summary>
    /// One combination of starter parts. Any of the four parts may be null; the sort above allows
    /// for this.
    /// </summary>
    [Serializable]
    public class MotorStarterSolutionGroup
    {
        ContactorSolution contactorSolutionProperty;
        ThermalRelaySolution thermalRelaySolutionProperty;
        VariableSpeedDriveSolution variableSpeedDriveSolutionProperty;
        SoftStarterSolution softStarterSolutionProperty;
        public ContactorSolution MotorStarterContactorSolution
        {
            get { return contactorSolutionProperty; }
            set { contactorSolutionProperty = value; }
        }

        public ThermalRelaySolution MotorStarterThermalRelaySolution
        {
            get { return thermalRelaySolutionProperty; }
            set { thermalRelaySolutionProperty = value; }
        }

        public VariableSpeedDriveSolution MotorStarterVariableSpeedDriveSolution
        {
            get { return variableSpeedDriveSolutionProperty; }
            set { variableSpeedDriveSolutionProperty = value; }
        }

        public SoftStarterSolution MotorStarterSoftStarterSolution
        {
            get { return softStarterSolutionProperty; }
            set { softStarterSolutionProperty = value; }
        }
    }
}
