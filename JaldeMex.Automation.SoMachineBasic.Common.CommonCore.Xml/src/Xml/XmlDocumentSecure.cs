using System.Xml;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Xml
{
    /// <summary>
    /// An XmlDocument that resolves no external entities and refuses DTDs when it loads a file.
    /// </summary>
    public class XmlDocumentSecure : XmlDocument
    {
        public XmlDocumentSecure()
        {
            XmlResolver = null;
        }

        public override void Load(string filename)
        {
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(filename, settings))
            {
                Load(reader);
            }
        }
    }
}
