using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// This enum describes the integration type of contactor into Tesys or Sepact products.
    /// Undefined is an error.
    /// </summary>
    [Serializable]
    public enum ContactorImplementation : int
    {
        /// <summary>
        /// Zero is Undefined, which the summary treats as an error.
        /// </summary>
        Undefined = 0,
        Integrated =1,
        Separated =2,
        Any =3,
        NotMounted,
        External,
        Both,
        IntegratedContactor = 7,
        ContactorInBreaker
    }
}
