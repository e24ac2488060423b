using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Reflection data of one type for one data format: the fields and properties marked with
    /// <see cref="MatchingFieldAttribute"/> for that format, and the methods marked with
    /// <see cref="PostActionAttribute"/>. It copies the members to and from persistent objects.
    /// </summary>
    internal sealed class PersistenceAttributeData
    {
        private const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        private readonly Type type;
        private readonly DataFormatId formatId;
        private readonly List<KeyValuePair<MemberInfo, string>> members = new List<KeyValuePair<MemberInfo, string>>();
        private readonly List<MethodInfo> postActions = new List<MethodInfo>();

        private PersistenceAttributeData(Type type, DataFormatId formatId)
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

        public bool HasPostActions
        {
            get { return postActions.Count > 0; }
        }

        /// <summary>
        /// Collects the members of the type that match the format id, and its post actions
        /// sorted by their order.
        /// </summary>
        public static PersistenceAttributeData Create(Type type, DataFormatId formatId)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            PersistenceAttributeData data = new PersistenceAttributeData(type, formatId);
            foreach (MemberInfo member in type.GetMembers(MemberFlags))
            {
                if (!(member is FieldInfo) && !(member is PropertyInfo))
                    continue;

                foreach (MatchingFieldAttribute attr in member.GetCustomAttributes(typeof(MatchingFieldAttribute), false))
                {
                    if (attr.Versions == null)
                        throw new PersistenceAttributeException(NonLocalizedResources.FieldWithoutVersion);

                    if (attr.Matches(formatId))
                        data.members.Add(new KeyValuePair<MemberInfo, string>(member, attr.FieldName));
                }
            }

            SortedList<int, MethodInfo> actions = new SortedList<int, MethodInfo>();
            foreach (MethodInfo method in type.GetMethods(MemberFlags))
            {
                foreach (PostActionAttribute attr in method.GetCustomAttributes(typeof(PostActionAttribute), false))
                {
                    actions.Add(attr.Order, method);
                }
            }
            data.postActions.AddRange(actions.Values);
            return data;
        }

        /// <summary>
        /// Encoders of the base types for the formats that this format includes.
        /// </summary>
        public IObjectEncoder[] GetBaseEncoders(IPersistenceContext context)
        {
            List<IObjectEncoder> encoders = new List<IObjectEncoder>();
            foreach (DataFormatId includedId in GetIncludedFormatIds(context))
            {
                for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
                {
                    IObjectEncoder encoder = context.GetObjectEncoder(baseType, includedId);
                    if (encoder != null)
                    {
                        encoders.Add(encoder);
                        break;
                    }
                }
            }
            return encoders.ToArray();
        }

        /// <summary>
        /// Decoders of the base types for the formats that this format includes.
        /// </summary>
        public IDataDecoder[] GetBaseDecoders(IPersistenceContext context)
        {
            List<IDataDecoder> decoders = new List<IDataDecoder>();
            foreach (DataFormatId includedId in GetIncludedFormatIds(context))
            {
                for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
                {
                    IDataDecoder decoder = context.GetDataDecoder(includedId, baseType);
                    if (decoder != null)
                    {
                        decoders.Add(decoder);
                        break;
                    }
                }
            }
            return decoders.ToArray();
        }

        /// <summary>
        /// Writes the matching members of <paramref name="source"/> into <paramref name="destination"/>.
        /// Null values are not written; a collection member writes one value per item.
        /// </summary>
        public void Populate(IPersistentObject destination, ref object source, IPersistenceContext context)
        {
            if (destination == null)
                throw new ArgumentNullException("destination");

            DataFieldGroup fields = context == null ? null : context.GetFields(formatId);
            foreach (KeyValuePair<MemberInfo, string> pair in members)
            {
                object value = GetMemberValue(pair.Key, source);
                if (value == null)
                    continue;

                DataFieldType fieldType = (fields != null && fields.Contains(pair.Value)) ? fields[pair.Value].Type : DataFieldType.Undefined;
                if (value is IEnumerable && !(value is string) && !(value is byte[]))
                {
                    foreach (object item in (IEnumerable)value)
                        WriteValue(destination, pair.Value, item, fieldType);
                }
                else
                {
                    WriteValue(destination, pair.Value, value, fieldType);
                }
            }
        }

        /// <summary>
        /// Reads the matching members of <paramref name="instance"/> from <paramref name="source"/>.
        /// A field missing from the source leaves its member as it is.
        /// </summary>
        public void Populate(ref object instance, IPersistentObject source, IPersistenceContext context)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            foreach (KeyValuePair<MemberInfo, string> pair in members)
            {
                if (!source.Contains(pair.Value))
                    continue;

                IPersistentEntry entry = source[pair.Value];
                Type memberType = GetMemberType(pair.Key);
                object value;
                Type itemType = GetItemType(memberType);
                if (itemType != null)
                {
                    IList list = memberType.IsArray ? (IList)Array.CreateInstance(itemType, entry.Count) : (IList)Activator.CreateInstance(memberType);
                    for (int i = 0; i < entry.Count; i++)
                    {
                        if (memberType.IsArray)
                            list[i] = ConvertValue(entry[i], itemType);
                        else
                            list.Add(ConvertValue(entry[i], itemType));
                    }
                    value = list;
                }
                else
                {
                    value = entry.Count == 0 ? null : ConvertValue(entry[0], memberType);
                }
                SetMemberValue(pair.Key, instance, value);
            }
        }

        /// <summary>
        /// Calls the post actions of the type on the instance, in their order.
        /// </summary>
        public void InvokePostActions(ref object instance)
        {
            foreach (MethodInfo method in postActions)
            {
                method.Invoke(instance, null);
            }
        }

        private IEnumerable<DataFormatId> GetIncludedFormatIds(IPersistenceContext context)
        {
            DataFormat format = context == null ? DataFormatRegistry.Instance.GetFormat(formatId) : context.GetFormat(formatId);
            if (format == null)
                return new DataFormatId[0];
            List<DataFormatId> ids = new List<DataFormatId>();
            foreach (DataFormatId id in format.IncludedFormatIds)
                ids.Add(id);
            return ids;
        }

        private static void WriteValue(IPersistentObject destination, string name, object value, DataFieldType fieldType)
        {
            if (fieldType == DataFieldType.Object || (fieldType == DataFieldType.Undefined && DataField.GetDataFieldType(value.GetType()) == DataFieldType.Object && !value.GetType().IsEnum))
            {
                destination.AddObject(name, value);
            }
            else if (value.GetType().IsEnum)
            {
                if (fieldType == DataFieldType.String || fieldType == DataFieldType.Undefined)
                    destination.AddValue(name, value.ToString(), DataFieldType.String);
                else
                    destination.AddValue(name, Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture), fieldType);
            }
            else
            {
                destination.AddValue(name, value, fieldType);
            }
        }

        internal static object ConvertValue(object value, Type targetType)
        {
            if (value == null)
                return null;

            Type type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return (value is string) ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
            if (type == typeof(Guid) && value is string)
                return new Guid((string)value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static Type GetItemType(Type memberType)
        {
            if (memberType.IsArray)
                return memberType == typeof(byte[]) ? null : memberType.GetElementType();
            if (memberType.IsGenericType && memberType.GetGenericTypeDefinition() == typeof(List<>))
                return memberType.GetGenericArguments()[0];
            return null;
        }

        private static Type GetMemberType(MemberInfo member)
        {
            FieldInfo field = member as FieldInfo;
            return field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
        }

        private static object GetMemberValue(MemberInfo member, object instance)
        {
            FieldInfo field = member as FieldInfo;
            return field != null ? field.GetValue(instance) : ((PropertyInfo)member).GetValue(instance, null);
        }

        private static void SetMemberValue(MemberInfo member, object instance, object value)
        {
            FieldInfo field = member as FieldInfo;
            if (field != null)
                field.SetValue(instance, value);
            else
                ((PropertyInfo)member).SetValue(instance, value, null);
        }
    }
}
