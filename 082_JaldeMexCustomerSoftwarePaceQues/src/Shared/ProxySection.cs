using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;
using JaldeMex.CustomerSoftware.PACE.CSProxyManagement;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{

    /// <summary>
    /// Represents a predefined geographical (region-specific) proxy section.
    /// </summary>
    [Serializable]
    public class ProxySection : Section
    {
        /// <summary>
        /// This holds the regions given at construction, which RemoveRegion then refuses to remove.
        /// After deserialization through the protected constructor it is not assigned.
        /// </summary>
        IList<RegionInfo> regions;

        /// <summary>
        /// Initializes an instance of the ProxySection class.
        /// </summary>
        /// <param name="regions">Collection of region-specific proxy sections that will
        /// form the base of this newly created proxy section</param>
        public ProxySection(IList<RegionInfo> regions)
            : base(QuestionFormsId.ProxySectionId)
        {
            if (regions == null)
            {
                throw new ArgumentNullException("regions");
            }
            if (regions.Count == 0)
            {
                throw new ArgumentException(ExceptionResource.RegionsListEmpty);
            }

            // The list is copied, so later changes to the caller's list do not change which
            // regions are protected.
            this.regions = new List<RegionInfo>(regions);

            ResourceBasedStrings resources = new ResourceBasedStrings(GenericResource.ResourceManager);

            /// insert required proxy settings question
            RequiredProxySettingsQuestion requiredProxySettingsQuestion = new RequiredProxySettingsQuestion(QuestionFormsId.ProxyFieldId);
            requiredProxySettingsQuestion.Name = resources["ProxySettingsFieldName"];
            requiredProxySettingsQuestion.Description = resources["ProxySettingsFieldDescription"];

            /// create localizations
            this.Name = resources["ProxySectionName"];
            this.Description = resources["ProxySectionDescription"];

            /// create unremovable collections for all supported cultures
            foreach (RegionInfo region in regions)
            {
                // The same question instance is shared by the collections of all regions. A change
                // to its name or values shows up in every region.
                QuestionCollection unremovableQuestions = new QuestionCollection() { requiredProxySettingsQuestion } as QuestionCollection;
                // Wrapping the collection makes the proxy question impossible to remove from each
                // region's collection.
                UnremovableQuestionCollection collection = new UnremovableQuestionCollection(unremovableQuestions);

                this.Add(collection, region);
            }
        }
        /// <summary>
        /// Initializes a new instance of the ProxySection class with serialized data.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        protected ProxySection(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Removes a region-specific question collection that supports the given culture.
        /// </summary>
        /// <param name="region">cultural region</param>
        /// <returns>
        /// True if region-specific question collection supporting the given
        /// culture has been removed.
        /// </returns>
        protected override bool RemoveRegion(RegionInfo region)
        {
            if (region == null)
            {
                throw new ArgumentNullException("region");
            }

            // Regions given at construction can never be removed; only regions added later go to
            // the base class. This uses RegionInfo equality.
            if (this.regions.Contains(region) == true)
            {
                //cannot remove this collection
                return false;
            }

            return base.RemoveRegion(region);
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/> for the file this serialization is being sent to.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
