/*
 * Plain data holder for a motor's load power, CosPhi, efficiency and the three ILRByIr values;
 * internal setters let only this assembly assign them.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public class MotorPower
    {
        public double MotorLoadPower { get; internal set; }
        public double CosPhi { get; internal set; }
        public double Efficiency { get; internal set; }
        public double ILRByIrDol { get; internal set; }
        public double ILRByIrSda { get; internal set; }
        public double ILRByIrSoft { get; internal set; }
    }
}
