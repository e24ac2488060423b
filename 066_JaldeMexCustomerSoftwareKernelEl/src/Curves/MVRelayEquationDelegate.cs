using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Represents the method that will a Delegate for return Math method equation to MV Relay equation 
    /// </summary>
    /// <param name="x">I over the current setting</param>
    public delegate double MVRelayEquationDelegate(double x);
}
