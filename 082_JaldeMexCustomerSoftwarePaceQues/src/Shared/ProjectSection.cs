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
    /// The section with all the project related questions / answes.
    /// </summary>
    [Serializable]
    public class ProjectSection : Section {
        /// <summary>
        /// The regions
        /// </summary>
        private IList<RegionInfo> regions;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectSection"/> class.
        /// </summary>
        /// <param name="regions">The regions.</param>
        public ProjectSection(IList<RegionInfo> regions)
            : base(QuestionFormsId.ProjectSectionId) {
            if (regions == null) {
                throw new ArgumentNullException("regions");
            }

            // An empty list is refused because the loop below would add no region container,
            // leaving the section with no question at all.
            if (regions.Count == 0) {
                throw new ArgumentException(ExceptionResource.RegionsListEmpty);
            }
            // The list is copied, so later changes to the caller's list do not change which
            // regions RemoveRegion protects.
            this.regions = new List<RegionInfo>(regions);
            var resource = new ResourceBasedStrings(GenericResource.ResourceManager);

            // create the project name question
            var projectNameField = new RequiredStringQuestion(QuestionFormsId.ProjectNameFieldId);
            projectNameField.Name = resource["ProjectNameFieldName"];
            projectNameField.Description = resource["ProjectNameFieldDescription"];
            this.Name = resource["ProjectSectionName"];
            this.Description = resource["ProjectSectionDescription"];

            // create for each region the question container containig the question
            foreach (var region in regions) {
                // The same question object is put into every region's collection, so its name and
                // description are shared by all regions.
                var questions = new QuestionCollection { projectNameField };
                // Wrapped as unremovable so that the project name question cannot be taken out of
                // any region's collection.
                var container = new UnremovableQuestionCollection(questions);
                this.Add(container, region);
            }
        }

        #region Serialization
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectSection"/> class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.ArgumentNullException">The info parameter is null. </exception>
        protected ProjectSection(SerializationInfo info, StreamingContext context)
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
