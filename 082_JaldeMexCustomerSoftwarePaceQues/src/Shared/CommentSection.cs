namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Security.Permissions;
    using System.Runtime.Serialization;

    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;

    using ExceptionResource = JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties.ExceptionResource;

    /// <summary>
    /// Represents the comments section in the questionnaire of a check and a consolidation.
    /// </summary>
    [Serializable]
    public class CommentSection : Section
    {
        /// <summary>
        /// Regions where comment section is foreseen.
        /// </summary>
        private IList<RegionInfo> regions;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CommentSection"/> class.
        /// </summary>
        /// <param name="regions">Regions where this section is foreseen.</param>
        public CommentSection(IList<RegionInfo> regions)
            : base(QuestionFormsId.CommentsSectionId)
        {
            // Null and empty region lists are rejected, so the section always has at least one
            // region.
            if (regions == null)
            {
                throw new ArgumentNullException("regions");
            }

            if (regions.Count == 0)
            {
                throw new ArgumentException("Empty list of regions");
            }

            // The list is copied so that later edits to the caller's list have no effect here.
            this.regions = new List<RegionInfo>(regions);

            // Names and descriptions are read by key from the generic resources; a renamed
            // resource key must be renamed here as well.
            ResourceBasedStrings resourceBasedStrings = new ResourceBasedStrings(GenericResource.ResourceManager);

            // The comment answer is plain text, and a single question instance is shared by all
            // regions.
            Question<string> question = new Question<string>(QuestionFormsId.CommentsFieldId)
                        {
                            Name = resourceBasedStrings["CommentsFieldName"],
                            Description = resourceBasedStrings["CommentsFieldDescription"]
                        };

            this.Name = resourceBasedStrings["CommentSectionName"];
            this.Description = resourceBasedStrings["CommentSectionDescription"];

            // Each region gets its own collection that holds the shared comment question.
            foreach (RegionInfo region in regions)
            {
                QuestionCollection questions = new QuestionCollection() { question };
                // The wrapper keeps the comment question from being removed for any region.
                UnremovableQuestionCollection unremovableQuestions = new UnremovableQuestionCollection(questions);
                this.Add(unremovableQuestions, region);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentSection"/> class. Constructor.
        /// </summary>
        /// <param name="info">
        /// serialization info.
        /// </param>
        /// <param name="context">
        /// serialization context.
        /// </param>
        protected CommentSection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Remove the region linked to the section and all the subsections and questions of this subsection
        /// for this region.
        /// Do not remove questions in the Root because they might be reused in another section in another region.
        /// </summary>
        /// <param name="region">Region that references the subsection.</param>
        /// <returns>Returns true if region has removed or false if an error occured.</returns>
        protected override bool RemoveRegion(RegionInfo region)
        {
            // A null region is rejected before the region list is consulted.
            if (region == null)
            {
                throw new ArgumentNullException("region");
            }

            if (this.regions.Contains(region))
            {
                return false;
            }

            // The base class removes the region and its questions for this section.
            return base.RemoveRegion(region);
        }

        /// <summary>
        /// Sets serialization data.
        /// </summary>
        /// <param name="info">
        /// serialization info.
        /// </param>
        /// <param name="context">
        /// serialization context.
        /// </param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only base data is serialized; the region list is not written.
            base.GetObjectData(info, context);
        }
    }
}
