#region Using directives



using System;
using System.Xml.XPath;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral {
    /// <summary>
    /// Abstract class that provides access to the Calculation part of the application's normative elements
    /// </summary>
    /// <remarks>
    /// Documentation review status: Draft
    /// </remarks>
    public abstract class CalculationNormativeElements : NormativeElementReader {
        #region Constructor
        /// <summary>
        /// Initializes an instance of the Calculation normative elements
        /// </summary>
        protected CalculationNormativeElements() : base() {
            // The folder is set in the constructor body, which runs after the base constructor and
            // before any derived constructor body. So every LoadTable call from a derived class,
            // including one in its constructor, resolves in this folder. The trailing separator
            // keeps the folder and the file name apart when they are joined.
            Folder = "Calculation\\";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Obtains the maximum temperature bound for the specified parameters
        /// </summary>
        /// <param name="whichTheta">the theta kind</param>
        /// <param name="section">the section</param>
        /// <param name="insulation">the insulation</param>
        /// <returns>the maximum temperature</returns>
        public abstract int ReadTheta(ShortCircuitCableTheta whichTheta, double section, CableInsulation insulation);

        /// <summary>
        /// Reads the breaking delay for the specified system and nominal voltage value
        /// </summary>
        /// <param name="slt">the system</param>
        /// <param name="vn">the nominal voltage value</param>
        /// <param name="isNeutralDistributed">true if the neutral is distributed</param>
        /// <returns>the breaking delay</returns>
        public abstract double ReadBreakingDelay(SystemEarthingArrangementEnumeration slt, double vn, bool isNeutralDistributed);

        /// <summary>
        /// Read the voltage factor at the fault.
        /// </summary>
        /// <param name="ik3max">Maximum fault current</param>
        /// <returns>the c factor</returns>
        public abstract double ReadN(double ik3max);

        /// <summary>
        /// Read the ik2min / ik3max ratio
        /// </summary>
        /// <param name="ik3max">Maximum fault current</param>
        public abstract double ReadIf2MaxRatio(double ik3max);

        #endregion Methods
    }

    /// <summary>
    /// Abstract class that provides access to the Fuse part of the application's normative elements
    /// </summary>
    /// <remarks>
    /// Documentation review status: Draft
    /// </remarks>
    public abstract class FuseReader : NormativeElementReader {
        #region Constructor
        /// <summary>
        /// Initializes an instance of the Fuse normative elements reader
        /// </summary>
        protected FuseReader()
            : base() {
            // Fuse tables are read from their own folder. A derived class that changes Folder
            // redirects every later LoadTable on that instance.
            Folder = "Fuse\\";
        }
        #endregion
        #region Methods
        /// <summary>
        /// Read the information whether fuse should be displayed or not
        /// </summary>
        /// <returns>HasFuses property</returns>
        public abstract bool ReadSourceFuseDisplayed();

        /// <summary>
        /// Read information whether interconnection fuse should be displayed or not
        /// </summary>
        /// <returns>HasFuses property</returns>
        public abstract bool ReadInterconnectionFuseDisplayed();

        /// <summary>
        /// Read information whether load fuse is supported or not
        /// </summary>
        /// <returns>HasFuses property</returns>
        public abstract bool ReadLoadFuseDisplayed();

        #endregion Methods
    }
    /// <summary>
    /// Abstract class for Insulation Matching
    /// </summary>
    public abstract class InsulationMatchingReader : NormativeElementReader {
        /// <summary>
        /// Constructor
        /// </summary>
        protected InsulationMatchingReader() : base() {
            // Insulation matching tables are read from this folder, with the same trailing
            // separator.
            Folder = "InsulationMatching\\";
        }

        /// <summary>
        /// Get insulation equivalence based on the insulation material
        /// </summary>
        /// <param name="material">The insulation material</param>
        /// <returns>The insulation equivalence</returns>
        public abstract string GetInsulationEquivalence(string material);
    }

    /// <summary>
    /// Abstract class for Lighting related settings
    /// </summary>
    public abstract class LightingReader : NormativeElementReader {
        #region Constructor
        /// <summary>
        /// Initialize an instance of the Lighting normative elements reader
        /// </summary>
        protected LightingReader() : base() {
            // Lighting tables are read from this folder, with the same trailing separator.
            Folder = "Lighting\\";
        }
        #endregion
        #region Methods
        /// <summary>
        /// Read the information whether ballast power has to be taken
        /// into account to compute load current
        /// </summary>
        /// <param name="typeOfLamp">the current type of lamp</param>
        /// <returns>the flag value</returns>
        public abstract bool GetPowerBallastIsApplicable(string typeOfLamp);

        /// <summary>
        /// Read the default value for ballast power
        /// </summary>
        /// <param name="typeOfLamp">the type of lamp</param>
        /// <returns>the default ballast power</returns>
        public abstract double GetDefaultBallastPower(string typeOfLamp);

        /// <summary>
        /// Read the minimum ballast power for a lamp type
        /// </summary>
        /// <param name="typeOfLamp">the type of lamp</param>
        /// <returns>the minimum ballast power</returns>
        public abstract double GetMinimumDefaultBallastPower(string typeOfLamp);
        /// <summary>
        /// Read the maximum ballast power for a lamp type
        /// </summary>
        /// <param name="typeOfLamp">the type of lamp</param>
        /// <returns>the maximum ballast power</returns>
        public abstract double GetMaximumDefaultBallastPower(string typeOfLamp);


        /// <summary>
        /// Read the cos phi base value
        /// </summary>
        /// <param name="typeOfLamp">the type of lamp</param>
        /// <returns>the base cos phi</returns>
        public abstract double GetCosPhiLight(string typeOfLamp);

        /// <summary>
        /// Reads the polarity default value based on the type of lamp
        /// </summary>
        /// <param name="typeOfLamp">The type of lamp</param>
        /// <returns>the default polarity value</returns>
        public abstract string GetPolarityDefaultValue(string typeOfLamp);

        /// <summary>
        /// Reads the THD i3 value based on the type of lamp
        /// </summary>
        /// <param name="typeOfLamp">The type of lamp</param>
        /// <returns>The THD i3 default value</returns>
        public abstract double GetTHDi3DefaultValue(string typeOfLamp);

        /// <summary>
        /// Reads the minimum default value for NLamp
        /// </summary>
        /// <param name="typeOfLamp">Type of lamp</param>
        /// <param name="pnLamp">Nominal power</param>
        /// <returns>The minimum default value</returns>
        public abstract int GetMinimumDefaultNLamps(string typeOfLamp, string pnLamp);

        /// <summary>
        /// Reads the maximum default value for NLamp
        /// </summary>
        /// <param name="typeOfLamp">Type of lamp</param>
        /// <param name="pnLamp">Nominal power</param>
        /// <param name="isLEDModule">Is LED module</param>
        /// <returns>The maximum default value</returns>
        public abstract int GetMaximumDefaultNLamps(string typeOfLamp, string pnLamp, bool isLEDModule);

        /// <summary>
        /// Reads the minimum default value for NLights
        /// </summary>
        /// <param name="typeOfLamp">Type of lamp</param>
        /// <param name="pnLamp">Nominal power</param>
        /// <returns>The minimum default value</returns>
        public abstract int GetMinimumDefaultNLights(string typeOfLamp, string pnLamp);

        /// <summary>
        /// Reads the maximum default value for NLights
        /// </summary>
        /// <param name="typeOfLamp">Type of lamp</param>
        /// <param name="pnLamp">Nominal power</param>
        /// <param name="isLEDModule">Is LED module</param>
        /// <returns>The maximum default value</returns>
        public abstract int GetMaximumDefaultNLights(string typeOfLamp, string pnLamp, bool isLEDModule);
        #endregion Methods
    }
}
