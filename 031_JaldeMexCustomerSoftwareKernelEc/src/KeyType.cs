namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Pairs a key string with the component category it belongs to.
    /// </summary>
    public class KeyType
    {
        public string Key { get; set; }

        public ComponentTypes ComponentTypes { get; set; }
    }
}
