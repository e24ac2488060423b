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
    /// Represents the improvement program section in the questionnaire of a check and a consolidation.
    /// </summary>
    [Serializable]
    public class ImprovementProgramSection : Section
    {
        /// <summary>
        /// Regions where ProgramSection is foreseen.
        /// </summary>
        private IList<RegionInfo> regions;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImprovementProgramSection"/> class.
        /// </summary>
        /// <param name="regions">Regions where this section is foreseen.</param>
        public ImprovementProgramSection(IList<RegionInfo> regions)
            : base(QuestionFormsId.ProgramSectionId)
        {
            // As in the other standard sections, null and empty lists are rejected, so the section
            // always covers at least one region.
            if (regions == null)
            {
                throw new ArgumentNullException("regions");
            }

            if (regions.Count == 0)
            {
                throw new ArgumentException("Empty list of regions");
            }

            // The list is copied so the caller's list can change without affecting this section.
            this.regions = new List<RegionInfo>(regions);

            // The program field and section texts are looked up by key in the generic resources;
            // renaming a key there requires the same change here.
            ResourceBasedStrings resourceBasedStrings = new ResourceBasedStrings(GenericResource.ResourceManager);

            // A single program question instance is shared by the collections of all regions.
            RequiredProgramSubscriptionQuestion programField = new RequiredProgramSubscriptionQuestion(QuestionFormsId.ProgramFieldId)
                                                                   {
                                                                       Name =
                                                                           resourceBasedStrings[
                                                                               "ProgramFieldName"],
                                                                       Description =
                                                                           resourceBasedStrings[
                                                                               "ProgramFieldDescription"]
                                                                   };

            // The section name and description come from the same resource set as the field, so
            // they follow the same culture.
            this.Name = resourceBasedStrings["ImprovementProgramSectionName"];
            this.Description = resourceBasedStrings["ImprovementProgramSectionDescription"];

            // A new collection is built for each region so that regions do not share a collection
            // object, only the question inside it.
            foreach (RegionInfo region in regions)
            {
                QuestionCollection questions = new QuestionCollection() { programField };
                // The wrapper keeps the program question from being removed for any region.
                UnremovableQuestionCollection unremovableQuestions = new UnremovableQuestionCollection(questions);
                this.Add(unremovableQuestions, region);
            }

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImprovementProgramSection"/> class. Constructor.
        /// </summary>
        /// <param name="info">
        /// serialization info.
        /// </param>
        /// <param name="context">
        /// serialization context.
        /// </param>
        protected ImprovementProgramSection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Remove the region linked to the section and all the question in this section for this region.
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

            // The base class performs the actual removal for this region.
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
            // Only base data is written; the region list is not part of the serialized state of
            // this class.
            base.GetObjectData(info, context);
        }
    }
}
