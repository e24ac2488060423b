namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    /// <summary>
    /// generic class to add localised string as parameter
    /// </summary>
    public class StringParameter : INotifyingParameter
    {
        readonly string displayedValue;
        public StringParameter(string value)
        {
            this.displayedValue = value;
        }

        public string DisplayedValue
        {
            get { return displayedValue; }
        }

        public string UnitLabel
        {
            // A single space is the marker LocalizedMessage checks to append no unit, so the value
            // is shown alone.
            get { return " "; }
        }
    }
}
