namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data
{
	/// <summary>
	/// Section names used as keys for grouping result, entry and missing properties.
	/// </summary>
	public static class MyEcodialConst
	{
		/// <summary>
		/// CONST_SECTIONRESULT
		/// </summary>
		public const string CONST_SECTIONRESULT = "Result";
		/// <summary>
		/// CONST_SECTIONENTRY
		/// </summary>
		public const string CONST_SECTIONENTRY = "Entry";
		/// <summary>
		/// CONST_SECTIONMISSING
		/// </summary>
		public const string CONST_SECTIONMISSING = "Missing";
	}
}
