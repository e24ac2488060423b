using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Resources;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{

    /// <summary>
    /// Represents a region-specific question statistics section.
    /// </summary>
    [Serializable]
    public class StatisticsSection : Section
    {
        IList<RegionInfo> regions;

        /// <summary>
        /// Initializes a new instance of the StatisticsSection class.
        /// </summary>
        /// <param name="regions">Collection of supported cultural regions</param>
        public StatisticsSection(IList<RegionInfo> regions)
            : base(QuestionFormsId.StatisticsSectionId)
        {
            if (regions == null)
            {
                throw new ArgumentNullException("regions");
            }

            if (regions.Count == 0)
            {
                // The message here is a literal string, while the other constructors take it from
                // ExceptionResource.
                throw new ArgumentException("Empty list of regions");
            }

            // The regions are copied so that the protected set stays fixed. Unlike ProxySection,
            // no question collections are added here, so IsComplete would return -1 for a visible
            // StatisticsSection.
            this.regions = new List<RegionInfo>(regions);

            /// create localizations
            ResourceBasedStrings resources = new ResourceBasedStrings(GenericResource.ResourceManager);
            this.Name = resources["StatisticsSectionName"];
            this.Description = resources["StatisticsSectionDescription"];
        }

        /// <summary>
        /// Initializes a new instance of the StatisticsSection class with serialized data.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        protected StatisticsSection(SerializationInfo info, StreamingContext context) : base(info, context) { }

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

            // Regions given at construction cannot be removed, so RemoveRegion returns false for
            // them. Other regions go to the base class.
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
