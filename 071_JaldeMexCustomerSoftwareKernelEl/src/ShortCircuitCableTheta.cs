namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Explicit values 0 to 3; Theta0 is the default.
    /// </summary>
    public enum ShortCircuitCableTheta
    {
        Theta0 = 0,
        Theta1 = 1,
        Theta2 = 2,
        Theta3 = 3,
        NominalCharge = 4,
        ThetaZero,
        ThetaOne,
        ThetaTwo,
        ThetaThree,
    }
}
