namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    using System;
    using System.Resources;
    using System.Globalization;

    /// <summary>
    /// Utilities methods to get resource.
    /// </summary>
    [Serializable]
    public abstract class AbstractDictionaryAccessor : IMessageLocalizer
    {
        #region Properties

        /// <summary>
        /// Gets or sets owned ressource manager.
        /// </summary>
        /// <value>ResourceManager.</value>
        protected ResourceManager Dictionary { get; set; }

        /// <summary>
        /// Get or set one LanguageDictionaryAccessor : parent of AbstractDictionaryAccessor for Regulated Area.
        /// It is used when the current dictionary has no value for a key.
        /// </summary>
        /// <value>LanguageDictionaryAccessor.</value>
        protected AbstractDictionaryAccessor ParentRegulationAreaDictionaryAccessor
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets string for current culture.
        /// If there is no dictionary for current language, it call parent dictionary  to have default value.
        /// </summary>
        /// <param name="messageId">Identifier.</param>
        /// <returns>A string .</returns>
        public virtual string GetString(string messageId)
        {
            // Retrieves the culture regulation RAD from dictionary
            string regulationAreaString = this.Dictionary.GetString(messageId, CultureInfo.CurrentCulture);

            // An empty string counts as missing, so an empty translation also falls through to the
            // parent; the parent chain ends at the first accessor without a parent.
            if (String.IsNullOrEmpty(regulationAreaString) && ParentRegulationAreaDictionaryAccessor != null)
            {
                // The parent applies the same rule recursively, so lookup climbs until a non-empty
                // value or the root.
                regulationAreaString = ParentRegulationAreaDictionaryAccessor.GetString(messageId); // Returns parent dictionary value
            }

            return regulationAreaString;
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>A string.</returns>
        public virtual string GetString(string messageId, params string[] parameters)
        {
            // The lookup, including the parent fallback, runs first, so parameters are applied to
            // whichever dictionary supplied the text.
            string format = this.GetString(messageId);

            // With no parameters the raw resource text is returned unformatted, so literal braces
            // survive.
            if (parameters != null && parameters.Length > 0)
            {
                // A null format or a placeholder index beyond the parameters throws here; nothing
                // catches it in this method.
                format = String.Format(CultureInfo.CurrentCulture, format, parameters);
            }

            return format;
        }

        #endregion
    }
}
