namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Long, short and instantaneous thresholds (I1 to I3) with their delays (T1 to T3).
    /// </summary>
    public class LVTripUnitSetting
    {
        public LVTripUnitSetting()
        {
            // NaN marks a threshold that is not set, while delays default to 0; check thresholds
            // with double.IsNaN, because NaN is never equal to anything.
            I1 = double.NaN;
            I2 = double.NaN;
            I3 = double.NaN;
            T1 = 0;
            T2 = 0;
            T3 = 0;
        }

        public LVTripUnitSetting(double i1, double i2, double i3, double t1, double t2, double t3)
        {
            I1 = i1;
            I2 = i2;
            I3 = i3;
            T1 = t1;
            T2 = t2;
            T3 = t3;
        }

        public double I1 { get; set; }

        public double I2 { get; set; }

        public double I3 { get; set; }

        public double T1 { get; set; }

        public double T2 { get; set; }

        public double T3 { get; set; }
    }
}
