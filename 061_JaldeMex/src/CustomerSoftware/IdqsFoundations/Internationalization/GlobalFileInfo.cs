namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text;

    /// <summary>
    /// Locates a file by name in a base folder, plus per-culture copies in subfolders whose names
    /// are culture names, such as "fr-FR".
    /// </summary>
    [Serializable]
    public class GlobalFileInfo : IGlobalObject<FileInfo>, ISerializable, IComparable
    {
        #region variables
        private readonly IDictionary<CultureInfo, FileInfo> languageToFileInfo;
        private readonly string name;
        private readonly FileInfo defaultFileInfo;
        private readonly Assembly assembly;
        private readonly DirectoryInfo location;
        #endregion

        #region constructors
        public GlobalFileInfo(string name, DirectoryInfo location)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            if (location == null)
                throw new ArgumentNullException("location");

            this.name = name;
            this.location = location;

            languageToFileInfo = new Dictionary<CultureInfo, FileInfo>();

            // The default entry stays null when no file exists directly in the base folder.
            var defaultFileInfo = new FileInfo(this.location.FullName + Path.DirectorySeparatorChar + this.name);
            if (defaultFileInfo.Exists)
                this.defaultFileInfo = defaultFileInfo;

            // A subfolder whose name is not a valid culture makes the CultureInfo constructor
            // throw, and that exception aborts construction.
            if (location.Exists)
                foreach (var locationSubFolder in this.location.GetDirectories())
                {
                    var fileInfo = new FileInfo(locationSubFolder.FullName + Path.DirectorySeparatorChar + this.name);
                    if (fileInfo.Exists)
                        languageToFileInfo.Add(new CultureInfo(locationSubFolder.Name), fileInfo);
                }
        }

        /// <summary>
        /// Resolves the folder and file name from the assembly. For assemblies in the GAC, the file
        /// name also carries the public key and version.
        /// </summary>
        public GlobalFileInfo(string name, Assembly assembly)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            if (assembly == null)
                throw new ArgumentNullException("assembly");

            this.name = name;
            this.assembly = assembly;

            languageToFileInfo = new Dictionary<CultureInfo, FileInfo>();

            var location = new DirectoryInfo(GetFilesDirectory());
            var defaultFileInfo = new FileInfo(location.FullName + Path.DirectorySeparatorChar + GetFileName());
            if (defaultFileInfo.Exists)
                this.defaultFileInfo = defaultFileInfo;

            if (location.Exists)
            {
                foreach (var locationSubFolder in location.GetDirectories())
                {
                    var fileInfo = new FileInfo(locationSubFolder.FullName + Path.DirectorySeparatorChar + GetFileName());
                    if (fileInfo.Exists)
                        languageToFileInfo.Add(new CultureInfo(locationSubFolder.Name), fileInfo);
                }
                // The location is kept only if the folder exists, so it may be null here while
                // being non-null in the DirectoryInfo constructor.
                this.location = location;
            }
        }
        #endregion

        /// <summary>
        /// Looks first for an exact entry. A culture with no folder of its own falls back to its
        /// parent and then to Default, and Default itself may be null.
        /// </summary>
        public FileInfo this[CultureInfo culture]
        {
            get
            {
                FileInfo fileInfo = null;

                if (languageToFileInfo.ContainsKey(culture))
                {
                    fileInfo = languageToFileInfo[culture];
                }

                if (fileInfo == null && !culture.IsNeutralCulture && languageToFileInfo.ContainsKey(culture.Parent))
                    fileInfo = languageToFileInfo[culture.Parent];

                return fileInfo ?? Default;
            }
        }

        public IEnumerable<CultureInfo> AvailableCultures
        {
            get
            {
                return languageToFileInfo.Keys;
            }
        }

        public FileInfo Default
        {
            get
            {
                return defaultFileInfo;
            }
        }

        public override string ToString()
        {
            // Throws NullReferenceException when neither a culture-specific file nor a default
            // file exists.
            return this[CultureInfo.CurrentUICulture].FullName;
        }


        /// <summary>
        /// Only objects that cast to IGlobalObject&lt;FileInfo&gt; are compared by their Default
        /// full names. Any other argument sorts before this instance.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as IGlobalObject<FileInfo>;
            if (other == null)
                return 1;

            var fileInfo = this.Default;

            if (fileInfo == null)
            {
                if (other.Default == null)
                    return 0;
                else
                    return -1;
            }
            else
            {
                if (other.Default == null)
                    return 1;
                return fileInfo.FullName.CompareTo(other.Default.FullName);
            }
        }

        #region private

        string GetFilesDirectory()
        {
            var sb = new StringBuilder();
            if (this.assembly.GlobalAssemblyCache)
            {
                sb.Append(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData));
                // GAC assemblies have no writable folder of their own, so their files are looked
                // up under the shared application data folder.
                sb.Append(@"\JaldeMex\TelmeDor\GlobalFiles\");
            }
            else
            {
                sb.Append(new FileInfo(this.assembly.Location).Directory.FullName);
            }

            return sb.ToString();
        }

        string GetFileName()
        {
            var sb = new StringBuilder();
            if (this.assembly.GlobalAssemblyCache)
            {
                sb.Append(this.assembly.GetName().Name);
                sb.Append(".");
                // Appending the byte[] adds the array's type name rather than the key bytes.
                sb.Append(this.assembly.GetName().GetPublicKey());
                sb.Append(".");
                sb.Append(this.assembly.GetName().Version);
                // A separator is added between the version and the name.
                sb.Append(".");
                sb.Append(this.name);
            }
            else
            {
                sb.Append(this.assembly.GetName().Name);
                sb.Append(".");
                sb.Append(this.name);
            }

            return sb.ToString();
        }

        #endregion

        #region explicit interface implementations
        IEnumerable IGlobalObject.AvailableCultures
        {
            get
            {
                return languageToFileInfo.Keys;
            }
        }

        object IGlobalObject.this[CultureInfo culture]
        {
            get
            {
                return this[culture];
            }
        }

        object IGlobalObject.Default
        {
            get
            {
                return Default;
            }
        }
        #endregion

        #region serialization support
        protected GlobalFileInfo(SerializationInfo info, StreamingContext context)
        {
            name = info.GetString("name");

            var fileInfoLocationName = info.GetString("locationName");
            if (!string.IsNullOrEmpty(fileInfoLocationName))
                location = new DirectoryInfo(fileInfoLocationName);

            var languages = info.GetValue("availableCultures", typeof(List<string>)) as List<string>;
            var files = info.GetValue("files", typeof(List<FileInfo>)) as List<FileInfo>;

            languageToFileInfo = new Dictionary<CultureInfo, FileInfo>();

            // Languages and files are paired by position, so both lists must be written in the
            // same order. Any extra language entries are ignored.
            var index = 0;
            if (languages != null && files != null)
            {
                foreach (var language in languages)
                {
                    if (index < files.Count)
                    {
                        var cultureInfo = new CultureInfo(language);
                        var file = files[index];
                        languageToFileInfo.Add(cultureInfo, file);
                        ++index;
                    }
                }
            }

            assembly = info.GetValue("assembly", typeof(Assembly)) as Assembly;

            var defaultFileInfoName = info.GetString("defaultFileInfoName");
            if (!string.IsNullOrEmpty(defaultFileInfoName))
                defaultFileInfo = new FileInfo(defaultFileInfoName);
        }

        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("name", name);

            var locationName = string.Empty;
            if (location != null)
                locationName = location.FullName;
            info.AddValue("locationName", locationName);

            info.AddValue("assembly", assembly);

            var languageList = new List<string>();
            foreach (var kp in languageToFileInfo)
            {
                languageList.Add(kp.Key.Name);
            }
            info.AddValue("availableCultures", languageList);

            var fileInfoList = new List<FileInfo>();
            // Iterates the same dictionary as the loop above, so the files line up with the
            // language names.
            foreach (var culture in AvailableCultures)
            {
                if (languageToFileInfo.ContainsKey(culture))
                    fileInfoList.Add(languageToFileInfo[culture]);
            }
            info.AddValue("files", fileInfoList);

            var defaultFileInfoName = string.Empty;
            if(defaultFileInfo != null)
                defaultFileInfoName = defaultFileInfo.FullName;
            info.AddValue("defaultFileInfoName", defaultFileInfoName);
        }
        #endregion
    }
}
