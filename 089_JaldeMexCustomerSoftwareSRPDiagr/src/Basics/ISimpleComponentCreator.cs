using System.Xml.XPath;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    /// <summary>
    /// Used to register the XPathNavigable description of a simple component
    /// </summary>
    public interface ISimpleComponentCreator
    {
        /// <summary>
        /// Used to add the description of a component
        /// </summary>
        /// <param name="componentType">The type of the component</param>
        /// <param name="componentDescription">The description of the component</param>
        void AddSimpleComponentTemplate(ComponentType componentType, IXPathNavigable componentDescription);
    }
}
