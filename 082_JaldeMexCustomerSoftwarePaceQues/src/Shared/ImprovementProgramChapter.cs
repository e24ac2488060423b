namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    
    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;
    using global::System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The form chapter about the usage statistics and the improvement program
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Needed for CustomerChapter")]
    public class ImprovementProgramChapter : Chapter {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImprovementProgramChapter"/> class.
        /// </summary>
        /// <param name="regions">The regions.</param>
        public ImprovementProgramChapter(IList<RegionInfo> regions)
            : base(QuestionFormsId.ProgramChapterId) {
            if (regions == null) {
                throw new ArgumentNullException("regions");
            }

            // Both sections below need at least one region, so an empty list is refused before any
            // section is built.
            if (regions.Count == 0) {
                throw new ArgumentException(Properties.ExceptionResource.RegionsListEmpty);
            }

            var resource = new ResourceBasedStrings(GenericResource.ResourceManager);
            this.Name = resource["ImprovementProgramChapterName"];
            this.Description = resource["ImprovementProgramChapterDescription"];

            // The statistics section is inserted before the program section. Both are protected by
            // RemoveSection.
            var usageStatsSection = new StatisticsSection(regions);
            this.Insert(-1, usageStatsSection);

            var programSection = new ImprovementProgramSection(regions);
            this.Insert(-1, programSection);
        }

        #region Serialization
        /// <summary>
        /// Initializes a new instance of the <see cref="ImprovementProgramChapter"/> class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.ArgumentNullException">The info parameter is null. </exception>
        protected ImprovementProgramChapter(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        #endregion

        /// <summary>
        /// Removes a Section.
        /// </summary>
        /// <param name="index">The index of the section to remove from the collection.</param>
        /// <returns>
        /// True if the section was successfully removed, else false.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        protected override bool RemoveSection(int index) {
            // An index outside the list throws instead of returning false. False is kept for the
            // two protected sections.
            if (index < 0 || index >= this.Sections.Count) {
                throw new ArgumentOutOfRangeException("index");
            }

            // Cannot remove the statistics section nor the program section
            var section = this.Sections[index];
            // Ids are compared ordinally and ignoring case. Any other section added later can
            // still be removed through the base.
            if (string.Equals(section.Id, QuestionFormsId.StatisticsSectionId, StringComparison.OrdinalIgnoreCase) || string.Equals(section.Id, QuestionFormsId.ProgramSectionId, StringComparison.OrdinalIgnoreCase)) {
                return false;
            }

            return base.RemoveSection(index);
        }
    }
}
