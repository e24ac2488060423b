namespace JaldeMex.CtrlIo.ModularDeviceUtilities
{
    /// <summary>
    /// Unknown is 0, so an uninitialised value reads as Unknown.
    /// </summary>
    public enum SignalType : byte
    {
        Unknown = 0,
        Analog = 1,
        Digital = 2,
        Logic = 3
    }
}
