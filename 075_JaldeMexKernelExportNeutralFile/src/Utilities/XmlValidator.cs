using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    /// <summary>
    /// Validates a written exchange file against the schemas embedded in this assembly. Each
    /// problem is logged and kept in Errors.
    /// </summary>
    public class XmlValidator
    {
        private static readonly string[] SchemaFiles =
            { "ElectricalProject.xsd", "ElectricalTaxonomy.xsd", "CommercialTaxonomy.xsd", "ProductRangeValues.xsd" };

        private readonly List<string> _errors = new List<string>();

        public IList<string> Errors
        {
            get { return _errors; }
        }

        public bool Validate(string fileName)
        {
            _errors.Clear();
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            foreach (var name in SchemaFiles)
            {
                using (Stream stream = typeof(XmlValidator).Assembly.GetManifestResourceStream("JaldeMex.Kernel.ExportNeutralFile.Data." + name))
                {
                    settings.Schemas.Add(XmlSchema.Read(stream, null));
                }
            }
            settings.ValidationEventHandler += (sender, e) =>
            {
                _errors.Add(e.Message);
                Log4NetLogger.Info(GetType(), e.Message);
            };
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                while (reader.Read())
                {
                }
            }
            return _errors.Count == 0;
        }
    }
}
