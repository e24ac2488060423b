namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;

    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;

    using ExceptionResource = JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties.ExceptionResource;

    /// <summary>
    /// Represents a user <see cref="Section"/> in the questionnaire of a check or a consolidation.
    /// </summary>
    [Serializable]
    public class UserSection : Section
    {
        /// <summary>
        /// Regions where UserSection is foreseen.
        /// </summary>
        private IList<RegionInfo> regions;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserSection"/> class.
        /// </summary>
        /// <param name="regions">Regions in which this section could be available.</param>
        public UserSection(IList<RegionInfo> regions)
            : base(QuestionFormsId.UserSectionId)
        {
            // Null and empty lists are both rejected, so a constructed section always has at least
            // one region.
            if (regions == null)
            {
                throw new ArgumentNullException("regions");
            }

            if (regions.Count == 0)
            {
                throw new ArgumentException(ExceptionResource.RegionsListEmpty);
            }

            // The list is copied, so later changes to the caller's list do not change the regions
            // this section keeps.
            this.regions = new List<RegionInfo>(regions);

            // All names and descriptions below are looked up by key in the generic resource file;
            // a key that is renamed there must be renamed here too.
            ResourceBasedStrings resourceBasedStrings = new ResourceBasedStrings(GenericResource.ResourceManager);

            // One user question and one logo question are created once and shared by every
            // region's collection, so all regions hold the same instances.
            RequiredPersonQuestion userField = new RequiredPersonQuestion(QuestionFormsId.UserFieldId)
            {
                Name = resourceBasedStrings["PersonFieldName"],
                Description = resourceBasedStrings["PersonFieldDescription"]
            };

            LogoField userCompanyLogoField = new LogoField(QuestionFormsId.UserCompanyLogoFieldId)
            {
                Name = resourceBasedStrings["UserCompanyLogoFieldName"],
                Description = resourceBasedStrings["UserCompanyLogoFieldDescription"]
            };

            // The section name and description come from the same resources as the fields, so they
            // follow the same culture.
            this.Name = resourceBasedStrings["UserSectionName"];
            this.Description = resourceBasedStrings["UserSectionDescription"];

            // Each region gets its own collection object, but every collection holds the same two
            // shared questions in the same order: user, then logo.
            foreach (RegionInfo region in regions)
            {
                QuestionCollection questions = new QuestionCollection()
                                                   {
                                                       userField,
                                                       userCompanyLogoField
                                                   };

                // The questions are wrapped so that the user and logo fields cannot be removed
                // from the section for any region.
                UnremovableQuestionCollection unremovableQuestions = new UnremovableQuestionCollection(questions);

                this.Add(unremovableQuestions, region);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserSection"/> class. Constructor.
        /// </summary>
        /// <param name="info">
        /// serialization info.
        /// </param>
        /// <param name="context">
        /// serialization context.
        /// </param>
        protected UserSection(SerializationInfo info, StreamingContext context)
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

            // The base class removes the region and its questions for this section only.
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
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This adds no fields of its own; the region list is not written here and does not
            // come back through the serialization constructor.
            base.GetObjectData(info, context);
        }
    }
}
