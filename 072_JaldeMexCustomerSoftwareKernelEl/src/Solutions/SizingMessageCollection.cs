using System.Collections.ObjectModel;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Named collection type for sizing messages; it adds no behaviour.
    /// </summary>
    public class SizingMessageCollection : Collection<SizingMessage>
    {
    }
}
