namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    
    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;
    using global::System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The form chapter holding the comments
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Needed for ProjectChapter")]
    public class CommentChapter : Chapter {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommentChapter"/> class.
        /// </summary>
        /// <param name="regions">The region to use with the questions.</param>
        public CommentChapter(IList<RegionInfo> regions)
            : base(QuestionFormsId.CommentsChapterId) {
            if (regions == null) {
                throw new ArgumentNullException("regions");
            }

            // Both null and empty lists are refused, so the comment section is always built for at
            // least one region.
            if (regions.Count == 0) {
                throw new ArgumentException(Properties.ExceptionResource.RegionsListEmpty);
            }

            var resource = new ResourceBasedStrings(GenericResource.ResourceManager);
            this.Name = resource["CommentChapterName"];
            this.Description = resource["CommentChapterDescription"];

            // This chapter adds no RemoveSection guard of its own, so removing the comment section
            // goes straight to the base behaviour.
            var commentSection = new CommentSection(regions);
            this.Insert(-1, commentSection);
        }

        #region Serialization
        /// <summary>
        /// Initializes a new instance of the <see cref="CommentChapter"/> class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.ArgumentNullException">The info parameter is null. </exception>
        protected CommentChapter(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        #endregion
    }
}
