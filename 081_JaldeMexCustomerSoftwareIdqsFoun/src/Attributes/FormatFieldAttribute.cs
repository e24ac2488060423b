using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct,
		AllowMultiple = true, Inherited = false
	)]
	public sealed class FormatFieldAttribute : Attribute
	{
		private readonly string name;
		private readonly DataFieldType type;

		private readonly string versionAsString;
		private readonly VersionRange versions;

		private string formatName;
		private bool isWeak;
		private int minCount;
		/// <summary>
		/// -1 means no upper bound on the number of values.
		/// </summary>
		private int maxCount = -1;

		public string Name => name;

        public DataFieldType Type => type;

        public VersionRange Versions => versions;

        public string VersionsAsString => versionAsString;

        public string FormatName { get => formatName; set => formatName = value; }

        public bool IsWeak { get => isWeak; set => isWeak = value; }

        public int MinCount { get => minCount; set => minCount = value; }

        public int MaxCount { get => maxCount; set => maxCount = value; }

        public FormatFieldAttribute(string name, DataFieldType type, string versions)
        {
			this.name = name;
			this.type = type;
			this.versionAsString = versions;
			try
            {
				if (versions != null)
                {
					this.versions = new VersionRange(versions);
				}
			}
			catch (FormatException) { }
        }
	}
}
