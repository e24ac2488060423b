namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    using JaldeMex.CustomerSoftware.IdqsFoundations;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;

    /// <summary>
    /// The section containing all the company based questions / answers.
    /// </summary>
    [Serializable]
    public class CompanySection : Section {
        /// <summary>
        /// The regions
        /// </summary>
        private IList<RegionInfo> regions;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CompanySection"/> class.
        /// </summary>
        /// <param name="regions">The regions.</param>
        public CompanySection(IList<RegionInfo> regions)
            : base(QuestionFormsId.CompanySectionId) {
            // Null and empty lists are both refused, so the section always has at least one region
            // container holding the company question.
            if (regions == null) {
                throw new ArgumentNullException("regions");
            }

            if (regions.Count == 0) {
                throw new ArgumentException(ExceptionResource.RegionsListEmpty);
            }
            // The list is copied, so later changes to the caller's list do not change which
            // regions RemoveRegion protects.
            this.regions = new List<RegionInfo>(regions);
            var resource = new ResourceBasedStrings(GenericResource.ResourceManager);

            // Create the company field
            var companyField = new Question<Company>(QuestionFormsId.CompanyFieldId);
            companyField.Name = resource["CompanyFieldName"];
            companyField.Description = resource["CompanyFieldDescription"];

            this.Name = resource["CompanySectionName"];
            this.Description = resource["CompanySectionDescription"];

            // create for each region the question container containig the question
            foreach (var region in regions) {
                // The same question object goes into every region's collection, so its name and
                // description are shared by all regions.
                var questions = new QuestionCollection { companyField };
                // Wrapped as unremovable so that the company question cannot be taken out of any
                // region's collection.
                var container = new UnremovableQuestionCollection(questions);
                this.Add(container, region);
            }
        }

        #region serialization
        /// <summary>
        /// Initializes a new instance of the <see cref="CompanySection"/> class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.ArgumentNullException">The info parameter is null. </exception>
        protected CompanySection(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        #endregion

        /// <summary>
        /// Removes the region.
        /// </summary>
        /// <param name="region">The region.</param>
        /// <returns>True if the region was removed</returns>
        /// <exception cref="ArgumentNullException"></exception>
        protected override bool RemoveRegion(RegionInfo region) {
            if (region == null) {
                throw new ArgumentNullException("region");
            }

            // do validate that the region belongs to an already covered region.
            if (this.regions.Contains(region)) {
                return false;
            }

            return base.RemoveRegion(region);
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>
        /// <PermissionSet>
        /// 	<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/>
        /// </PermissionSet>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
        }
    }
}
