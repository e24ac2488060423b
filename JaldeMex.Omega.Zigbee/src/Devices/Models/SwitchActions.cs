namespace JaldeMex.Omega.Zigbee.Devices.Models
{
    /// <summary>
    /// Action of a switch endpoint, as the "switchaction" attribute numbers it; 4 is Scene.
    /// </summary>
    public enum SwitchActions
    {
        LightOnOff,
        DimmerOnOff,
        StdRollerShutter,
        ZallanexRollerShutter,
        Scene,
        LightOnOffToggle,
        DimmerOnOffToggle,
        Undefined,
        ZallanexRollerShutterInverse,
        StdRollerShutterInverse,
        DimmerOnOffInverse,
        LightOnOffInverse,
        NotConfigured,
        Disabled,
        OnOff,
        MultiplePressOnOff,
        Level,
        MultiplePressLevel,
        Shutter,
        MultiplePressShutter,
        ToggleShutter,
        MultiplePressToggleShutter,
        Blind,
        BlindAlternate,
        Dimmer,
        DimmerAlternate,
        Light,
        LightAlternate,
        OnOffBidirectional,
        OnTimer,
        ShutterAlternate,
        ShutterControl,
        ShutterControlBidirectional,
        ShutterControlBidirectionalReversed,
        ShutterControlReversed,
        SwitchLockout,
        ToggleBidirectional,
        ToggleBidirectionalReversed
    }
}
