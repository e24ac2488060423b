using System;
using System.Collections.Generic;
using System.Globalization;

using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{

    /// <summary>
    /// Represents a predefined geographical (region-specific) project chapter.
    /// </summary>
    [Serializable]
    public class ProjectChapter : Chapter
    {

        /// <summary>
        /// Initializes an instance of the ProjectChapter class.
        /// </summary>
        /// <param name="regions">Collection of region-specific project sections that will
        /// form the base of this newly created project chapter</param>
        public ProjectChapter(IList<RegionInfo> regions)
            : base(QuestionFormsId.ProjectChapterId)
        {
            // The chapter fails if the list is null or empty, because the project section it holds
            // needs at least one region.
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
            // Name and description come from the shared resource strings, so the chapter text
            // follows the resource culture and is not supplied by the caller.
            this.Name = resources["ProjectChapterName"];
            this.Description = resources["ProjectChapterDescription"];

            /// insert project sections
            ProjectSection projectSection = new ProjectSection(regions);
            // The index -1 is handed to Insert as it is. The chapter starts with exactly one
            // project section.
            this.Insert(-1, projectSection);
        }


        /// <summary>
        /// Initializes a new instance of the ProjectChapter class with serialized data.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        protected ProjectChapter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        /// <summary>
        /// Removes the section at a given index.
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>
        /// True if question form section has been removed.
        /// </returns>
        protected override bool RemoveSection(int index)
        {
            // An index out of range throws, whereas a protected section returns false, so callers
            // must handle both outcomes.
            if (index < 0 || index >= Sections.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            Section section = this.Sections[index];
            // The project section is matched by id without regard to case and is always kept,
            // whatever position it has.
            if (string.Equals(section.Id, QuestionFormsId.ProjectSectionId, StringComparison.OrdinalIgnoreCase) == true)
            {
                /// cannot remove this section
                return false;
            }

            /// otherwise
            return base.RemoveSection(index);
        }
    }
}
