using System;
using System.Globalization;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit
{

    /// <summary>
    /// Links a region to the file holding its country clause; the optional display name overrides
    /// the region's own name in ToString.
    /// </summary>
    public class SpecificClause
    {
        // Properties
        private RegionInfo region;
        public RegionInfo Region
        {
            get { return region; }
        }

        private FileInfo clause;
        public FileInfo Clause
        {
            get { return clause; }
        }

        private IGlobalObject<string> displayName;
        public IGlobalObject<string> DisplayName
        {
            get { return displayName; }
        }

        // Construtor
        public SpecificClause(RegionInfo region, FileInfo clause)
        {
            // Both constructors reject a null region or file, so Region and Clause are never null.
            if (region == null)
                throw new ArgumentNullException("region");

            if (clause == null)
                throw new ArgumentNullException("clause");

            this.region = region;
            this.clause = clause;
        }


        public SpecificClause(RegionInfo region, IGlobalObject<string> displayName, FileInfo clause)
        {
            if (region == null)
                throw new ArgumentNullException("region");

            if (clause == null)
                throw new ArgumentNullException("clause");

            if (displayName == null)
                throw new ArgumentNullException("displayName");


            this.displayName = displayName;
            this.region = region;
            this.clause = clause;
        }

        public override string ToString()
        {
            // Without a display name, the region's own DisplayName is shown, as when built with
            // the two-argument constructor.
            return (displayName != null) ? displayName[CultureInfo.CurrentUICulture] : Region.DisplayName;
        }
    }
}
