namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum MksaUnit : int
    {

        // basique

        Hertz = 0,
        /// <summary>
        /// Members after Hertz number implicitly from 1, so inserting one shifts every later value.
        /// </summary>
        Volt,
        Amps,
        VoltAmps,
        Watt,
        VoltAmpsReactive,
        Ohm,
        SquareAmpsSecond,
        Henry,
        Farad,
        OhmPerMeter,
        HenryPerMeter,
        FaradPerMeter,
        Degree,
        Radian,
        Meter,
        SquareMeter,
        KilogramSquareMeter,
        NewtonMeter,
        RadianPerSecond,
        CelsiusDegree,
        Second,
        PerUnit,
        Percent,
        KelvinMetersPerWatt,
        None,
        Minute,
        Ampere,
        Unitary,
        A_current = 29,
        NoUnit = 30,
        W = 31,
        Amp = 32,
        Curent = 33,
        Current = 34,
        DeamLetter = 35,
        VoltAmp = 36,
        Voltage = 37,
        kA = 38,
        Ampere2 = 39,
        CURRENT = 40,
        I = 41,
        L2 = 42,
        SecondTime21 = 43,
        TIME = 44,
        V = 45,
        VOLTAGE = 46,
        ampere = 47,
        LabelWithoutUnit = 48,
        Percentage = 49,
        TimeInSecond = 50,
        none = 51,


        /// <summary>Named by the working screens (039).</summary>

        NotSet = 52

    }
}
