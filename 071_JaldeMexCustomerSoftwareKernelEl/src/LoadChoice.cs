using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    [Serializable]
    public enum LoadChoice : int
    {
        /// <summary>
        /// Lighting is zero, so an unset field defaults to Lighting rather than Nothing.
        /// </summary>
        Lighting=0,
        GenericPassiveLoad =1,
        Socket = 2,
        AsynchronousMotor = 3,
        Nothing = 4,
        Other,
        IccpMotor,
        Motor,
        Undefined,
        None,
        Generic = 10
    }
}
