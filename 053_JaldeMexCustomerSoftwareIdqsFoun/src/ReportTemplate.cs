using System.Collections;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
	/// <summary>
	/// <para><code>ReportTemplate</code> defines a pre-loaded <c>ReportTemplate</c>.</para>
	/// <para>This will be used a base for Standard Report Templates supplied with Idqs Basic.</para>
	/// </summary>
	public class ReportTemplate : AbstractReportTemplate, IReportTemplate
	{
		/// <summary>
		/// Null until assigned; nothing here creates default settings.
		/// </summary>
		private DocumentSettings documentSetting;

		/// <summary>Constructor for the Document Template.</summary>
		/// <param name="name">An IGlobalObject</param> 
		public ReportTemplate (IGlobalObject<string> name) : base(name)
		{
            // Leaves objectName referring to the given name object after the base constructor has
            // run.
            base.objectName = name;
		}

		/// <summary>Constructor for the Document Template.</summary>
		/// <param name="reportItems">Parameter of report items</param>
		/// <param name="name">An IGlobalObject</param>  
		public ReportTemplate (IList reportItems, IGlobalObject<string> name) : base(reportItems, name)
		{
		}

		/// <summary>Gets or sets the Document Settings.</summary>
		public DocumentSettings DocumentSettings
		{
			get
			{
				return documentSetting;
			}

			set
			{
				documentSetting = value;
			}
		}
	}
}
