using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{
    /// <summary>
    /// This is the Chapter create by default.
    /// </summary>
    [Serializable]
    public class NetworkChapter : Chapter
    {
        /// <summary>
        /// Constructor of the Chapter
        /// </summary>
        /// <param name="regions">Contains the list of cultures named with their Iso 3166-1 code nomenclature.
        /// Those cultures will be supported by the question form localization. The proxy section will contains questions to address those supported cultures</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <example>
        /// new List&lt; RegionInfo&gt;() { new RegionInfo("fr-FR"), new RegionInfo("ar-MA") };
        /// new List&lt; RegionInfo&gt;() { RegionInfo.InvariantCulture, new RegionInfo("fr-FR"), new RegionInfo("ar-MA") };
        /// </example>
        public NetworkChapter(IList<RegionInfo> regions)
            : base(QuestionFormsId.NetworkChapterId)
        {
            // Null and empty lists are refused before anything is built, so a chapter made by this
            // constructor never exists without its proxy section.
            if (regions == null)
            {
                throw new ArgumentNullException("regions");
            }

            // The proxy section is built from these regions, so at least one region is required.
            if (regions.Count == 0)
            {
                throw new ArgumentException(ExceptionResource.RegionsListEmpty);
            }

            //the resource manager of the proxy model could be covered by another soft like
            //CS tuning soft
            var ressource = new ResourceBasedStrings(GenericResource.ResourceManager);
            Name = ressource["NetworkChapterName"];
            Description = ressource["NetworkChapterDescription"];

            // the insertion of the proxy section is mandatory
            var proxySectionCreate = new ProxySection(regions);
            // The proxy section is inserted here, so every chapter built by this constructor holds
            // it. RemoveSection below keeps it from being taken out.
            Insert(-1, proxySectionCreate);
        }

        ///<summary>
        /// Initializes a new instance of the <see cref="NetworkChapter"/> class
        /// with serialized data.
        ///</summary>
        ///<param name="info">Object which contains the information required to serialize the <see cref="NetworkChapter"/></param>
        ///<param name="context">Container for a Stream</param>
        protected NetworkChapter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Remove a section associated with this chapter at the specified index.
        /// Proxy section can't be removed.
        /// </summary>
        /// <param name="index">The zero-based index of the section to remove</param>
        /// <exception cref="System.ArgumentOutOfRangeException">index</exception>
        protected override bool RemoveSection(int index)
        {
            // The index is checked here because Sections[index] is read before the base call.
            if (index < 0 || index >= Sections.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            Section section = Sections[index];

            // The proxy section is matched by Id, ignoring case. For it, false is returned and the
            // base removal is never called, so no exception is raised.
            return !string.Equals(section.Id, QuestionFormsId.ProxySectionId, StringComparison.OrdinalIgnoreCase) && base.RemoveSection(index);
        }
    }
}
