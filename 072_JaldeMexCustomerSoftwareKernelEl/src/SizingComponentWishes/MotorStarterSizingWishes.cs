/*
 * Holds the inputs for sizing a motor starter as private fields behind plain get/set properties,
 * with no validation and no derived values. Nothing in the class reads one property to set
 * another, so callers must keep related values consistent themselves. Its caching key is exactly
 * the base GenerateKey output, and VariableSpeedDriveSizingWishes reuses an instance to describe
 * its upstream protection.
 */
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    public class MotorStarterSizingWishes : SizingWishes
    {
        #region PrivateFields

        /// <summary>
        /// No constructor is declared here, so every field starts at its type default: 0, false,
        /// null, or the 0-valued enum.
        /// </summary>
        private double _vr;
        private double _motorStarterWizardLaunchVr;
        private double _pmr;
        private double _pmrForMotorSizing;
        private double _Ir;
        private MotorBlockStartUpTypeOf _starterTypeOf;
        private bool _hasContactor;
        private ContactorImplementation _contactorImplementation;
        private bool _isReversible;
        private string _coordinationType;
        private bool _hasUpstreamProtection;
        private UpstreamProtectionImplementationEnumeration _upstreamProtectionImplementation;
        private ThermalRelayStartClass _startingClass;
        private double _cosPhi;
        private VariableSpeedDrivePermissibleTransient0vertorque _transientOvertorque;
        private PolarityEnumeration _vsdPolarity;
        private string _ip;
        private StringCollectionElectricalProperty _vsdApplicaionType;
        private string _ilrSubDividedIr;
        private SwitchgearChoice _protectionType;
        private double _ilrDividedByIr;
        private bool _isLockedCosPhi;
        private bool _isLockedIlrByIr;
        private bool _isLockedIr;

        #endregion

        #region PublicFields

        /// <summary>
        /// Stored in _protectionType, separately from HasUpstreamProtection and
        /// UpstreamProtectionImplementation, which have their own fields.
        /// </summary>
        public SwitchgearChoice ProtectionType
        {
            get { return _protectionType; }
            set { _protectionType = value; }
        }

        public double Vr
        {
            get { return _vr; }
            set { _vr = value; }
        }
        /// <summary>
        /// Kept in its own field, separate from Vr; setting one leaves the other unchanged.
        /// </summary>
        public double MotorStarterWizardLaunchVr
        {
            get { return _motorStarterWizardLaunchVr; }
            set { _motorStarterWizardLaunchVr = value; }
        }

        public PolarityEnumeration VSDPolarity
        {
            get { return _vsdPolarity; }
            set { _vsdPolarity = value; }
        }

        public VariableSpeedDrivePermissibleTransient0vertorque PermissibleTransient0vertorque
        {
            get { return _transientOvertorque; }
            set { _transientOvertorque = value; }
        }

        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public bool HasContactor
        {
            get { return _hasContactor; }
            set { _hasContactor = value; }
        }

        public string CoordinationTypeOf
        {
            get { return _coordinationType; }
            set { _coordinationType = value; }
        }

        public ContactorImplementation ContactorImplementation
        {
            get { return _contactorImplementation; }
            set { _contactorImplementation = value; }
        }

        /// <summary>
        /// Backed by _isReversible; the property and field names differ but hold the same value.
        /// TripClass, CosPhiRated and StartupTypeOf below are likewise backed by _startingClass,
        /// _cosPhi and _starterTypeOf, so search by field name when tracing writes.
        /// </summary>
        public bool IsReversing
        {
            get { return _isReversible; }
            set { _isReversible = value; }
        }

        public bool HasUpstreamProtection
        {
            get { return _hasUpstreamProtection; }
            set { _hasUpstreamProtection = value; }
        }

        public ThermalRelayStartClass TripClass
        {
            get { return _startingClass; }
            set { _startingClass = value; }
        }

        public UpstreamProtectionImplementationEnumeration UpstreamProtectionImplementation
        {
            get { return _upstreamProtectionImplementation; }
            set { _upstreamProtectionImplementation = value; }
        }

        public double CosPhiRated
        {
            get { return _cosPhi; }
            set { _cosPhi = value; }
        }

        public MotorBlockStartUpTypeOf StartupTypeOf
        {
            get { return _starterTypeOf; }
            set { _starterTypeOf = value; }
        }

        /// <summary>
        /// Stored as a StringCollectionElectricalProperty rather than a plain string or enum, in
        /// _vsdApplicaionType.
        /// </summary>
        public StringCollectionElectricalProperty VSDApplicationType
        {
            get { return _vsdApplicaionType; }
            set { _vsdApplicaionType = value; }
        }

        public double Pmr
        {
            get { return _pmr; }
            set { _pmr = value; }
        }

        /// <summary>
        /// A second power value alongside Pmr, with its own field; nothing here copies Pmr into it.
        /// </summary>
        public double PmrForMotorSizing
        {
            get { return _pmrForMotorSizing; }
            set { _pmrForMotorSizing = value; }
        }

        public double Ir
        {
            get { return _Ir; }
            set { _Ir = value; }
        }

        /// <summary>
        /// A numeric value; ILRSubDividedByIr below is a separate string field, and neither is
        /// derived from the other or from Ir.
        /// </summary>
        public double ILRDividedByIr
        {
            get { return _ilrDividedByIr; }
            set { _ilrDividedByIr = value; }
        }

        public string ILRSubDividedByIr
        {
            get { return _ilrSubDividedIr; }
            set { _ilrSubDividedIr = value; }
        }

        /// <summary>
        /// The three IsLocked flags are only stored; this class never consults them when
        /// CosPhiRated, Ir or ILRDividedByIr are set.
        /// </summary>
        public bool IsLockedCosPhi
        {
            get { return _isLockedCosPhi; }
            set { _isLockedCosPhi = value; }
        }

        public bool IsLockedIr
        {
            get { return _isLockedIr; }
            set { _isLockedIr = value; }
        }

        public bool IsLockedIlrByIr
        {
            get { return _isLockedIlrByIr; }
            set { _isLockedIlrByIr = value; }
        }

        #endregion

        /// <summary>
        /// The StringBuilder holds only the base key, so two wishes share a cache key whenever
        /// GenerateKey returns the same text for them.
        /// </summary>
        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            var cachingKey = new StringBuilder();

            cachingKey.Append(GenerateKey());

            return cachingKey.ToString();
        }
    }
}
