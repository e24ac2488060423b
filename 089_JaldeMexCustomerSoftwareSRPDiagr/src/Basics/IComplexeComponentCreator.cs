using System.Xml.XPath;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    /// <summary>
    /// Used to register the XPathNavigable description of a complexe component
    /// </summary>
    public interface IComplexeComponentCreator
    {
        /// <summary>
        /// Used to add the description of a complexe component
        /// </summary>
        /// <param name="complexeComponentType">The type of the complexe component</param>
        /// <param name="componentDescription">The XPathNavigable instance containing the description of the component</param>
        void AddComplexeComponentTemplate(ComplexeComponentType complexeComponentType, IXPathNavigable componentDescription);
    }
}
