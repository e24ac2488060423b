namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;

    /// <summary>
    /// The section about the documents
    /// </summary>
    [Serializable]
    public class DocumentSection : Section {
        /// <summary>
        /// The regions
        /// </summary>
        private IList<RegionInfo> regions;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentSection"/> class.
        /// </summary>
        /// <param name="regions">The regions.</param>
        public DocumentSection(IList<RegionInfo> regions)
            : base(QuestionFormsId.DocumentSectionId) {
            if (regions == null) {
                throw new ArgumentNullException("regions");
            }

            // An empty list is refused because the loop below would add no region container,
            // leaving the section without its title question.
            if (regions.Count == 0) {
                throw new ArgumentException(ExceptionResource.RegionsListEmpty);
            }
            // The list is copied, so later changes to the caller's list do not change which
            // regions RemoveRegion protects.
            this.regions = new List<RegionInfo>(regions);
            var resource = new ResourceBasedStrings(GenericResource.ResourceManager);

            // Create the title
            var titleField = new RequiredStringQuestion(QuestionFormsId.DocumentTitleFieldId);
            titleField.Name = resource["DocumentTitleFieldName"];
            titleField.Description = resource["DocumentTitleFieldDescription"];
            this.Name = resource["DocumentSectionName"];
            this.Description = resource["DocumentSectionDescription"];

            // create for each region the question container containig the question
            foreach (var region in regions) {
                // The same title question object is put into every region's collection, so its
                // name and description are shared by all regions.
                var questions = new QuestionCollection { titleField };
                // Wrapped as unremovable so that the document title question cannot be taken out
                // of any region's collection.
                var container = new UnremovableQuestionCollection(questions);
                this.Add(container, region);
            }
        }

        #region Serialization
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentSection"/> class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.ArgumentNullException">The info parameter is null. </exception>
        protected DocumentSection(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        #endregion

        /// <summary>
        /// Removes the region.
        /// </summary>
        /// <param name="region">The region.</param>
        /// <returns>true if the region was removed</returns>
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
