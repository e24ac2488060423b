namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;

    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;
    using global::System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The form chapter informing about the user and the document
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Needed for CustomerChapter")]
    public class FrontPageChapter : Chapter {
        /// <summary>
        /// Initializes a new instance of the <see cref="FrontPageChapter"/> class.
        /// </summary>
        /// <param name="regions">The regions.</param>
        public FrontPageChapter(IList<RegionInfo> regions)
            : base(QuestionFormsId.FrontPageChapterId) {
            if (regions == null) {
                throw new ArgumentNullException("regions");
            }

            // Both sections below need at least one region, so an empty list is refused before any
            // section is built.
            if (regions.Count == 0) {
                throw new ArgumentException(Properties.ExceptionResource.RegionsListEmpty);
            }

            var resource = new ResourceBasedStrings(GenericResource.ResourceManager);
            this.Name = resource["FrontPageChapterName"];
            this.Description = resource["FrontPageChapterDescription"];

            // The user section comes before the document section. Both are protected by
            // RemoveSection.
            var userSection = new UserSection(regions);
            this.Insert(-1, userSection);

            var documentSection = new DocumentSection(regions);
            this.Insert(-1, documentSection);
        }

        #region Serialization
        /// <summary>
        /// Initializes a new instance of the <see cref="FrontPageChapter"/> class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.ArgumentNullException">The info parameter is null. </exception>
        protected FrontPageChapter(SerializationInfo info, StreamingContext context)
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

            // Cannot remove the user section nor the document section
            var section = this.Sections[index];
            // Ids are compared ordinally and ignoring case. Any other section added later can
            // still be removed through the base.
            if (string.Equals(section.Id, QuestionFormsId.UserSectionId, StringComparison.OrdinalIgnoreCase) || string.Equals(section.Id, QuestionFormsId.DocumentSectionId, StringComparison.OrdinalIgnoreCase)) {
                return false;
            }

            return base.RemoveSection(index);
        }
    }
}
