namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using global::System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The QuestionForm containing all the questions and answers
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Needed for CustomerChapter")]
    public class SettingsForm : QuestionForm {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsForm"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="version">The version.</param>
        /// <param name="regions">The regions.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public SettingsForm(Guid identifier, Version version, IList<RegionInfo> regions)
            : base(identifier, version) {
            // The version has already been passed to the base constructor at this point. This
            // check only controls the exception raised here.
            if (version == null) {
                throw new ArgumentNullException("version");
            }

            if (regions == null) {
                throw new ArgumentNullException("regions");
            }

            if (regions.Count == 0) {
                throw new ArgumentException(Properties.ExceptionResource.RegionsListEmpty);
            }

            // Chapters are inserted in this order: user, improvement programme, network. Each one
            // re-checks the same region list.
            var userChapter = new UserChapter(regions);
            this.Insert(-1, userChapter);

            var meesageChapter = new ImprovementProgramChapter(regions);
            this.Insert(-1, meesageChapter);

            var phonePowerChapter = new NetworkChapter(regions);
            this.Insert(-1, phonePowerChapter);
        }

        #region Serialization
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsForm"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected SettingsForm(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        #endregion

        /// <summary>
        /// Removes a chapter.
        /// </summary>
        /// <param name="index">The index of the chapter to remove.</param>
        /// <returns>
        /// True if the chapter was successfully removed, else False.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        protected override bool RemoveChapter(int index) {
            // An index outside the list throws instead of returning false. False is kept for the
            // user chapter.
            if (index < 0 || index >= this.Chapters.Count) {
                throw new ArgumentOutOfRangeException("index");
            }

            // Cannot remove the user chapter
            var chapter = this.Chapters[index];
            // Only the user chapter is protected. The improvement programme and network chapters
            // can still be removed through the base. Ids are compared ordinally and ignoring case.
            if (string.Equals(chapter.Id, QuestionFormsId.UserChapterId, StringComparison.OrdinalIgnoreCase)) {
                return false;
            }

            return base.RemoveChapter(index);
        }
    }
}
