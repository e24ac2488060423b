using System;
using System.Runtime.Serialization;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Lets the cable files hold System.Type values (each electrical property keeps its owner type),
    /// which this runtime's BinaryFormatter no longer writes itself: a type is stored by its
    /// assembly-qualified name and read back as that type.
    /// </summary>
    internal sealed class TypeSerializationSurrogate : ISerializationSurrogate
    {
        public static SurrogateSelector CreateSelector()
        {
            var selector = new SurrogateSelector();
            selector.AddSurrogate(typeof(Type).GetType(), new StreamingContext(StreamingContextStates.All), new TypeSerializationSurrogate());
            return selector;
        }

        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(TypeReference));
            info.AddValue("Name", ((Type)obj).AssemblyQualifiedName);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            return Type.GetType(info.GetString("Name"), true);
        }

        [Serializable]
        private sealed class TypeReference : ISerializable, IObjectReference
        {
            private readonly string name;

            private TypeReference(SerializationInfo info, StreamingContext context)
            {
                this.name = info.GetString("Name");
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                throw new NotSupportedException();
            }

            public object GetRealObject(StreamingContext context)
            {
                return Type.GetType(this.name, true);
            }
        }
    }
}
