namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization.Markup
{
	/// <summary>
	/// Carries one lookup through the QueryTranslation hook; handlers may replace Translation, and
	/// the final value is what the caller receives.
	/// </summary>
	public class TranslationEventArgs : System.EventArgs
	{
		private readonly System.Globalization.CultureInfo cultureInfo;

		private string translation = string.Empty;

		private readonly string key = string.Empty;

		private readonly string context = string.Empty;

		public string Translation
		{
			get
			{
				return translation;
			}
			set
			{
				// No null check here, unlike the constructor, so a handler can set null and that
				// null is returned.
				translation = value;
			}
		}

		public string Key
		{
			get
			{
				return key;
			}
		}

		public System.Globalization.CultureInfo CultureInfo
		{
			get
			{
				return cultureInfo;
			}
		}

		public string Context
		{
			get
			{
				return context;
			}
		}

		public TranslationEventArgs(string context, string key, string translation, System.Globalization.CultureInfo cultureInfo)
		{
			// All four arguments are required; none may be null, though empty strings pass.
			if (context == null)
			{
				throw new System.ArgumentNullException("context");
			}
			if (key == null)
			{
				throw new System.ArgumentNullException("key");
			}
			if (translation == null)
			{
				throw new System.ArgumentNullException("translation");
			}
			if (cultureInfo == null)
			{
				throw new System.ArgumentNullException("cultureInfo");
			}
			this.context = context;
			this.key = key;
			Translation = translation;
			this.cultureInfo = cultureInfo;
		}
	}
}
