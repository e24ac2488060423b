using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct,
		AllowMultiple = false, Inherited = false)]
	public sealed class PreferredFormatAttribute : Attribute
	{
		private readonly string formatName;
		private readonly long formatVersion;

		public string FormatName => formatName;

		public long FormatVersion => formatVersion;

		/// <summary>
		/// Marked obsolete as an error, so using this overload fails to compile.
		/// </summary>
		[Obsolete("Not implemented", true)]
		public PreferredFormatAttribute(string formatName)
		{
			if (formatName == null)
			{
				throw new ArgumentNullException(nameof(formatName));
			}
			this.formatName = formatName;
		}

		public PreferredFormatAttribute(string formatName, long formatVersion)
		{
			this.formatName = formatName;
			this.formatVersion = formatVersion;
		}
	}
}
