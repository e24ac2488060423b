using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// The switchgear cleo
    /// </summary>
    public abstract class SwitchgearSizingController : SizingController, IHasMotorStarterSizingResultGroup, IHasModularContactorSizingResult
    {
        /// <summary>
        /// To get or set SizingResultGroup
        /// </summary>
        public MotorStarterSizingResultGroup MotorStarterSizingResultGroup { get; set; }

        /// <summary>
        /// To get or set SizingMotorStarterDataList
        /// </summary>
        public MotorStarterDataList SizingMotorStarterDataList { get; set; }

        /// <summary>
        /// To get or set the ModularContactorSizingResult
        /// </summary>
        public ModularContactorSizingResult ModularContactorSizingResult { get; set; }
    }
}
