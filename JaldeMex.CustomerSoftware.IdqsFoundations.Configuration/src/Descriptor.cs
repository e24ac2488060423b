using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Configuration
{
    /// <summary>
    /// What a characteristic or one of its values is: its name and description in each culture (either may be missing).
    /// </summary>
    public class Descriptor
    {
        private readonly IGlobalObject<string> name;
        private readonly IGlobalObject<string> description;

        public Descriptor(IGlobalObject<string> name, IGlobalObject<string> description)
        {
            this.name = name;
            this.description = description;
        }

        public IGlobalObject<string> Name
        {
            get { return name; }
        }

        public IGlobalObject<string> Description
        {
            get { return description; }
        }
    }
}
