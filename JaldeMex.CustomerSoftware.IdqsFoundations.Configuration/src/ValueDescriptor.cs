using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Configuration
{
    /// <summary>
    /// One value of a characteristic.
    /// </summary>
    public class ValueDescriptor : Descriptor
    {
        public ValueDescriptor(IGlobalObject<string> name, IGlobalObject<string> description)
            : base(name, description)
        {
        }
    }
}
