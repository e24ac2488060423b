using System.Collections.Generic;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Represents the voltage drop inputs details.
    /// </summary>
    public class VoltageDropInputsDetails : IVoltageDropInputsDetails
    {
        /// <summary>
        /// These constants are the dictionary keys used to store and look up the voltage drop
        /// inputs.
        /// </summary>
        public const string LengthKey = "LengthKey";
        public const string NumberOfConductorPerPhaseKey = "NumberOfConductorPerPhaseKey";
        public const string ConductorArragementKey = "ConductorArragementKey";
        public const string FrequencyKey = "FrequencyKey";
        public const string PhaseCsamm2Key = "PhaseCsamm2Key";
        public const string InsulationKey = "InsulationKey";
        public const string PhaseConductorCoreKey = "PhaseConductorCoreKey";
        public const string PhaseConductorTypeKey = "PhaseConductorTypeKey";
        public const string PolarityKey = "PolarityKey";
        public const string CosPhiKey = "CosPhiKey";

        /// <summary>
        /// The dictionary starts empty and is never replaced, so callers add and read entries in
        /// place.
        /// </summary>
        public VoltageDropInputsDetails()
        {
            VoltageDropInputsDetailProperties = new Dictionary<string, IModuleElectricalProperty>();
        }

        #region IVoltageDropInputsDetails Members

        /// <summary>
        /// The setter is private, but callers can still change the dictionary's contents.
        /// </summary>
        public Dictionary<string, IModuleElectricalProperty> VoltageDropInputsDetailProperties {get; private set;}

        #endregion
    }
}
