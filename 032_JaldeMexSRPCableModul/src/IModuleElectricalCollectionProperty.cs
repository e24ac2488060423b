using System.Collections.ObjectModel;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// An electrical property of the cable which comes from a collection of string properties.
    /// </summary>
    public interface IModuleElectricalCollectionProperty : IModuleElectricalProperty
    {
        /// <summary>
        /// Gets the displayed values of all the elements of the collection
        /// </summary>
        Collection<string> DisplayedValues { get; }
    }
}
