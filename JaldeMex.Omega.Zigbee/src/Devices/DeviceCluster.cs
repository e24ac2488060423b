namespace JaldeMex.Omega.Zigbee.Devices
{
    /// <summary>
    /// Zigbee cluster identifiers used for attribute reads.
    /// </summary>
    public enum DeviceCluster : uint
    {
        OnOffSwitchConfiguration = 0x0007,
        LevelControl = 0x0008,
        Level = LevelControl,
        MultistateInput = 0x0012,
        WindowCovering = 0x0102,
        Thermostat = 0x0201,
        BallastConfiguration = 0x0301,
        ClosuresAnalogOutput = BallastConfiguration,
        IlluminanceSensing = 0x0400,
        OccupancySensing = 0x0406,
        IASZone = 0x0500,
        ManufacturerSpecific = 0xFF17,
        CustomJaldeMexServer = 0xFC04
    }
}
