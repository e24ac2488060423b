namespace JaldeMex.Omega.Zigbee.Devices.Models
{
    /// <summary>
    /// What a motion sensor dimmer does on detection (attribute "occupancyaction").
    /// </summary>
    public enum MotionSensorDimmerActions
    {
        UsingLightStatusSwitch
    }
}
