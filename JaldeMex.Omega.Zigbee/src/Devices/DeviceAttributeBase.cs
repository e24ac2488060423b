namespace JaldeMex.Omega.Zigbee.Devices
{
    /// <summary>
    /// One device attribute read from the gateway by name. The name is the class name, e.g.
    /// "OnLevel"; Value stays null until a read fills it.
    /// </summary>
    public abstract class DeviceAttributeBase
    {
        public int? Value { get; set; }

        public virtual string GetName()
        {
            return GetType().Name;
        }

        public override string ToString()
        {
            return Value?.ToString();
        }
    }
}
