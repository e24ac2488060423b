using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// A <see cref="GlobalFileInfo"/> whose per-culture files can also be added and removed, as a
    /// custom report element needs for its Word templates. The files found in the folder are its
    /// starting entries.
    /// </summary>
    [Serializable]
    public class MutableGlobalFileInfo : GlobalFileInfo, IMutableGlobalObject<FileInfo>
    {
        private readonly IDictionary<CultureInfo, FileInfo> languageToFileInfo = new Dictionary<CultureInfo, FileInfo>();

        public MutableGlobalFileInfo(string name, DirectoryInfo location)
            : base(name, location)
        {
            foreach (CultureInfo culture in base.AvailableCultures)
            {
                languageToFileInfo.Add(culture, base[culture]);
            }
        }

        public new FileInfo this[CultureInfo culture]
        {
            get
            {
                FileInfo fileInfo;
                return languageToFileInfo.TryGetValue(culture, out fileInfo) || (!culture.IsNeutralCulture && languageToFileInfo.TryGetValue(culture.Parent, out fileInfo)) ? fileInfo : Default;
            }
        }

        public new IEnumerable<CultureInfo> AvailableCultures
        {
            get { return languageToFileInfo.Keys; }
        }

        public void Add(CultureInfo language, FileInfo value)
        {
            if (language == null)
                throw new ArgumentNullException("language");

            if (value == null)
                throw new ArgumentNullException("value");

            languageToFileInfo.Add(language, value);
        }

        public void Remove(CultureInfo language)
        {
            languageToFileInfo.Remove(language);
        }

        object IGlobalObject.this[CultureInfo culture]
        {
            get { return this[culture]; }
        }

        System.Collections.IEnumerable IGlobalObject.AvailableCultures
        {
            get { return languageToFileInfo.Keys; }
        }
    }
}
