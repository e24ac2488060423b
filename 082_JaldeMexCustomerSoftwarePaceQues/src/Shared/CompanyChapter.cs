using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{

    /// <summary>
    /// Represents a predefined company chapter.
    /// </summary>
    [Serializable]
    public class CompanyChapter : Chapter
    {
        /// <summary>
        /// Initializes an instance of the CompanyChapter class.
        /// </summary>
        /// <param name="regions">Collection of supported cultural regions that will
        /// form the base of this newly created company chapter</param>
        public CompanyChapter(IList<RegionInfo> regions)
            : base(QuestionFormsId.CompanyChapterId)
        {
            // The chapter needs a non-empty region list because the company section it holds is
            // built from that list.
            if (regions == null)
            {
                throw new ArgumentNullException("regions");
            }
            if (regions.Count == 0)
            {
                throw new ArgumentException(ExceptionResource.RegionsListEmpty);
            }

            /// create localizations
            ResourceBasedStrings resources = new ResourceBasedStrings(GenericResource.ResourceManager);
            this.Name = resources["CompanyChapterName"];
            this.Description = resources["CompanyChapterDescription"];

            /// insert company sections
            CompanySection companySection = new CompanySection(regions);
            // The chapter always starts with the company section, which RemoveSection refuses to
            // remove.
            this.Insert(-1, companySection);
        }

        /// <summary>
        /// Initializes a new instance of the CompanyChapter class with serialized data.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        protected CompanyChapter(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Removes a section at a given index.
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>
        /// True if chapter section removed.
        /// </returns>
        protected override bool RemoveSection(int index)
        {
            // An index out of range throws; the protected section returns false instead.
            if (index < 0 || index >= this.Sections.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            Section section = this.Sections[index];
            // The company section is matched by id without regard to case and cannot be removed,
            // even though the company chapter itself can be removed from a report form.
            if (string.Equals(section.Id, QuestionFormsId.CompanySectionId, StringComparison.OrdinalIgnoreCase) == true)
            {
                /// cannot remove this section
                return false;
            }

            /// otherwise
            return base.RemoveSection(index);
        }
    }
}
