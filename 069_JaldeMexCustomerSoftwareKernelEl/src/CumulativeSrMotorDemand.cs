namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// The summed rated power (Sr) of the machines that demand power in an operating mode, with
    /// the motor-demand value read beside it (NaN when none was met).
    /// </summary>
    public class CumulativeSrMotorDemand
    {
        public CumulativeSrMotorDemand(double sr, double motorDemand)
        {
            this.Sr = sr;
            this.MotorDemand = motorDemand;
        }

        public double Sr { get; private set; }

        public double MotorDemand { get; private set; }
    }
}
