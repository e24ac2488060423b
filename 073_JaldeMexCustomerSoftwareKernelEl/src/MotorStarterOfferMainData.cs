/*
 * Plain record for one motor starter offer: its identifier, start-up type, upstream protection,
 * contactor arrangement, coordination, voltage range, reversing flag, starting class and drive
 * poles. Internal setters let only code in this assembly fill it, while other code reads it.
 */
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public class MotorStarterOfferMainData
    {
        public int MotorStarterId { get; internal set; }
        public int Pmr { get; internal set; }
        public MotorBlockStartUpTypeOf StartUpTypeOf { get; internal set; }
        public bool HasUpstreamProtection { get; internal set; }
        public MotorBlockProtection UpstreamProtectionImplementation { get; internal set; }
        public bool HasContactor { get; internal set; }
        /// <summary>
        /// ContactorIntegrated and ContactorSeparated are independent flags, and nothing here keeps
        /// them exclusive or ties them to HasContactor.
        /// </summary>
        public bool ContactorIntegrated { get; internal set; }
        public bool ContactorSeparated { get; internal set; }
        public string CoordinationType { get; internal set; }
        public double VoltageMin { get; internal set; }
        public double VoltageMax { get; internal set; }
        public bool IsReversing { get; internal set; }
        public string StartingClass { get; internal set; }
        public SwitchgearChoice ProtectionType { get; internal set; }
        public PolarityEnumeration VariableSpeedDrivePoles { get; internal set; }
    }
}
