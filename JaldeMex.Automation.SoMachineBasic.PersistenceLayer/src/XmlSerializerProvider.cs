using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.PersistenceLayer
{
    /// <summary>
    /// Gives the serializer of a persisted type.
    /// </summary>
    public interface ITypeSerializerProvider
    {
        XmlSerializer GetSerializer(Type type);
    }

    /// <summary>
    /// XML serializers, made once per type.
    /// </summary>
    public class XmlSerializerProvider : ITypeSerializerProvider
    {
        private readonly IManagementLevelService managementLevelService;
        private readonly Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();

        public XmlSerializerProvider(IManagementLevelService managementLevelService)
        {
            this.managementLevelService = managementLevelService;
        }

        public XmlSerializer GetSerializer(Type type)
        {
            lock (serializers)
            {
                XmlSerializer serializer;
                if (!serializers.TryGetValue(type, out serializer))
                {
                    serializer = new XmlSerializer(type);
                    serializers[type] = serializer;
                }
                return serializer;
            }
        }
    }
}
