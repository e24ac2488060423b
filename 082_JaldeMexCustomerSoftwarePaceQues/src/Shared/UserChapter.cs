namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;

    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;
    using global::System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The question form chapter informing about the user
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Needed for CustomerChapter")]
    public class UserChapter : Chapter {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserChapter"/> class.
        /// </summary>
        /// <param name="regions">The regions.</param>
        public UserChapter(IList<RegionInfo> regions)
            : base(QuestionFormsId.UserChapterId) {
            if (regions == null) {
                throw new ArgumentNullException("regions");
            }

            // Null and empty lists are both refused, so the user section is always built for at
            // least one region.
            if (regions.Count == 0) {
                throw new ArgumentException(Properties.ExceptionResource.RegionsListEmpty);
            }
            var resource = new ResourceBasedStrings(GenericResource.ResourceManager);
            this.Name = resource["UserChapterName"];
            this.Description = resource["UserChapterDescription"];

            // This section is the one RemoveSection refuses to drop, so every UserChapter keeps it
            // for its whole life.
            var userSection = new UserSection(regions);
            this.Insert(-1, userSection);
        }

        #region Serialization
        /// <summary>
        /// Initializes a new instance of the <see cref="UserChapter"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected UserChapter(SerializationInfo info, StreamingContext context)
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
            // protected user section only.
            if (index < 0 || index >= this.Sections.Count) {
                throw new ArgumentOutOfRangeException("index");
            }

            var section = this.Sections[index];
            // Ids are compared ordinally and ignoring case, so a section whose id differs from the
            // user section id only in case is also kept.
            if (string.Equals(section.Id, QuestionFormsId.UserSectionId, StringComparison.OrdinalIgnoreCase)) {
                return false;
            }

            return base.RemoveSection(index);
        }
    }
}
