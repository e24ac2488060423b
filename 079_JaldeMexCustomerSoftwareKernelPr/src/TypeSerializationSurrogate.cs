using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.Project
{
    /// <summary>
    /// Lets the project, diagram and cable files hold System.Type values (each electrical property
    /// keeps its owner type) and delegates (event handlers on serializable objects), which this
    /// runtime's BinaryFormatter no longer writes itself. A type is stored by its assembly-qualified
    /// name; a delegate by its type and, for each handler, its target (written in the graph like any
    /// other object, so a target that is not serializable fails the save) and its method. Both are
    /// read back without a selector.
    /// </summary>
    public sealed class TypeSerializationSurrogate : ISerializationSurrogate, ISurrogateSelector
    {
        private ISurrogateSelector next;

        public static ISurrogateSelector CreateSelector()
        {
            return new TypeSerializationSurrogate();
        }

        public void ChainSelector(ISurrogateSelector selector)
        {
            this.next = selector;
        }

        public ISurrogateSelector GetNextSelector()
        {
            return this.next;
        }

        public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            if (typeof(Type).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type))
            {
                selector = this;
                return this;
            }

            selector = null;
            return this.next == null ? null : this.next.GetSurrogate(type, context, out selector);
        }

        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            Delegate handlers = obj as Delegate;
            if (handlers == null)
            {
                info.SetType(typeof(TypeReference));
                info.AddValue("Name", ((Type)obj).AssemblyQualifiedName);
                return;
            }

            Delegate[] list = handlers.GetInvocationList();
            info.SetType(typeof(DelegateReference));
            info.AddValue("Type", handlers.GetType().AssemblyQualifiedName);
            info.AddValue("Count", list.Length);
            for (int i = 0; i < list.Length; i++)
            {
                MethodInfo method = list[i].Method;
                info.AddValue("Target" + i, list[i].Target);
                info.AddValue("Class" + i, method.DeclaringType.AssemblyQualifiedName);
                info.AddValue("Method" + i, method.Name);
                info.AddValue("Parameters" + i, method.GetParameters().Select(p => p.ParameterType.AssemblyQualifiedName).ToArray());
            }
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            throw new NotSupportedException();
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

        [Serializable]
        private sealed class DelegateReference : ISerializable, IObjectReference
        {
            private readonly SerializationInfo info;

            private DelegateReference(SerializationInfo info, StreamingContext context)
            {
                this.info = info;
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                throw new NotSupportedException();
            }

            public object GetRealObject(StreamingContext context)
            {
                Type type = Type.GetType(this.info.GetString("Type"), true);
                Delegate handlers = null;
                for (int i = 0; i < this.info.GetInt32("Count"); i++)
                {
                    Type[] parameters = ((string[])this.info.GetValue("Parameters" + i, typeof(string[]))).Select(p => Type.GetType(p, true)).ToArray();
                    MethodInfo method = Type.GetType(this.info.GetString("Class" + i), true).GetMethod(this.info.GetString("Method" + i),
                        BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly, null, parameters, null);
                    handlers = Delegate.Combine(handlers, Delegate.CreateDelegate(type, this.info.GetValue("Target" + i, typeof(object)), method));
                }

                return handlers;
            }
        }
    }
}
