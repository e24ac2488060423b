using System;
using System.Collections.Generic;
using System.Reflection;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Reflection data of one type for one version of its implicit format: the fields declared
    /// on the type whose <see cref="FieldHandlerAttribute"/> includes that version. The base
    /// type's part is written to and read from the "super" child.
    /// </summary>
    internal sealed class FieldHandlerAttributeData
    {
        private const BindingFlags DeclaredOnlyFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        private readonly Type type;
        private readonly DataFormatId formatId;
        private readonly List<KeyValuePair<FieldInfo, FieldHandlerAttribute>> fields = new List<KeyValuePair<FieldInfo, FieldHandlerAttribute>>();

        private FieldHandlerAttributeData(Type type, DataFormatId formatId)
        {
            this.type = type;
            this.formatId = formatId;
        }

        public Type Type
        {
            get { return type; }
        }

        public DataFormatId FormatId
        {
            get { return formatId; }
        }

        /// <summary>
        /// Collects the handled fields of the type for the version of the format id.
        /// </summary>
        public static FieldHandlerAttributeData Create(Type type, DataFormatId formatId)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            FieldHandlerAttributeData data = new FieldHandlerAttributeData(type, formatId);
            foreach (FieldInfo field in type.GetFields(DeclaredOnlyFlags))
            {
                foreach (FieldHandlerAttribute handler in field.GetCustomAttributes(typeof(FieldHandlerAttribute), false))
                {
                    if (handler.FormatVersions == null)
                        throw new PersistenceAttributeException(NonLocalizedResources.FieldWithoutVersion);

                    if (handler.FormatVersions.Includes(formatId.Version))
                        data.fields.Add(new KeyValuePair<FieldInfo, FieldHandlerAttribute>(field, handler));
                }
            }
            return data;
        }

        /// <summary>
        /// Writes the handled fields of <paramref name="source"/>, then the base type's part into
        /// the "super" child when the base type has an implicit format.
        /// </summary>
        public void Populate(IPersistentObject destination, ref object source, IPersistenceContext context)
        {
            if (destination == null)
                throw new ArgumentNullException("destination");

            foreach (KeyValuePair<FieldInfo, FieldHandlerAttribute> pair in fields)
            {
                object value = pair.Key.GetValue(source);
                PersistentFieldAttribute simple = pair.Value as PersistentFieldAttribute;
                if (value == null && (simple == null || simple.Fields[0].Type != DataFieldType.Object))
                    continue;

                pair.Value.ValueWriter.Write(value, destination);
            }

            Type baseType = type.BaseType;
            DataFormatId baseId;
            if (baseType != null && TryGetLatestFormatId(baseType, out baseId))
            {
                IObjectEncoder encoder = context.GetObjectEncoder(baseType, baseId);
                if (encoder == null)
                {
                    throw new MissingCodecException(string.Format(System.Globalization.CultureInfo.CurrentUICulture,
                        NonLocalizedResources.MissingCodec, baseType.Name, baseId.Name, baseId.Version));
                }
                encoder.Encode(source, destination.CreateChild("super", baseId), context);
            }
        }

        /// <summary>
        /// Reads the handled fields into <paramref name="instance"/>; a field missing from the
        /// source leaves its member as it is. Write-only fields are not read.
        /// </summary>
        public void Populate(ref object instance, IPersistentObject source, IPersistenceContext context)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            foreach (KeyValuePair<FieldInfo, FieldHandlerAttribute> pair in fields)
            {
                PersistentFieldAttribute simple = pair.Value as PersistentFieldAttribute;
                if (simple != null && simple.WriteOnly)
                    continue;

                object value = pair.Value.ValueReader.Read(source);
                if (value == null)
                    continue;

                pair.Key.SetValue(instance, PersistenceAttributeData.ConvertValue(value, pair.Key.FieldType));
            }
        }

        /// <summary>
        /// The highest version registered for the implicit format of the type.
        /// </summary>
        private static bool TryGetLatestFormatId(Type type, out DataFormatId id)
        {
            id = new DataFormatId();
            object[] attrs = type.GetCustomAttributes(typeof(ImplicitFormatAttribute), false);
            if (attrs.Length == 0)
                return false;

            string name = ((ImplicitFormatAttribute)attrs[0]).FormatName;
            bool found = false;
            for (long version = 1; DataFormatRegistry.Instance.Contains(new DataFormatId(name, version)); version++)
            {
                id = new DataFormatId(name, version);
                found = true;
            }
            return found;
        }
    }
}
