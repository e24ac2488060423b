namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    public interface INotifyingParameter
    {
        string DisplayedValue { get; }
        
        /// <summary>
        /// A single space means no unit is shown.
        /// </summary>
        string UnitLabel { get; }
    }
}
