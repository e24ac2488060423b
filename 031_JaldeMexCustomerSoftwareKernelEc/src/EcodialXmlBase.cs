using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.XPath;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Common base for imported items: it holds the Id, the display name and the messages raised
    /// while importing.
    /// </summary>
    public class EcodialXmlBase
    {
        private string id;
        private string name;

        private Collection<LocalizedMessage> importMessages = new Collection<LocalizedMessage>();

        public EcodialXmlBase(IXPathNavigable xmlData)
        {
            XmlNode node = xmlData as XmlNode;
            // A null or non-XmlNode source, or one without a Name attribute, gets the name "NA";
            // the Id stays null until a subclass sets it.
            if (node != null && node.Attributes["Name"] != null)
                name = node.Attributes["Name"].Value;
            else
                name = "NA";
        }

        public string Id
        {
            get { return id; }
            protected set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        #region "ImportMessages"
        public Collection<LocalizedMessage> ImportMessages
        {
            get { return importMessages; }
        }



        /// <summary>
        /// Appends the other item's messages after this item's own; duplicates are kept.
        /// </summary>
        public void MergeImportMessagesWith(EcodialXmlBase ecodialXmlBaseImportMessagesToAdd)
        {
            foreach (LocalizedMessage message in ecodialXmlBaseImportMessagesToAdd.ImportMessages)
                importMessages.Add(message);
        }
        #endregion
    }
}
