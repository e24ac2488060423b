using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;

using JaldeMex.CustomerSoftware.Kernel.Project.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Project
{
    /// <summary>
    /// This class provides tools to serialize and deserialize the specified file.
    /// </summary>
    public static class BinSerializer
    {
        /// <summary>
        /// Check file existing, readOnly.
        /// </summary>
        /// <param name="filePath">the file path to check</param>
        /// <param name="toBeSave">true if the file has to be write, false if the file has to be read only</param>
        /// <returns>true if the file is OK</returns>
        /// <exception cref="PersistenceObjectException">if file is not exist or is readonly if the saving operation is requested.
        /// Or if the file is readonly or does not have an extension corresponding to a project.</exception>
        public static bool CheckIfFileProjectOk(string filePath, bool toBeSave)
        {
            FileInfo fileInfo = new FileInfo(filePath);

            if (fileInfo.Exists)
            {
                if (fileInfo.IsReadOnly)
                {
                    if (toBeSave)
                    {
                        throw new PersistenceObjectException("PersistenceObject.FileIsReadOnlyActionSave", PersistenceObjectExceptionDictionaryAccessor.Instance,
                            new StringNotifyingParameter(filePath));
                    }

                    throw new PersistenceObjectException("PersistenceObject.FileIsReadOnly", PersistenceObjectExceptionDictionaryAccessor.Instance,
                       new StringNotifyingParameter(filePath));
                }

                if (!string.Equals(Path.GetExtension(filePath), ".eac", StringComparison.OrdinalIgnoreCase))
                {
                    throw new PersistenceObjectException("PersistenceObject.UnknownFileExtension", PersistenceObjectExceptionDictionaryAccessor.Instance,
                         new StringNotifyingParameter(filePath));
                }
            }
            else
            {
                if (!toBeSave)
                {
                    throw new PersistenceObjectException("PersistenceObject.FileNotFound", PersistenceObjectExceptionDictionaryAccessor.Instance,
                        new StringNotifyingParameter(filePath));
                }
            }

            return true;
        }

        /// <summary>
        /// Restore an object from stream
        /// </summary>
        /// <typeparam name="T">The generic type of the serialized object</typeparam>
        /// <param name="serializableObject">The serialized object.</param>
        /// <param name="stream">The stream where to read</param>
        /// <returns>The serialized object if the restoring process succeed, null in other case.</returns>
        /// <exception cref="PersistenceObjectException">Any kind of exception with its original message is encapsulated in a PersistenceObjectException</exception>
        public static T Load<T>(T serializableObject, Stream stream) where T : class
        {
            T output = default(T);
            object loadedObject = null;
            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                binaryFormatter.Binder = new ProjectSerializationBinder();

                AppDomain.CurrentDomain.AssemblyResolve += LoadComponentAssembly; 

                Exception deserializationException = null;

                while (!(loadedObject is T) && stream.Position < stream.Length - 1)
                {
                    deserializationException = null;
                    try
                    {
                        loadedObject = binaryFormatter.Deserialize(stream);
                    }
                    catch (Exception ex)
                    {
                        deserializationException = ex;
                    }
                }

                if (deserializationException != null)
                {
                    throw deserializationException;
                }

                if (loadedObject is T)
                {
                    output = loadedObject as T;
                }

                return output;
            }
            catch (Exception ex)
            {
                throw new PersistenceObjectException("PersistenceObject.LoadSerializationFailed", PersistenceObjectExceptionDictionaryAccessor.Instance,
                    new StringNotifyingParameter(ex.Message));
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= LoadComponentAssembly;
            }
        }

        /// <summary>
        /// Serializes the current object
        /// </summary>
        public static bool Save<T>(T serializableObject, Stream stream) where T : class
        {
            try
            {
                if (serializableObject != null)
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter { SurrogateSelector = TypeSerializationSurrogate.CreateSelector() };
                    binaryFormatter.Serialize(stream, serializableObject);
                }
            }
            catch (IOException ex)
            {
                throw new PersistenceObjectException("PersistenceObject.SaveSerializationFailed", PersistenceObjectExceptionDictionaryAccessor.Instance,
                    new StringNotifyingParameter(ex.Message));
            }

            return true;
        }

        private static Assembly LoadComponentAssembly(object sender, ResolveEventArgs args)
        {
            string shortAssemblyName = args.Name.Split(',')[0];
            Assembly assembly = FindAssemblyInCurrentAssemblies(shortAssemblyName);
            // A texts (satellite) assembly holds no saved type and is left to the resources' fallback: loaded by its
            // short name it would be asked for again, without end.
            if (assembly == null && !shortAssemblyName.EndsWith(".resources", StringComparison.Ordinal))
            {
                AppDomain.CurrentDomain.Load(shortAssemblyName);
                assembly = FindAssemblyInCurrentAssemblies(shortAssemblyName);
            }

            return assembly;
        }

        private static Assembly FindAssemblyInCurrentAssemblies(string shortAssemblyName)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in assemblies)
            {
                if (a.FullName != null)
                {
                    if (a.FullName.Split(',')[0].Equals(shortAssemblyName))
                    {
                        return a;
                    }
                }
            }

            return null;
        }
    }
}
