namespace JaldeMex.CtrlIo.ModularDeviceUtilities
{
    /// <summary>
    /// Values are stored as bytes. Specific is set apart from the three standard kinds.
    /// </summary>
    public enum ChannelKind : byte
    {
        Input = 0,
        Output = 1,
        Status = 2,
        Specific = 200
    }
}
