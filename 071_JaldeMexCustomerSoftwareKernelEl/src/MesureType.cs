using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    [Flags]
    public enum MesureType : int
    {
        /// <summary>
        /// Flags values combine; for example Amp | Power is 9.
        /// </summary>
        None = 0,
        Amp = 1,
        Energie = 2,
        Harmonic = 4,
        Power = 8,
        Null = None, // no measurement asked: the sizing defaults read it as None
    }
}
