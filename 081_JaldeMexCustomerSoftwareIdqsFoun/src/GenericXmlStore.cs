using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Stores a persistent document in an XML file: the root ids, the weak items, and each item
    /// with its format, type hint, values and named children.
    /// </summary>
    public class GenericXmlStore : IPersistentStore
    {
        private const string DateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fffffffzzz";
        private readonly string fullName;

        public GenericXmlStore(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            fullName = new FileInfo(fileName).FullName;
        }

        /// <summary>
        /// Reads the file into a sealed input document.
        /// </summary>
        public PersistentDocument Read()
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            try
            {
                xml.Load(fullName);
            }
            catch (IOException ex)
            {
                throw new StorageSupportException(string.Format(CultureInfo.CurrentUICulture, LocalizedResources.IOError, fullName, ex.Message), ex);
            }
            catch (XmlException ex)
            {
                throw new StorageDataException(string.Format(CultureInfo.CurrentUICulture, LocalizedResources.IncorrectXMLFile, fullName, ex.Message), ex);
            }

            try
            {
                IDictionary<string, IDictionary<long, object>> table = new Dictionary<string, IDictionary<long, object>>();
                XmlElement rootElement = xml.DocumentElement;
                List<long> roots = new List<long>();
                foreach (XmlElement element in rootElement.SelectNodes("Roots/Root"))
                    roots.Add(ReadLong(element, "id"));

                InputDocument document = new InputDocument();
                foreach (XmlElement element in rootElement.SelectNodes("WeakItems/Item"))
                    document.WeakItems.Add(ReadLong(element, "id"));

                foreach (XmlElement element in rootElement.SelectNodes("Items/Item"))
                {
                    long id = ReadLong(element, "id");
                    PersistentData data = ReadData(element, id, table);
                    document.AddData(data, roots.Contains(id));
                }
                document.Seal();
                return document;
            }
            catch (FormatException ex)
            {
                throw new StorageDataException(NonLocalizedResources.InvalidData, ex);
            }
            catch (InconsistencyException ex)
            {
                throw new StorageDataException(NonLocalizedResources.InvalidData, ex);
            }
        }

        /// <summary>
        /// Writes the document to the file, replacing it.
        /// </summary>
        public void Write(PersistentDocument document)
        {
            if (document == null)
                throw new ArgumentNullException("document");

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            try
            {
                using (XmlWriter writer = XmlWriter.Create(fullName, settings))
                {
                    writer.WriteStartElement("PersistentDocument");
                    writer.WriteStartElement("Roots");
                    foreach (long id in document.RootIds)
                    {
                        writer.WriteStartElement("Root");
                        writer.WriteAttributeString("id", id.ToString(CultureInfo.InvariantCulture));
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();

                    writer.WriteStartElement("WeakItems");
                    foreach (long id in document.WeakItems)
                    {
                        writer.WriteStartElement("Item");
                        writer.WriteAttributeString("id", id.ToString(CultureInfo.InvariantCulture));
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();

                    writer.WriteStartElement("Items");
                    foreach (IPersistentData data in document.Content)
                    {
                        writer.WriteStartElement("Item");
                        writer.WriteAttributeString("id", data.Id.ToString(CultureInfo.InvariantCulture));
                        WriteData(writer, data);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }
            catch (IOException ex)
            {
                throw new StorageSupportException(string.Format(CultureInfo.CurrentUICulture, LocalizedResources.IOError, fullName, ex.Message), ex);
            }
        }

        private static void WriteData(XmlWriter writer, IPersistentData data)
        {
            writer.WriteAttributeString("format", data.FormatId.Name);
            writer.WriteAttributeString("version", data.FormatId.Version.ToString(CultureInfo.InvariantCulture));
            if (data.TypeHint != null)
                writer.WriteAttributeString("typeHint", data.TypeHint);

            foreach (IPersistentEntry entry in data)
            {
                for (int i = 0; i < entry.Count; i++)
                {
                    object value = entry[i];
                    writer.WriteStartElement("Value");
                    writer.WriteAttributeString("name", entry.Name);
                    writer.WriteAttributeString("type", TypeName(entry.Type));
                    if (value == null)
                        writer.WriteAttributeString("null", "true");
                    else
                        writer.WriteString(ToText(entry.Type, value));
                    writer.WriteEndElement();
                }
            }

            foreach (string childName in data.GetChildNames())
            {
                writer.WriteStartElement("Child");
                writer.WriteAttributeString("name", childName);
                WriteData(writer, data.GetChild(childName));
                writer.WriteEndElement();
            }
        }

        private static PersistentData ReadData(XmlElement element, long id, IDictionary<string, IDictionary<long, object>> table)
        {
            DataFormatId formatId = new DataFormatId(element.GetAttribute("format"), ReadLong(element, "version"));
            string typeHint = element.HasAttribute("typeHint") ? element.GetAttribute("typeHint") : null;
            PersistentData data = new PersistentData(id, formatId, typeHint, table);

            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                    continue;

                if (child.Name == "Value")
                    AddValue(data, child);
                else if (child.Name == "Child")
                    data.AddChild(child.GetAttribute("name"), ReadData(child, id, table));
            }
            return data;
        }

        private static void AddValue(PersistentData data, XmlElement element)
        {
            string name = element.GetAttribute("name");
            string text = element.GetAttribute("null") == "true" ? null : element.InnerText;
            switch (element.GetAttribute("type"))
            {
                case "BinaryData":
                    data.AddBinaryData(name, text == null ? null : Convert.FromBase64String(text));
                    break;
                case "Boolean":
                    data.AddBoolean(name, XmlConvert.ToBoolean(text));
                    break;
                case "Byte":
                    data.AddByte(name, XmlConvert.ToByte(text));
                    break;
                case "Char":
                    data.AddChar(name, XmlConvert.ToChar(text));
                    break;
                case "Integer16":
                    data.AddInteger16(name, XmlConvert.ToInt16(text));
                    break;
                case "Integer32":
                    data.AddInteger32(name, XmlConvert.ToInt32(text));
                    break;
                case "Integer64":
                    data.AddInteger64(name, XmlConvert.ToInt64(text));
                    break;
                case "Float32":
                    data.AddFloat32(name, XmlConvert.ToSingle(text));
                    break;
                case "Float64":
                    data.AddFloat64(name, XmlConvert.ToDouble(text));
                    break;
                case "String":
                    data.AddString(name, text);
                    break;
                case "DateTime":
                    data.AddDateTime(name, DateTime.ParseExact(text, DateTimeFormat, CultureInfo.InvariantCulture));
                    break;
                case "Object":
                    data.AddReference(name, XmlConvert.ToInt64(text));
                    break;
                default:
                    throw new InconsistencyException(NonLocalizedResources.TypeUnknown);
            }
        }

        /// <summary>
        /// The stored name of a type; the names that share a value with another member are
        /// written as the member they stand for.
        /// </summary>
        private static string TypeName(DataFieldType type)
        {
            switch (type)
            {
                case DataFieldType.BinaryData: return "BinaryData";
                case DataFieldType.String: return "String";
                case DataFieldType.Object: return "Object";
                default: return type.ToString();
            }
        }

        private static string ToText(DataFieldType type, object value)
        {
            switch (type)
            {
                case DataFieldType.BinaryData:
                    return Convert.ToBase64String((byte[])value);
                case DataFieldType.DateTime:
                    return ((DateTime)value).ToString(DateTimeFormat, CultureInfo.InvariantCulture);
                case DataFieldType.Char:
                    return XmlConvert.ToString((char)value);
                case DataFieldType.Boolean:
                    return XmlConvert.ToString(Convert.ToBoolean(value, CultureInfo.InvariantCulture));
                case DataFieldType.Float32:
                    return XmlConvert.ToString(Convert.ToSingle(value, CultureInfo.InvariantCulture));
                case DataFieldType.Float64:
                    return XmlConvert.ToString(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static long ReadLong(XmlElement element, string attribute)
        {
            return XmlConvert.ToInt64(element.GetAttribute(attribute));
        }
    }
}
