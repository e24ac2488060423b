namespace JaldeMex.Omega.Zigbee.Devices
{
    /// <summary>
    /// Manufacturers whose specific attributes are read with their manufacturer code.
    /// </summary>
    public enum DeviceManufacturer
    {
        Zallanex,
        Dallatia,
        Axis
    }
}
