using System;
using System.Collections.Generic;
using System.Globalization;

using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{

    /// <summary>
    /// Represents a predefined energy report questionnaire form.
    /// </summary>
    [Serializable]
    public class ReportForm : QuestionForm
    {

        /// <summary>
        /// Initializes an instance of the ReportForm class.
        /// </summary>
        /// <param name="identifier">
        /// Question form identifier
        /// </param>
        /// <param name="version">Question form version</param>
        /// <param name="regions">Collection of supported cultural regions</param>
        public ReportForm(Guid identifier, Version version, IList<RegionInfo> regions)
            : base(identifier, version)
        {
            // The version is checked only after the base constructor has already received it.
            if (version == null)
            {
                throw new ArgumentNullException("version");
            }
            if (regions == null)
            {
                throw new ArgumentNullException("regions");
            }
            if (regions.Count == 0)
            {
                throw new ArgumentException(ExceptionResource.RegionsListEmpty);
            }

            /// add predefined chapters
            FrontPageChapter frontPageChapter = new FrontPageChapter(regions);
            // The four chapters are always added in the order front page, company, project and
            // comment. Each one gets the same region list and validates it again.
            this.Insert(-1, frontPageChapter);

            CompanyChapter companyChapter = new CompanyChapter(regions);
            this.Insert(-1, companyChapter);

            ProjectChapter projectChapter = new ProjectChapter(regions);
            this.Insert(-1, projectChapter);

            CommentChapter commentChapter = new CommentChapter(regions);
            this.Insert(-1, commentChapter);
        }


        /// <summary>
        /// Initializes a new instance of the ReportForm class with serialized data.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        protected ReportForm(SerializationInfo info, StreamingContext context)
            : base(info, context) { }


        /// <summary>
        /// Removes a chapter at a given index.
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>
        /// True if chapter has been removed.
        /// </returns>
        protected override bool RemoveChapter(int index)
        {
            if (index < 0 || index >= Chapters.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            Chapter chapter = this.Chapters[index];
            // Only the front page and project chapters are protected. The company and comment
            // chapters can still be removed through the base class.
            if (string.Equals(chapter.Id, QuestionFormsId.FrontPageChapterId, StringComparison.OrdinalIgnoreCase) == true
                || string.Equals(chapter.Id, QuestionFormsId.ProjectChapterId, StringComparison.OrdinalIgnoreCase) == true)
            {
                /// system chapters cannot be removed
                return false;
            }

            /// otherwise
            return base.RemoveChapter(index);
        }
    }
}
