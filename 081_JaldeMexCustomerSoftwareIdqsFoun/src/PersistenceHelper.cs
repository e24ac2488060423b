using System;
using System.Collections;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Globalization;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// This class provide utility that can be used for advance field handlage in a layer (not recommanded)  
    /// </summary>

    public static class PersistenceHelper
    {
        public static IList<DataFormat> CreateDataFormats(Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");
            
            List<DataFormat> formats = new List<DataFormat>();
            
            object[] attributes = assembly.GetCustomAttributes(typeof(FormatResourceAttribute), false);
            
            foreach (FormatResourceAttribute attribute in attributes)
            {
                // The name is checked before the stream lookup, because an empty or blank resource
                // name can never identify an embedded resource.
                if (attribute.ResourceName == null || attribute.ResourceName.Trim().Length == 0)
                    throw new PersistenceAttributeException(
                        string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.ResourceNameEmpty));
                
                Stream file;
                try
                {
                    file = assembly.GetManifestResourceStream(attribute.ResourceName);
                }
                catch (FileNotFoundException ex)
                {
                    throw new PersistenceAttributeException(
                        string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.ResourceNotFound, attribute.ResourceName), ex);
                }
                
                // A resource name that does not exist makes GetManifestResourceStream return null,
                // and that attribute is skipped silently rather than reported.
                if (file != null)
                    formats.AddRange(LoadFormatFromStream(file));
            }
            
            return formats.AsReadOnly();
        }

        public static IList<DataFormat> CreateDataFormats(Type type)
        {
            List<DataFormat> formats;
            List<DataField> defaultFields = new List<DataField>(0);
            
            if (type == null)
                throw new ArgumentNullException("type");
            
            object[] formatAttrs = type.GetCustomAttributes(typeof(FormatAttribute), false);
            string formatName;
            
            if (formatAttrs.Length == 0)
            {
                formatName = null;
            }
            else
            {
                FormatAttribute formatAttr = (FormatAttribute)formatAttrs[0];
                formatName = formatAttr.Name;
                
                if (!DataFormat.IsValidName(formatName))
                {
                    throw new PersistenceAttributeException(
                        string.Format(CultureInfo.CurrentUICulture,
                                      NonLocalizedResources.IncorrectName, formatName, "format name")
                        );
                }
            }
            
            formats = new List<DataFormat>();
            // A type without a Format attribute is not an error; it simply yields an empty,
            // read-only list.
            if (formatName == null)
            {
                return formats.AsReadOnly();
            }
            
            Dictionary<long, List<DataField>> versionsToFields = new Dictionary<long, List<DataField>>();
            
            foreach (FormatFieldAttribute fieldAttr in type.GetCustomAttributes(typeof(FormatFieldAttribute), false))
            {
                if (!DataField.IsValidName(fieldAttr.Name))
                {
                    throw new PersistenceAttributeException(
                        string.Format(CultureInfo.CurrentUICulture,
                                      NonLocalizedResources.IncorrectName, fieldAttr.Name, "attribute name")
                        );
                }
                
                if (fieldAttr.Versions == null)
                    throw new PersistenceAttributeException(NonLocalizedResources.FieldWithoutVersion);
                
                DataField field = new DataField(fieldAttr.Name, fieldAttr.Type, fieldAttr.MinCount, fieldAttr.MaxCount);
                
                foreach (long version in fieldAttr.Versions)
                {
                    if (!versionsToFields.ContainsKey(version))
                        versionsToFields.Add(version, new List<DataField>());
                    
                    versionsToFields[version].Add(field);
                }
            }
            
            Dictionary<long, List<DataFormatId>> versionsToIncludedFormats = new Dictionary<long, List<DataFormatId>>();
            
            foreach (IncludedFormatAttribute includeAttr in type.GetCustomAttributes(typeof(IncludedFormatAttribute), false))
            {
                if (!DataFormat.IsValidName(includeAttr.IncludedFormatName))
                {
                    throw new PersistenceAttributeException(
                        string.Format(CultureInfo.CurrentUICulture,
                                      NonLocalizedResources.IncorrectName, includeAttr.IncludedFormatName, "format name")
                        );
                }
                
                if (includeAttr.Versions == null)
                    throw new PersistenceAttributeException(NonLocalizedResources.FieldWithoutVersion);
                
                DataFormatId id = new DataFormatId(includeAttr.IncludedFormatName, includeAttr.IncludedFormatVersion);
                
                foreach (long version in includeAttr.Versions)
                {
                    // A version mentioned only by an include gets the shared empty field list, so
                    // that a format is still produced for it. This list must stay empty, since
                    // every such version and the fallback version 1 share it.
                    if (!versionsToFields.ContainsKey(version))
                        versionsToFields.Add(version, defaultFields);
                    
                    if (!versionsToIncludedFormats.ContainsKey(version))
                        versionsToIncludedFormats.Add(version, new List<DataFormatId>());
                    
                    versionsToIncludedFormats[version].Add(id);
                }
            }
            
            // With no field or include attributes at all, a single empty format, version 1, is
            // still produced for the named type.
            if (versionsToFields.Count == 0)
                versionsToFields.Add(1, defaultFields);
            
            foreach (KeyValuePair<long, List<DataField>> kvp in versionsToFields)
            {
                DataFormatId id = new DataFormatId(formatName, kvp.Key);
                
                try
                {
                    // DataFormat's constructor rejects invalid combinations with
                    // ArgumentException; these are rethrown as attribute errors so that callers
                    // see one exception type for bad annotations.
                    if (versionsToIncludedFormats.ContainsKey(kvp.Key))
                        formats.Add(new DataFormat(id, versionsToFields[kvp.Key], versionsToIncludedFormats[kvp.Key]));
                    else
                        formats.Add(new DataFormat(id, versionsToFields[kvp.Key]));
                }
                catch (ArgumentException ex)
                {
                    throw new PersistenceAttributeException(ex.Message, ex);
                }
            }
            
            return formats.AsReadOnly();
        }
        
        [Obsolete("Use one of the CreateDataFormats method instead.")]
        public static DataFormat[] CreateFormats(ICustomAttributeProvider provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            
            List<DataFormat> r = new List<DataFormat>();
            
            // Providers that are neither an Assembly nor a Type yield an empty array.
            if (provider is Assembly)
            {
                r.AddRange(CreateDataFormats((Assembly)provider));
            }
            
            if (provider is Type)
            {
                r.AddRange(CreateDataFormats((Type)provider));
            }
            
            return r.ToArray();
        }
        
        private static IPersistenceInfo[] IListToArray(IList<IPersistenceInfo> list)
        {
            IPersistenceInfo[] infos;
            // A null list becomes an empty array, so callers of the obsolete methods never receive
            // null.
            if (list == null)
            {
                infos = new IPersistenceInfo[0];
            }
            else
            {
                infos = new IPersistenceInfo[list.Count];
                list.CopyTo(infos, 0);
            }
            return infos;
        }
        
        [Obsolete("Use the CreatePersistenceInfo method instead")]
        public static IPersistenceInfo[] GetPersistenceInfo(Type type, Dictionary<Type, List<DataFormat>> typeToDataFormats)
        {
            return IListToArray(CreatePersistenceInfo(type, typeToDataFormats));
        }
        
        public static DataFormat[] CreateDataFormatFromFieldHandler(Type type,
                                                               Dictionary<Type, List<DataFormat>> typeToDataFormats,
                                                               Dictionary<string, List<DataFormat>> formatNameToDataFormats)
        {
            // Only fields declared directly on this type are scanned, because base types are
            // handled through their own recursive call.
            const BindingFlags DECLARED_ONLY_FLAGS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            
            List<DataFormat> dataFormats = new List<DataFormat>();
            List<LegacyFieldAttribute> legacyFields = new List<LegacyFieldAttribute>();
            
            IDictionary<string, FieldHandlerAttribute> fieldNameToFieldHandler;
            
            long maxPersitVersion = 0;
            long minPersistVersion = 0;
            
            if (type == null)
                throw new ArgumentNullException("type");
            
            fieldNameToFieldHandler = new Dictionary<string, FieldHandlerAttribute>(StringComparer.InvariantCultureIgnoreCase);
            BindingFlags bindingFlags = DECLARED_ONLY_FLAGS;
            
            Type currentType = type.BaseType;
            
            // The base type is processed first and only once, so its formats are registered in
            // both dictionaries before this type's formats; this recurses up to the root type.
            if ((currentType != null) && !typeToDataFormats.ContainsKey(currentType))
            {
                CreateDataFormatFromFieldHandler(currentType, typeToDataFormats, formatNameToDataFormats);
            }
            
            // Legacy attributes and field handlers are collected again for every ImplicitFormat
            // attribute on the type; with a second attribute, the field names are already in
            // fieldNameToFieldHandler and FieldAlreadyDeclared is thrown.
            foreach (ImplicitFormatAttribute formatAttr in type.GetCustomAttributes(typeof(ImplicitFormatAttribute), false))
            {
                foreach (LegacyFieldAttribute legacyAttr in type.GetCustomAttributes(typeof(LegacyFieldAttribute), false))
                {
                    if (legacyAttr.FormatVersions == null)
                        throw new PersistenceAttributeException(NonLocalizedResources.FieldWithoutVersion);
                    
                    if (legacyAttr.FormatVersions.IsOpenEnded)
                        throw new PersistenceAttributeException(NonLocalizedResources.LegacyDoesNotSupportOpenEnded);
                    
                    legacyFields.Add(legacyAttr);
                }
                
                int numFieldHandlers = 0;
                
                FieldInfo[] fieldInfos = type.GetFields(bindingFlags);
                foreach (FieldInfo field in fieldInfos)
                {
                    foreach (FieldHandlerAttribute fieldHandler in field.GetCustomAttributes(typeof(FieldHandlerAttribute), false))
                    {
                        if (fieldHandler.FormatVersions == null)
                            throw new PersistenceAttributeException(NonLocalizedResources.FieldWithoutVersion);
                        
                        // Keys compare without regard to case, so two fields differing only in
                        // case count as a duplicate declaration. A field carrying two handler
                        // attributes also throws here.
                        if (fieldNameToFieldHandler.ContainsKey(field.Name))
                        {
                            throw new PersistenceAttributeException(string.Format(
                                                                    CultureInfo.CurrentUICulture,
                                                                    NonLocalizedResources.FieldAlreadyDeclared, field.Name));
                        }
                        
                        fieldNameToFieldHandler.Add(field.Name, fieldHandler);
                        
                        if (numFieldHandlers == 0)
                        {
                            maxPersitVersion = fieldHandler.FormatVersions.MaxVersion;
                            minPersistVersion = fieldHandler.FormatVersions.MinVersion;
                        }
                        else
                        {
                            maxPersitVersion = Math.Max(maxPersitVersion, fieldHandler.FormatVersions.MaxVersion);
                            minPersistVersion = Math.Min(minPersistVersion, fieldHandler.FormatVersions.MinVersion);
                        }
                        
                        ++numFieldHandlers;
                    }
                }
                
                foreach (LegacyFieldAttribute legacyField in legacyFields)
                {
                    // A legacy field may not share a name, compared without regard to case, with a
                    // field that already has a handler.
                    if (fieldNameToFieldHandler.ContainsKey(legacyField.FieldName))
                    {
                        throw new PersistenceAttributeException(string.Format(
                                                                CultureInfo.CurrentUICulture,
                                                                NonLocalizedResources.FieldAlreadyDeclared, legacyField.FieldName));
                    }
                    
                    if (numFieldHandlers == 0)
                    {
                        // A legacy field pushes the highest generated version one past its own
                        // last version, so there is always at least one version in which the
                        // legacy field is absent.
                        maxPersitVersion = legacyField.FormatVersions.MaxVersion + 1;
                        minPersistVersion = legacyField.FormatVersions.MinVersion;
                    }
                    else
                    {
                        maxPersitVersion = Math.Max(maxPersitVersion, legacyField.FormatVersions.MaxVersion + 1);
                        minPersistVersion = Math.Min(minPersistVersion, legacyField.FormatVersions.MinVersion);
                    }
                    
                    ++numFieldHandlers;
                }
                
                // Versions are generated densely from 1 up to the highest version seen, even when
                // minPersistVersion is above 1; for example, handlers covering 3..4 still yield
                // formats 1, 2, 3 and 4, with 1 and 2 having no fields.
                for (long version = 1; version <= maxPersitVersion; ++version)
                {
                    List<DataField> fields = new List<DataField>();
                    
                    // Handlers come from the name-keyed dictionary, so each field name contributes
                    // at most once per version; the fields of one handler are all added with
                    // minCount 0 and maxCount -1.
                    foreach (FieldHandlerAttribute fieldHandler in fieldNameToFieldHandler.Values)
                    {
                        if (fieldHandler.FormatVersions.Includes(version))
                        {
                            foreach (DataField field in fieldHandler.Fields)
                            {
                                fields.Add(new DataField(field.Name, field.Type, 0, -1));
                            }
                        }
                    }
                    
                    foreach (LegacyFieldAttribute legacyField in legacyFields)
                    {
                        if (legacyField.FormatVersions.Includes(version))
                        {
                            fields.Add(new DataField(legacyField.FieldName, legacyField.FieldType, 0, -1));
                        }
                    }
                    
                    DataFormat dataFormat = new DataFormat(new DataFormatId(formatAttr.FormatName, version), fields);
                    dataFormats.Add(dataFormat);
                }
                
                // Dictionary.Add throws if the format name or the type is already registered, so a
                // type with two ImplicitFormat attributes, or two types using the same format
                // name, cannot pass here. Both entries share the same list instance.
                formatNameToDataFormats.Add(formatAttr.FormatName, dataFormats);
                typeToDataFormats.Add(type, dataFormats);
            }
            
            return dataFormats.ToArray();
        }
        
        public static IList<IPersistenceInfo> CreatePersistenceInfo(Type type, Dictionary<Type, List<DataFormat>> typeToDataFormats)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            
            if (typeToDataFormats == null)
                throw new ArgumentNullException("typeToDataFormats");
            
            IDictionary<DataFormatId, IObjectEncoder> encoders;
            IDictionary<DataFormatId, IDataDecoder> decoders;
            
            List<IPersistenceInfo> infos = new List<IPersistenceInfo>();
            
            encoders = new Dictionary<DataFormatId, IObjectEncoder>();
            decoders = new Dictionary<DataFormatId, IDataDecoder>();
            
            // Unlike the other attribute lookups in this class, this one passes inherit: true, so
            // attributes declared on base types are picked up too.
            foreach (PersistenceInfoAttribute attr in type.GetCustomAttributes(typeof(PersistenceInfoAttribute), true))
            {
                if (!DataFormat.IsValidName(attr.FormatName))
                {
                    throw new PersistenceAttributeException(
                        string.Format(CultureInfo.CurrentUICulture,
                                      NonLocalizedResources.IncorrectName, attr.FormatName, "format name")
                        );
                }

                if (attr.FormatVersions == null)
                    throw new PersistenceAttributeException(NonLocalizedResources.FieldWithoutVersion);
                
                foreach (long version in attr.FormatVersions)
                {
                    List<DataFormat> dataFormats;
                    // The list for this type is created on first use and then reused, so formats
                    // declared by several attributes accumulate in one list.
                    if (!typeToDataFormats.ContainsKey(type))
                    {
                        dataFormats = new List<DataFormat>();
                        typeToDataFormats.Add(type, dataFormats);
                    }
                    else
                    {
                        dataFormats = typeToDataFormats[type];
                    }
                    
                    
                    DataFormatId id = new DataFormatId(attr.FormatName, version);
                    DataFormat format = new DataFormat(id);
                    // Contains depends on DataFormat equality, so duplicates are skipped only as
                    // far as that equality treats two formats with the same id as equal.
                    if (!dataFormats.Contains(format))
                    {
                        dataFormats.Add(format);
                    }
                    
                    
                    IObjectEncoder encoder = attr.GetObjectEncoder(DataFormatRegistry.Instance);
                    IDataDecoder decoder = attr.GetDataDecoder(DataFormatRegistry.Instance);
                    
                    if (encoder != null)
                    {
                        // Dictionary.Add throws when two attributes produce an encoder or decoder
                        // for the same name and version.
                        encoders.Add(id, encoder);
                    }
                    
                    if (decoder != null)
                    {
                        decoders.Add(id, decoder);
                    }
                }

            }
            
            // A single info is produced per format id: encoder-only and paired ids in this loop,
            // decoder-only ids in the next one.
            foreach (KeyValuePair<DataFormatId, IObjectEncoder> entry in encoders)
            {
                IDataDecoder dataDecoder;
                decoders.TryGetValue(entry.Key, out dataDecoder);
                infos.Add(new PersistenceInfo(type, entry.Key, entry.Value, dataDecoder));
            }

            foreach (KeyValuePair<DataFormatId, IDataDecoder> entry in decoders)
            {
                if (!encoders.ContainsKey(entry.Key))
                {
                    infos.Add(new PersistenceInfo(type, entry.Key, null, entry.Value));
                }
            }
            
            return infos.AsReadOnly();
        }
        
        [Obsolete("Use the CreateAttributeBasedCodecs method instead")]
        public static IPersistenceInfo[] CreateCodecs(Type type, Dictionary<string, List<DataFormat>> formatNameToDataFormats)
        {
            return IListToArray(CreateAttributeBasedCodecs(type, formatNameToDataFormats));
        }
        
        public static IList<IPersistenceInfo> CreateAttributeBasedCodecs(Type type, Dictionary<string, List<DataFormat>> formatNameToDataFormats)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            
            IDictionary<DataFormatId, IPersistenceInfo> infos = new Dictionary<DataFormatId, IPersistenceInfo>();
            

            foreach (MatchingFieldsProviderAttribute attr in type.GetCustomAttributes(typeof(MatchingFieldsProviderAttribute), false))
            {
                if (!DataFormat.IsValidName(attr.FormatName))
                {
                    throw new PersistenceAttributeException(
                        string.Format(CultureInfo.CurrentUICulture,
                                      NonLocalizedResources.IncorrectName, attr.FormatName, "format name")
                        );
                }

                if (attr.Versions == null)
                    throw new PersistenceAttributeException(NonLocalizedResources.FieldWithoutVersion);

                foreach (long version in attr.Versions)
                {
                    DataFormatId id = new DataFormatId(attr.FormatName, version);
                    // The first provider attribute for a given id wins; the ImplicitFormat ids
                    // below are added only when no matching-fields info already took that id.
                    if (!infos.ContainsKey(id))
                    {
                        PersistenceAttributeData data = PersistenceAttributeData.Create(type, id);
                        infos.Add(id, new GenericPersistentInfo(data));
                    }
                }
            }
            
            foreach (ImplicitFormatAttribute attr in type.GetCustomAttributes(typeof(ImplicitFormatAttribute), false))
            {
                if (!DataFormat.IsValidName(attr.FormatName))
                {
                    throw new PersistenceAttributeException(
                        string.Format(CultureInfo.CurrentUICulture,
                                      NonLocalizedResources.IncorrectName, attr.FormatName, "format name")
                        );
                }

                // An implicit format contributes codecs only if its formats were registered
                // beforehand, normally by CreateDataFormatFromFieldHandler; otherwise it is
                // skipped without error.
                if (formatNameToDataFormats.ContainsKey(attr.FormatName))
                {
                    List<DataFormat> formats = formatNameToDataFormats[attr.FormatName];
                    foreach (DataFormat format in formats)
                    {
                        DataFormatId id = format.Id;
                        if (!infos.ContainsKey(id))
                        {
                            FieldHandlerAttributeData data = FieldHandlerAttributeData.Create(type, format.Id);
                            infos.Add(id, new GenericFieldHandlerPersistentInfo(data));
                        }
                    }
                }
                
            }

            List<IPersistenceInfo> r = new List<IPersistenceInfo>(infos.Values);
            return r.AsReadOnly();
        }

        //Load object format from a file
        private static DataFormat[] LoadFormatFromStream(Stream file)
        {
            XmlReader reader = null;
            try
            {
                XmlTextReader textReader = new XmlTextReader(file);
                // Clearing the resolver stops external entities and DTDs referenced by the
                // embedded XML from being fetched.
                textReader.XmlResolver = null;
                reader = textReader;
            }
            catch (IOException)
            {
                // xmlreader opens the stream, it may fail. While the exception is still thrown, the reader must be closed.
                if (reader != null && reader.ReadState != ReadState.Closed)
                {
                    reader.Close();
                }

                throw;
            }
            
            try
            {
                // Parse and format errors are mapped to data exceptions and I/O errors to support
                // exceptions, so callers do not deal with System.Xml exception types.
                return Read(reader);
            }
            catch (IOException ex)
            {
                throw new StorageSupportException(LocalizedResources.IOError, ex);
            }
            catch (XmlException ex)
            {
                throw new StorageDataException(NonLocalizedResources.InvalidData, ex);
            }
            catch (System.Xml.Schema.XmlSchemaException ex)
            {
                throw new StorageDataException(NonLocalizedResources.InvalidData, ex);
            }
            catch (FormatException ex)
            {
                throw new StorageDataException(NonLocalizedResources.InvalidData, ex);
            }
            finally
            {
                // The reader is closed on every exit; Read also closes it itself, so the check
                // avoids a second close.
                if (reader != null && reader.ReadState != ReadState.Closed)
                {
                    reader.Close();
                }
            }
        }

        // read method retrieves the different formats to use in the analysis of an xml document
        private static DataFormat[] Read(XmlReader reader)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);

            int i = 0;
            // Declarations, comments and whitespace before the root are skipped. A document with
            // no element leaves i equal to Count, and the indexer then throws.
            while (i < doc.ChildNodes.Count && !(doc.ChildNodes[i] is XmlElement))
                i++;

            XmlNode formatListNode = doc.ChildNodes[i];
            List<DataFormat> dataFormatList = new List<DataFormat>();

            // Each child of the root element is expected to be one format definition carrying a
            // "name" attribute.
            foreach (XmlNode node in formatListNode.ChildNodes)
            {
                if (!(node is XmlElement))
                    continue;

                DataFormat[] formats = ReadDataFormats(node);
                
                foreach (DataFormat df in formats)
                {
                    dataFormatList.Add(df);
                }
            }

            reader.Close();

            return dataFormatList.ToArray();
        }

        private static DataFormat[] ReadDataFormats(XmlNode node)
        {
            // creating the format name
            string formatName = string.Empty;

            // A format node without a "name" attribute keeps the empty name, which is then used as
            // it is for every version.
            foreach (XmlNode attribute in node.Attributes)
            {
                if(attribute.Name == "name")
                {
                    formatName = attribute.InnerText;
                    break;
                }
            }

            // creating the data version associated with the name
            
            IDictionary<long, IList<DataField>> dataFieldsByVersions = GetDataFieldsByVersions(node);
            
            IDictionary<long, List<DataFormatId>> versionsToIncludedFormats = new Dictionary<long, List<DataFormatId>>();
            
            VersionRange includedVersions = null;
            foreach (XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
                    case "Include":
                        foreach (XmlNode attribute in childNode.Attributes)
                        {
                            switch (attribute.Name)
                            {
                                case "version":
                                    includedVersions = new VersionRange(attribute.InnerText);
                                    break;
                            }
                        }
                        
                        foreach (XmlNode incNode in childNode.ChildNodes)
                        {
                            string incName = "";
                            long incVersion = -1;
                            foreach (XmlNode attribute in incNode.Attributes)
                            {
                                switch (attribute.Name)
                                {
                                    case "name":
                                        incName = attribute.InnerText;
                                        break;
                                    case "version":
                                        // An included format without a version attribute is
                                        // recorded with version -1.
                                        incVersion = Convert.ToInt64(attribute.InnerText, CultureInfo.InvariantCulture);
                                        break;
                                }
                            }
                            
                            // includedVersions keeps the value from the last "version" attribute
                            // seen on any Include element of this node, and is null if none was
                            // given, in which case enumerating it throws.
                            foreach (long version in includedVersions)
                            {
                                if (!versionsToIncludedFormats.ContainsKey(version))
                                    versionsToIncludedFormats.Add(version, new List<DataFormatId>());
                                
                                versionsToIncludedFormats[version].Add(new DataFormatId(incName, incVersion));
                            }
                        }
                        break;
                }
            }
            
            List<DataFormat> dataFormatList = new List<DataFormat>();
            if (dataFieldsByVersions.Count > 0)
            {
                //Dataformat creation
                foreach (long dataVersion in dataFieldsByVersions.Keys)
                {
                    // The key is narrowed to int before the lookup; the dictionary is keyed by
                    // long, so the int converts back and finds the same entry only while the
                    // version fits in an int.
                    int version = (int)dataVersion;
                    IList<DataField> dataFieldsUsed = dataFieldsByVersions[version];
                    
                    DataFormat df;
                    if (versionsToIncludedFormats.ContainsKey(version))
                        df = new DataFormat(new DataFormatId(formatName, version), dataFieldsUsed, versionsToIncludedFormats[version]);
                    else
                        df = new DataFormat(new DataFormatId(formatName, version), dataFieldsUsed);
                    
                    dataFormatList.Add(df);
                }
            }
            else if (versionsToIncludedFormats.Count == 0)
            {
                // if both the field list and include list are empty, there is a problem at some place
                dataFormatList.Add(new DataFormat(new DataFormatId(formatName, 1)));
            }
            else
            {
                foreach (long version in versionsToIncludedFormats.Keys)
                {
                    dataFormatList.Add(new DataFormat(new DataFormatId(formatName, version), versionsToIncludedFormats[version]));
                }
            }

            return dataFormatList.ToArray();
        }

        private static IDictionary<long, IList<DataField>> GetDataFieldsByVersions(XmlNode node)
        {
            DataField field = null;
            IDictionary<long, IList<DataField>> versionsToFields = new Dictionary<long, IList<DataField>>();
            
            foreach (XmlNode fieldNode in node.ChildNodes)
            {
                if (fieldNode.Name != "Field")
                    continue;
                
                int minCount = 0;
                int maxCount = -1;
                // A Field element without a "versions" attribute leaves this null, and the loop
                // that adds the field to its versions then throws.
                VersionRange versions = null;
                string name = string.Empty;
                DataFieldType type = DataFieldType.Undefined;
                bool canMixFormats = false;
                List<DataFormatId> ids = new List<DataFormatId>();
                
                foreach (XmlNode attribute in fieldNode.Attributes)
                {
                    switch (attribute.Name)
                    {
                        case "versions":
                            versions = new VersionRange(attribute.InnerText);
                            break;
                            
                        case "minCount":
                            minCount = Convert.ToInt32(attribute.InnerText, CultureInfo.InvariantCulture);
                            break;
                            
                        case "maxCount":
                            maxCount = Convert.ToInt32(attribute.InnerText, CultureInfo.InvariantCulture);
                            break;
                            
                        case "name":
                            name = attribute.InnerText;
                            break;
                            
                        case "type":
                            // An unrecognized type string leaves the field as Undefined instead of
                            // failing.
                            switch (attribute.InnerText)
                            {
                                case "String":
                                    type = DataFieldType.String;
                                    break;
                                    
                                case "BinaryData":
                                    type = DataFieldType.BinaryData;
                                    break;
                                    
                                case "Boolean":
                                    type = DataFieldType.Boolean;
                                    break;
                                    
                                case "Byte":
                                    type = DataFieldType.Byte;
                                    break;
                                    
                                case "Char":
                                    type = DataFieldType.Char;
                                    break;
                                    
                                case "DateTime":
                                    type = DataFieldType.DateTime;
                                    break;
                                    
                                case "Float32":
                                    type = DataFieldType.Float32;
                                    break;
                                    
                                case "Float64":
                                    type = DataFieldType.Float64;
                                    break;
                                    
                                case "Integer16":
                                    type = DataFieldType.Integer16;
                                    break;
                                    
                                case "Integer32":
                                    type = DataFieldType.Integer32;
                                    break;
                                    
                                case "Integer64":
                                    type = DataFieldType.Integer64;
                                    break;
                                    
                                case "Object":
                                    type = DataFieldType.Object;
                                    break;
                            }
                            break;
                    }
                }
                
                // Each child element of a Field must carry canMixFormats, and each of its children
                // must carry both name and versions; a missing attribute throws
                // NullReferenceException. When several children are present, the last
                // canMixFormats value wins.
                foreach (XmlNode childNode in fieldNode.ChildNodes)
                {
                    canMixFormats = Convert.ToBoolean(childNode.Attributes["canMixFormats"].InnerText, CultureInfo.InvariantCulture);
                    foreach (XmlNode formatNode in childNode.ChildNodes)
                    {
                        VersionRange formatVersions = new VersionRange(formatNode.Attributes["versions"].InnerText);
                        foreach (long version in formatVersions)
                        {
                            ids.Add(new DataFormatId(formatNode.Attributes["name"].InnerText, version));
                        }
                    }
                }
                
                // Create DataField.
                if (ids.Count == 0)
                {
                    field = new DataField(name, type, minCount, maxCount);
                }
                else
                {
                    field = new DataField(name, minCount, maxCount, new ContentFormat(ids.ToArray(), canMixFormats));
                }
                
                // Add Field to versions.
                foreach (long version in versions)
                {
                    if (!versionsToFields.ContainsKey(version))
                        versionsToFields.Add(version, new List<DataField>());
                    
                    versionsToFields[version].Add(field);
                }
            }
            
            return versionsToFields;
        }

        private class AttributeBasedEncoder : IObjectEncoder
        {
            private readonly PersistenceAttributeData attributeData;
            
            public AttributeBasedEncoder(PersistenceAttributeData attributeData)
            {
                this.attributeData = attributeData;
            }
            
            /// <summary>
            /// Base-type encoders run before this type's own fields are written into the same
            /// destination.
            /// </summary>
            public void Encode(object source, IPersistentObject destination, IPersistenceContext context)
            {
                IObjectEncoder[] baseEncoders = attributeData.GetBaseEncoders(context);
                foreach (IObjectEncoder encoder in baseEncoders)
                {
                    encoder.Encode(source, destination, context);
                }
                
                // Populate takes source by ref, so what it leaves there is the value that finally
                // takes effect for the caller.
                attributeData.Populate(destination, ref source, context);
            }
        }

        private class FieldHandlerBasedEncoder : IObjectEncoder
        {
            private readonly FieldHandlerAttributeData fieldHandlerData;
            
            public FieldHandlerBasedEncoder(FieldHandlerAttributeData fieldHandlerData)
            {
                this.fieldHandlerData = fieldHandlerData;
            }
            
            public void Encode(object source, IPersistentObject destination, IPersistenceContext context)
            {
                fieldHandlerData.Populate(destination, ref source, context);
            }
        }

        /// <summary>
        /// The default members do nothing: Allocate returns null and Init reports that no fixup is
        /// needed. Subclasses override only the phase their constraints use.
        /// </summary>
        private abstract class AttributeBasedDecoder : IDataDecoder
        {
            private readonly DecoderFlags flags;
            private readonly PersistenceAttributeData attributeData;

            public DecoderFlags Flags
            {
                get { return flags; }
            }

            protected PersistenceAttributeData AttributeData
            {
                get { return attributeData; }
            }
            
            protected Type Type
            {
                get { return attributeData.Type; }
            }
            
            protected AttributeBasedDecoder(DecoderFlags flags, PersistenceAttributeData attributeData)
            {
                this.flags = flags;
                this.attributeData = attributeData;
            }
            
            public abstract DecoderConstraints GetAllocateConstraints(IPersistenceContext context);
            public abstract DecoderConstraints GetInitConstraints(IPersistenceContext context);
            
            #region IDataDecoder Membres
            
            public virtual object Allocate(IPersistentObject source, IPersistenceContext context, out object tag)
            {
                tag = null;

                return null;
            }

            public virtual bool Init(IPersistentObject source, object destination, IPersistenceContext context, ref object tag)
            {
                return false;
            }

            public virtual void Fixup(object instance, IPersistenceContext context, ref object tag)
            {
            }
            
            #endregion
        }
        
        private class AttributeBasedStructDecoder : AttributeBasedDecoder
        {
            public AttributeBasedStructDecoder(PersistenceAttributeData attributeData) : base(DecoderFlags.ValueType, attributeData)
            {
            }
            
            public override DecoderConstraints GetAllocateConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.AllObjectFields;
            }
            
            public override DecoderConstraints GetInitConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.Unused;
            }
            
            /// <summary>
            /// A value type is built whole during allocation, without calling any constructor. Base
            /// decoders run on the source for their side effects; their instances are discarded and
            /// their tag is overwritten.
            /// </summary>
            public override object Allocate(IPersistentObject source, IPersistenceContext context, out object tag)
            {
                object instance = FormatterServices.GetSafeUninitializedObject(Type);
                foreach (IDataDecoder decoder in AttributeData.GetBaseDecoders(context))
                {
                    decoder.Allocate(source, context, out tag);
                }
                
                AttributeData.Populate(ref instance, source, context);
                tag = null;
                
                return instance;
            }
        }
        
        private class AttributeBasedObjectDecoder : AttributeBasedDecoder
        {
            public AttributeBasedObjectDecoder(PersistenceAttributeData attributeData)
                : base(DecoderFlags.None, attributeData)
            {
            }
            
            public override DecoderConstraints GetAllocateConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.Unused;
            }
            
            public override DecoderConstraints GetInitConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.NoObjectFields;
            }
            
            /// <summary>
            /// A fixup is requested when this type has post actions or any base decoder asks for
            /// one. Base decoders fill the destination before this type's own fields do.
            /// </summary>
            public override bool Init(IPersistentObject source, object destination, IPersistenceContext context, ref object tag)
            {
                bool result = AttributeData.HasPostActions;
                
                foreach (IDataDecoder decoder in AttributeData.GetBaseDecoders(context))
                {
                    result |= decoder.Init(source, destination, context, ref tag);
                }
                
                AttributeData.Populate(ref destination, source, context);
                return result;
            }

            public override void Fixup(object instance, IPersistenceContext context, ref object tag)
            {
                foreach (IDataDecoder decoder in AttributeData.GetBaseDecoders(context))
                {
                    decoder.Fixup(instance, context, ref tag);
                }
                
                // Post actions run only after all base fixups are done, so they see a fully fixed
                // object.
                AttributeData.InvokePostActions(ref instance);
            }
        }
        
        private abstract class FieldHandlerBasedDecoder : IDataDecoder
        {
            protected readonly DecoderFlags flags;
            protected readonly FieldHandlerAttributeData fieldHandlerData;
            
            public Type Type
            {
                get { return fieldHandlerData.Type; }
            }
            
            public FieldHandlerBasedDecoder(DecoderFlags flags, FieldHandlerAttributeData fieldHandlerData)
            {
                this.flags = flags;
                this.fieldHandlerData = fieldHandlerData;
            }
            
            public DecoderFlags Flags
            {
                get { return flags; }
            }
            
            public abstract DecoderConstraints GetAllocateConstraints(IPersistenceContext context);
            public abstract DecoderConstraints GetInitConstraints(IPersistenceContext context);
            
            #region IDataDecoder Membres
            
            public virtual object Allocate(IPersistentObject source, IPersistenceContext context, out object tag)
            {
                tag = null;

                return null;
            }

            public virtual bool Init(IPersistentObject source, object destination, IPersistenceContext context, ref object tag)
            {
                return false;
            }

            public virtual void Fixup(object instance, IPersistenceContext context, ref object tag)
            {
            }
            
            #endregion
        }
        
        private class FieldHandlerBasedStructDecoder : FieldHandlerBasedDecoder
        {
            public FieldHandlerBasedStructDecoder(FieldHandlerAttributeData fieldHandlerData)
                : base(DecoderFlags.ValueType, fieldHandlerData)
            {
            }
            
            public override DecoderConstraints GetAllocateConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.AllObjectFields;
            }
            
            public override DecoderConstraints GetInitConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.Unused;
            }
            
            /// <summary>
            /// The struct variant does not look at a "super" child, so base-type data is not
            /// decoded for value types.
            /// </summary>
            public override object Allocate(IPersistentObject source, IPersistenceContext context, out object tag)
            {
                object instance = FormatterServices.GetSafeUninitializedObject(Type);
                fieldHandlerData.Populate(ref instance, source, context);

                tag = null;
                return instance;
            }
        }

        private class FieldHandlerBasedObjectDecoder : FieldHandlerBasedDecoder
        {
            public FieldHandlerBasedObjectDecoder(FieldHandlerAttributeData fieldHandlerData)
                : base(DecoderFlags.None, fieldHandlerData)
            {
            }
            
            public override DecoderConstraints GetAllocateConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.Unused;
            }
            
            public override DecoderConstraints GetInitConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.NoObjectFields;
            }
            
            /// <summary>
            /// The own fields are filled first, then the "super" child, if present, is decoded into
            /// the same instance using the base type's decoder for the stored format id. It always
            /// returns true, so Fixup is requested even though it does nothing.
            /// </summary>
            public override bool Init(IPersistentObject source, object destination, IPersistenceContext context, ref object tag)
            {
                if (source == null)
                    throw new ArgumentNullException("source");
                
                if (context == null)
                    throw new ArgumentNullException("context");
                
                fieldHandlerData.Populate(ref destination, source, context);
                
                IPersistentObject baseObject = source.GetChild("super");
                if (baseObject != null)
                {
                    Type objectType = fieldHandlerData.Type;
                    Type baseType = objectType.BaseType;
                    DataFormatId id = baseObject.FormatId;
                    
                    IDataDecoder decoder = context.GetDataDecoder(id, baseType);
                    
                    // A stored base-type record that has no registered decoder is an error, not
                    // something silently skipped.
                    if (decoder == null)
                    {
                        throw new MissingCodecException(
                            string.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.MissingCodec,
                                          baseType.Name, id.Name, id.Version));
                    }
                    else
                    {
                        decoder.Init(baseObject, destination, context, ref tag);
                    }
                }
                
                return true;
            }
            
            public override void Fixup(object instance, IPersistenceContext context, ref object tag)
            {
            }
        }
        
        /// <summary>
        /// Serves exactly one (type, format id) pair; CanEncode and CanDecode match only that exact
        /// type, not subclasses.
        /// </summary>
        private class GenericPersistentInfo : IPersistenceInfo
        {
            private readonly PersistenceAttributeData data;
            
            public GenericPersistentInfo(PersistenceAttributeData data)
            {
                this.data = data;
            }
            
            #region IPersistenceInfo Membres
            
            public IObjectEncoder GetObjectEncoder(IPersistenceContext context)
            {
                if (context == null)
                    throw new ArgumentNullException("context");
                
                return new AttributeBasedEncoder(data);
            }

            public IDataDecoder GetDataDecoder(IPersistenceContext context)
            {
                if (context == null)
                    throw new ArgumentNullException("context");
                
                IDataDecoder decoder;
                // Value types are decoded in the allocate phase and reference types in the init
                // phase, which matches the constraints each decoder reports.
                if (data.Type.IsValueType)
                {
                    decoder = new AttributeBasedStructDecoder(data);
                }
                else
                {
                    decoder = new AttributeBasedObjectDecoder(data);
                }
                return decoder;
            }

            public IEnumerable<InfoKey> Keys
            {
                get
                {
                    return new InfoKey[] {new InfoKey(data.Type, data.FormatId)};
                }
            }

            IEnumerable IPersistenceInfo.Keys
            {
                get { return Keys; }
            }
            
            public bool CanEncode(Type type, DataFormatId formatId)
            {
                if (data.Type.Equals(type))
                {
                    return data.FormatId.Equals(formatId);
                }
                else
                {
                    return false;
                }
            }

            public bool CanDecode(DataFormatId formatId, Type type)
            {
                if (data.Type.Equals(type))
                {
                    return data.FormatId.Equals(formatId);
                }
                else
                {
                    return false;
                }
            }
            
            #endregion
        }
        
        /// <summary>
        /// Same one-pair rule as GenericPersistentInfo, built from field handler data instead.
        /// </summary>
        private class GenericFieldHandlerPersistentInfo : IPersistenceInfo
        {
            private readonly FieldHandlerAttributeData data;
            
            public GenericFieldHandlerPersistentInfo(FieldHandlerAttributeData data)
            {
                this.data = data;
            }
            
            #region IPersistenceInfo Membres
            
            public IObjectEncoder GetObjectEncoder(IPersistenceContext context)
            {
                if (context == null)
                    throw new ArgumentNullException("context");
                
                return new FieldHandlerBasedEncoder(data);
            }

            public IDataDecoder GetDataDecoder(IPersistenceContext context)
            {
                if (context == null)
                    throw new ArgumentNullException("context");
                
                IDataDecoder decoder;
                if (data.Type.IsValueType)
                {
                    decoder = new FieldHandlerBasedStructDecoder(data);
                }
                else
                {
                    decoder = new FieldHandlerBasedObjectDecoder(data);
                }
                return decoder;
            }

            public IEnumerable<InfoKey> Keys
            {
                get
                {
                    return new InfoKey[] {new InfoKey(data.Type, data.FormatId)};
                }
            }

            IEnumerable IPersistenceInfo.Keys
            {
                get { return Keys; }
            }
            
            public bool CanEncode(Type type, DataFormatId formatId)
            {
                if (data.Type.Equals(type))
                {
                    return data.FormatId.Equals(formatId);
                }
                else
                {
                    return false;
                }
            }

            public bool CanDecode(DataFormatId formatId, Type type)
            {
                if (data.Type.Equals(type))
                {
                    return data.FormatId.Equals(formatId);
                }
                else
                {
                    return false;
                }
            }
            
            #endregion
        }
    }
}
