using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit
{
    /// <summary>
    /// To represent a license agreement
    /// </summary>
    public class LicenseAgreement
    {
        private CultureInfo     culture;
        private IGlobalObject<string> displayName;
        private FileInfo        license;

        /// <summary>
        /// Gets the culture of the license agreement
        /// </summary>
        public CultureInfo Culture
        {
            get { return culture; }
        }

        /// <summary>
        /// Gets the display name of the license agreement
        /// </summary>
        public IGlobalObject<string> DisplayName
        {
            get { return displayName; }
        }

        /// <summary>
        /// Gets the license agreement
        /// </summary>
        public FileInfo License
        {
            get { return license; }
        }

        /// <summary>
        /// Constructs a new instance of LicenseAgreement
        /// </summary>
        /// <param name="culture">The culture for the license agreement</param>
        /// <param name="displayName">The display name</param>
        /// <param name="license">The license</param>
        public LicenseAgreement(CultureInfo culture, IGlobalObject<string> displayName, FileInfo license)
        {
            // All three arguments are required, so Culture, DisplayName and License are never
            // null.
            if (culture == null)
                throw new ArgumentNullException("culture");

            if (displayName == null)
                throw new ArgumentNullException("displayName");

            if (license == null)
                throw new ArgumentNullException("license");



            this.culture = culture;
            this.displayName = displayName;
            this.license = license;
        }

        /// <summary>
        ///  Returns the display name of the license agreement in the current UI culture
        /// </summary>
        public override string ToString()
        {
            // Display text for the language combo box.
            return DisplayName[CultureInfo.CurrentUICulture];
        }
    }

    /// <summary>
    /// Holds the license agreements and the country specific clauses
    /// </summary>
    public class Eula
    {
        #region Variables declaration

        private IList<LicenseAgreement>         licenses;
        private IList<SpecificClause>           specificClauses;
        /// <summary>
        /// Tracks the cultures already used so that each culture has at most one licence.
        /// </summary>
        private IList<CultureInfo>              cultures;
        /// <summary>
        /// Tracks the regions already used so that each region has at most one clause.
        /// </summary>
        private IList<RegionInfo>               regions;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the list of licenses
        /// </summary>
        public IList<LicenseAgreement> Licenses
        {
            get { return licenses; }
        }

        /// <summary>
        /// Gets the list of country specific clause
        /// </summary>
        public IList<SpecificClause> SpecificClauses
        {
            get { return specificClauses; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a license has been added
        /// </summary>
        public event EventHandler LicenseAdded;

        /// <summary>
        /// Raises the LicenseAdded event
        /// </summary>
        /// <param name="e">The event argument</param>
        protected virtual void OnLicenseAdded(EventArgs e)
        {
            // Never raised in this class: AddLicense does not call it.
            if (LicenseAdded != null)
            {
                LicenseAdded(this, e);
            }
        }

        /// <summary>
        /// Occurs when a specfic clause has been added
        /// </summary>
        public event EventHandler SpecificClauseAdded;

        /// <summary>
        /// Raises the SpecificClause event
        /// </summary>
        /// <param name="e">The event argument</param>
        protected virtual void OnSpecificClauseAdded(EventArgs e)
        {
            if (SpecificClauseAdded != null)
            {
                SpecificClauseAdded(this, e);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Instanciates a new instance of Eula
        /// </summary>
        /// <param name="license">The default license</param>
        public Eula(LicenseAgreement license)
        {
            // A Eula always holds at least one licence, the default one, so FillEula always finds
            // an item to preselect.
            if (license == null)
                throw new ArgumentNullException("license");

            licenses = new List<LicenseAgreement>();
            specificClauses = new List<SpecificClause>();
            cultures = new List<CultureInfo>();
            regions = new List<RegionInfo>();

            licenses.Add(license);
            // Registers the default licence's culture so AddLicense rejects a second licence for
            // it.
            cultures.Add(license.Culture);             
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a new license agreement to make it available for the corresponding culture
        /// </summary>
        /// <param name="license">The license agreement</param>
        public void AddLicense(LicenseAgreement license)
        {
            if (license == null)
                throw new ArgumentNullException("license");

            // Duplicates are checked by full culture, so en-US and en-GB may both be added even
            // though FillEula matches on the language alone.
            if (cultures.Contains(license.Culture))
                throw new ArgumentException(ExceptionMessage.LicenseAlreadyExists, "license");

            // The culture is recorded before the licence is stored; LicenseAdded is not raised
            // here.
            cultures.Add(license.Culture);
            licenses.Add(license);
        }

        /// <summary>
        /// Adds a new country specific clause
        /// </summary>
        /// <param name="clause"></param>
        public void AddSpecificClause(SpecificClause clause)
        {
            if (clause == null)
                throw new ArgumentNullException("clause");

            // Rejects a second clause for the same region, compared with RegionInfo equality.
            if (regions.Contains(clause.Region))
                throw new ArgumentException(ExceptionMessage.ClauseAlreadyExists, "clause");

            regions.Add(clause.Region);
            specificClauses.Add(clause);
            // Raised only after the clause is stored, so handlers already see it in
            // SpecificClauses.
            OnSpecificClauseAdded(new EventArgs());
        }

        #endregion
    }

}
