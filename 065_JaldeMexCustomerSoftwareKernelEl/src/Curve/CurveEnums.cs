using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Enum describing the type of Curve protection, usually extracted from Curve file name
    /// </summary>
    public enum CurveType : int
    {
        Tripping,
        Ansi49Cold,
        Ansi49Hot,
        Current_limiting,
        EarthFault,
    }
    /// <summary>
    /// Enum describing the default type of protection, used when creating a ProtectionFunction object (the cannonical name is such protection Type value and
    /// its Value (the CurveType) value such enumeration)
    /// </summary>
    public enum CurveProtectionDefaultType : int
    {
        Overload,
        ShortCircuit,
        EarthFault,
        LongTime,
    }
    /// <summary>
    /// Enum describing the type of Curve File, depending protection type (i.e it can be a Master breaker or a slave one)
    /// </summary>
    public enum CurveUse : int
    {
        Min,
        Max,
        Always,
        Ext,
    }
    /// <summary>
    /// Enum describing the sensor type (i.e. ToreMeasMn, TCMesEtNProt) of a device
    /// Usefull when specifying the relay tripping time curve
    /// </summary>
    public enum CurveSensor : int
    {
        TC,
        TORE,
    }

    /// <summary>
    /// Enum to tell if current is absolute (in Argos) or relative to rating
    /// </summary>
    public enum CurveValueType : int
    {
        /// <summary>
        /// Value means the current is stored in absolute terms (in Argos).
        /// </summary>
        Value, // Argos stocke en absolu
        /// <summary>
        /// Step means the current is stored relative to the rating.
        /// </summary>
        Step, // Argos stocke en relatif
        Multiple
    }

    /// <summary>
    /// This enumeration describe the storage type of a PrimaryDistribution (how the curve is build)
    /// Either by points, or by its fragments.
    /// </summary>
    public enum CurveStorage : int
    {
        /// <summary>
        /// The curve was loaded from computed CurveFragment, each one describing All fragments
        /// Each one describing its equation to build it
        /// </summary>
        Data,

        /// <summary>
        /// The curve was loaded from sampled CurvePoints, without over stuff (like base curve or rating fragments)
        /// </summary>
        Point,

        /// <summary>
        /// Same as Data, but loaded from ARGOS, should not be used
        /// </summary>
        Argos,

        /// <summary>
        /// Curve was not found (computed based on equation)
        /// </summary>
        Coef,

        /// <summary>
        /// type of storage is unknown
        /// </summary>
        Unknown,
        B2D,
        Embedded,
        File,
        Electronics,
        ProMag,
        ThermalMagnetic,
        MasterSlave = 11
    }

    /// <summary>
    /// Constants values to be in line with chart and curves displaying in different client
    /// SimulationTools or NOVA
    /// </summary>
    public static class CurveCanDisabledFragment
    {
        /// <summary>
        /// "Off" marks a fragment that can be disabled; the client charts expect exactly this text.
        /// </summary>
        public const string Yes = "Off";
        /// <summary>
        /// An empty string means the fragment cannot be disabled.
        /// </summary>
        public const string No = "";
    }

    public enum CurveStandard : int
    {
        IEC,
        EN
    }

    /// <summary>
    /// Setting keys whose suffix tells how the value is expressed: -rel relative, -abs absolute,
    /// -rat relative to rating; matching is by exact string.
    /// </summary>
    public static class DeviceSettingType
    {
        public const string IrAbsType = "Ir-abs";
        public const string IrRelType = "Ir-rel";
        public const string ImRelType = "Im-rel";
        public const string ImRatType = "Im-rat";
        public const string ImAbsType = "Im-abs";
        public const string IoType = "I0-rel";
        public const string IoAbsType = "I0-abs";
        public const string IsdType = "Isd-rel";
        public const string TrType = "Tr";
        public const string TrSeuilType = "SeuilTr";
        public const string TcType = "Tc";
        public const string TmOffType = "Tm off";
        public const string TmOnType = "Tm on";
        public const string IiType = "Ii-rel";
        public const string IiAbsType = "Ii-abs";
    }

    /// <summary>
    /// Undefined and None come before the class values and Any after them, so changing this order
    /// alters the stored integer values.
    /// </summary>
    public enum ThermalRelayStartClass
    {
        Undefined,
        None,
        Type_5,
        Type_10A,
        /// <summary>
        /// Type_10A and Type_10 are separate classes; do not merge them.
        /// </summary>
        Type_10 ,
        Type_15,
        Type_20,
        Type_25,
        Type_30,
        Any,
        NotApplicable,
        C10,
        C10A,
        C15,
        C20,
        C25,
        C30,
        C5,
        Class10a,
        Class_5Safe = 19
    }

    /// <summary>
    /// AllFragments is not a real fragment; it means the whole curve.
    /// </summary>
    public enum CurveFragment
    {
        /// <summary>
        /// Identifies a long-term curve fragment
        /// </summary>
        Long,

        /// <summary>
        /// Identifies a short-term curve fragment
        /// </summary>
        Short,

        /// <summary>
        /// Identifies an instantaneous curve fragment
        /// </summary>
        Inst,

        /// <summary>
        /// Identifies all fragments of a curve.
        /// </summary>
        AllFragments,
        Minimum,
        One,
        Two
    }

    /// <summary>
    /// The trip-unit settings apply only to CircuitBreaker; Fuse curves are not set that way.
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// Indicates a circuit breaker
        /// </summary>
        CircuitBreaker,

        /// <summary>
        /// Indicates a fuse
        /// </summary>
        Fuse,
    }
}

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    /// <summary>
    /// Selects which database backend is used for the electrical data.
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// Indicates an Access database
        /// </summary>
        Access,

        /// <summary>
        /// Indicates a Firebird Database
        /// </summary>
        Firebird,
    }
}
