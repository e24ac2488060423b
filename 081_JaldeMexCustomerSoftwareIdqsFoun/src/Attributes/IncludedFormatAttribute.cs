using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct,
		AllowMultiple = true, Inherited = false
	)]
	public sealed class IncludedFormatAttribute : Attribute
	{
		private readonly VersionRange versions;
		private readonly string versionsAsString;
		private readonly string includedFormatName;
		private readonly long includedFormatVersion;

		public VersionRange Versions => versions;

		public string VersionsAsString => versionsAsString;

		public string IncludedFormatName => includedFormatName;

		public long IncludedFormatVersion => includedFormatVersion;

		public IncludedFormatAttribute(string versions, string includedFormatName, long includedFormatVersion)
		{
			// The raw text is kept even when parsing fails, so a caller can tell a bad range
			// (Versions null, text set) from no range given (both null).
			this.versionsAsString = versions;
			try
			{
				if (versions != null)
                {
					this.versions = new VersionRange(versions);
				}
			}
			catch (FormatException) { }
			this.includedFormatName = includedFormatName;
			this.includedFormatVersion = includedFormatVersion;
		}
	}
}
