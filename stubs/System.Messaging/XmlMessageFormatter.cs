// Stand-in for System.Messaging's IMessageFormatter, XmlMessageFormatter and MessageQueueException
// (MSMQ is not served): bodies are XML-serialized; reading picks the first target type the XML fits.
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace System.Messaging
{
    public interface IMessageFormatter
    {
        object Read(Message message);

        void Write(Message message, Stream stream);
    }

    public class XmlMessageFormatter : IMessageFormatter
    {
        public XmlMessageFormatter()
            : this(new Type[0])
        {
        }

        public XmlMessageFormatter(Type[] targetTypes)
        {
            this.TargetTypes = targetTypes;
        }

        public Type[] TargetTypes { get; set; }

        public object Read(Message message)
        {
            foreach (Type type in this.TargetTypes)
            {
                message.BodyStream.Position = 0;
                XmlSerializer serializer = new XmlSerializer(type);
                using (XmlReader reader = XmlReader.Create(message.BodyStream, new XmlReaderSettings { CloseInput = false }))
                {
                    if (serializer.CanDeserialize(reader))
                    {
                        return serializer.Deserialize(reader);
                    }
                }
            }

            throw new InvalidOperationException("Cannot find a formatter capable of reading this message.");
        }

        public void Write(Message message, Stream stream)
        {
            new XmlSerializer(message.Body.GetType()).Serialize(stream, message.Body);
        }
    }

    public class MessageQueueException : Exception
    {
        public MessageQueueException(string message)
            : base(message)
        {
        }
    }
}
