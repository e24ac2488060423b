using System;
using System.Collections.Generic;
using System.Reflection;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Finds the data formats, persistence infos and preferred formats that the assemblies of an
    /// application domain declare through the persistence attributes. Only this assembly and the
    /// assemblies that reference it are scanned; a <see cref="PersistenceAwareAttribute"/> on an
    /// assembly can switch off its Format or PersistenceInfo attributes. Errors in the
    /// attributes are reported through <see cref="AttributeErrorOccurred"/> and the type is
    /// skipped.
    /// </summary>
    public class AssemblyScanner : IDisposable
    {
        private readonly AppDomain domain;
        private readonly IAssemblyScannerListener listener;
        private readonly bool watchAssemblyLoad;
        private readonly List<DataFormat> dataFormats = new List<DataFormat>();
        private readonly List<IPersistenceInfo> persistenceInfos = new List<IPersistenceInfo>();
        private readonly Dictionary<Type, DataFormatId> preferredFormats = new Dictionary<Type, DataFormatId>();
        private readonly Dictionary<Type, List<DataFormat>> typeToDataFormats = new Dictionary<Type, List<DataFormat>>();
        private readonly Dictionary<Type, List<DataFormatId>> formatByType = new Dictionary<Type, List<DataFormatId>>();
        private readonly Dictionary<string, List<DataFormat>> formatByName = new Dictionary<string, List<DataFormat>>();
        private readonly List<Assembly> scanned = new List<Assembly>();
        private bool disposed;

        public event EventHandler ContentChanged;
        public event AttributeErrorOccurredEventHandler AttributeErrorOccurred;
        public event EventHandler Disposed;
        public event DataFormatFoundEventHandler DataFormatFound;
        public event PersistenceInfoFoundEventHandler PersistenceInfoFound;
        public event MatchingFieldsProviderFoundEventHandler MatchingFieldsProviderFound;
        public event PreferredFormatFoundEventHandler PreferredFormatFound;

        /// <summary>
        /// Scans the assemblies already loaded in <paramref name="domain"/>; with
        /// <paramref name="watchAssemblyLoad"/>, assemblies loaded later are scanned too.
        /// </summary>
        public AssemblyScanner(AppDomain domain, IAssemblyScannerListener listener, bool watchAssemblyLoad)
        {
            if (domain == null)
                throw new ArgumentNullException("domain");

            this.domain = domain;
            this.listener = listener;
            this.watchAssemblyLoad = watchAssemblyLoad;

            if (listener != null)
            {
                AttributeErrorOccurred += listener.AttributeErrorOccurred;
                ContentChanged += listener.ContentChanged;
                DataFormatFound += listener.DataFormatFound;
                PersistenceInfoFound += listener.PersistenceInfoFound;
                MatchingFieldsProviderFound += listener.MatchingFieldsProviderFound;
                PreferredFormatFound += listener.PreferredFormatFound;
            }

            Scan(domain.GetAssemblies());

            if (watchAssemblyLoad)
                domain.AssemblyLoad += domain_AssemblyLoad;
        }

        public IList<DataFormat> DataFormats
        {
            get { return dataFormats.AsReadOnly(); }
        }

        public IList<IPersistenceInfo> PersistenceInfos
        {
            get { return persistenceInfos.AsReadOnly(); }
        }

        public IDictionary<Type, DataFormatId> PreferredFormats
        {
            get { return preferredFormats; }
        }

        /// <summary>
        /// The format ids that each type can be read from.
        /// </summary>
        public IDictionary<Type, List<DataFormatId>> FormatByType
        {
            get { return formatByType; }
        }

        /// <summary>
        /// Scans the given assemblies, skipping those already scanned or unrelated to persistence.
        /// </summary>
        public void Scan(IEnumerable<Assembly> assemblies)
        {
            List<Assembly> toScan = new List<Assembly>();
            foreach (Assembly assembly in assemblies)
            {
                if (!scanned.Contains(assembly) && IsPersistenceAssembly(assembly))
                {
                    scanned.Add(assembly);
                    toScan.Add(assembly);
                }
            }
            if (toScan.Count == 0)
                return;

            // Formats first, so that the codecs of implicit formats find them.
            foreach (Assembly assembly in toScan)
            {
                bool usesFormat, usesInfo;
                GetAwareness(assembly, out usesFormat, out usesInfo);
                try
                {
                    AddFormats(PersistenceHelper.CreateDataFormats(assembly));
                }
                catch (Exception ex)
                {
                    if (!IsAttributeError(ex)) throw;
                    OnAttributeErrorOccurred(ex);
                }
                foreach (Type type in GetTypes(assembly))
                {
                    try
                    {
                        if (usesFormat)
                            AddFormats(PersistenceHelper.CreateDataFormats(type));
                        if (!typeToDataFormats.ContainsKey(type))
                            AddFormats(PersistenceHelper.CreateDataFormatFromFieldHandler(type, typeToDataFormats, formatByName));
                    }
                    catch (Exception ex)
                    {
                        if (!IsAttributeError(ex)) throw;
                        OnAttributeErrorOccurred(ex);
                    }
                }
            }

            foreach (Assembly assembly in toScan)
            {
                bool usesFormat, usesInfo;
                GetAwareness(assembly, out usesFormat, out usesInfo);
                foreach (Type type in GetTypes(assembly))
                {
                    try
                    {
                        ScanType(type, usesInfo);
                    }
                    catch (Exception ex)
                    {
                        if (!IsAttributeError(ex)) throw;
                        OnAttributeErrorOccurred(ex);
                    }
                }
            }

            if (ContentChanged != null)
                ContentChanged(this, EventArgs.Empty);
        }

        private void ScanType(Type type, bool usesInfo)
        {
            List<DataFormatId> cancelled = new List<DataFormatId>();
            foreach (MatchingFieldsProviderAttribute attr in type.GetCustomAttributes(typeof(MatchingFieldsProviderAttribute), false))
            {
                if (attr.Versions == null)
                    continue;
                foreach (long version in attr.Versions)
                {
                    DataFormatId id = new DataFormatId(attr.FormatName, version);
                    MatchingFieldsProviderEventArgs e = new MatchingFieldsProviderEventArgs(type, id);
                    if (MatchingFieldsProviderFound != null)
                        MatchingFieldsProviderFound(this, e);
                    if (e.IsCancel)
                        cancelled.Add(id);
                }
            }

            foreach (IPersistenceInfo info in PersistenceHelper.CreateAttributeBasedCodecs(type, formatByName))
            {
                bool skip = false;
                foreach (InfoKey key in info.Keys)
                    skip |= cancelled.Contains(key.FormatId);
                if (!skip)
                    AddInfo(info);
            }

            if (usesInfo)
            {
                foreach (IPersistenceInfo info in PersistenceHelper.CreatePersistenceInfo(type, typeToDataFormats))
                    AddInfo(info);
            }

            foreach (PreferredFormatAttribute attr in type.GetCustomAttributes(typeof(PreferredFormatAttribute), false))
            {
                DataFormatId id = new DataFormatId(attr.FormatName, attr.FormatVersion);
                if (!preferredFormats.ContainsKey(type))
                {
                    preferredFormats.Add(type, id);
                    if (PreferredFormatFound != null)
                        PreferredFormatFound(this, new PreferredFormatFoundEventArgs(type, id));
                }
            }
        }

        private void AddFormats(IEnumerable<DataFormat> formats)
        {
            foreach (DataFormat format in formats)
            {
                dataFormats.Add(format);
                if (DataFormatFound != null)
                    DataFormatFound(this, new DataFormatEventArgs(format));
            }
        }

        private void AddInfo(IPersistenceInfo info)
        {
            persistenceInfos.Add(info);
            foreach (InfoKey key in info.Keys)
            {
                List<DataFormatId> ids;
                if (!formatByType.TryGetValue(key.Type, out ids))
                {
                    ids = new List<DataFormatId>();
                    formatByType.Add(key.Type, ids);
                }
                if (!ids.Contains(key.FormatId))
                    ids.Add(key.FormatId);
            }
            if (PersistenceInfoFound != null)
                PersistenceInfoFound(this, new PersistenceInfoEventArgs(info));
        }

        private void OnAttributeErrorOccurred(Exception ex)
        {
            if (AttributeErrorOccurred != null)
                AttributeErrorOccurred(this, new AttributeErrorEventArgs(ex));
        }

        private static bool IsAttributeError(Exception ex)
        {
            return ex is PersistenceAttributeException || ex is ArgumentException || ex is StorageDataException;
        }

        private static bool IsPersistenceAssembly(Assembly assembly)
        {
            Assembly own = typeof(AssemblyScanner).Assembly;
            if (assembly == own)
                return true;
            if (assembly.IsDynamic)
                return false;
            string ownName = own.GetName().Name;
            foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
            {
                if (reference.Name == ownName)
                    return true;
            }
            return false;
        }

        private static void GetAwareness(Assembly assembly, out bool usesFormat, out bool usesInfo)
        {
            usesFormat = true;
            usesInfo = true;
            foreach (PersistenceAwareAttribute attr in assembly.GetCustomAttributes(typeof(PersistenceAwareAttribute), false))
            {
                usesFormat = attr.UsesFormatAttribute;
                usesInfo = attr.UsesPersistenceInfoAttribute;
            }
        }

        private static Type[] GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return Array.FindAll(ex.Types, t => t != null);
            }
        }

        private void domain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            Scan(new Assembly[] { args.LoadedAssembly });
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            if (watchAssemblyLoad)
                domain.AssemblyLoad -= domain_AssemblyLoad;
            if (Disposed != null)
                Disposed(this, EventArgs.Empty);
        }
    }
}
