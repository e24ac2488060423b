using System;
using System.Collections;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
	/// <summary>
	/// <para><code>CustomReportTemplate</code> defines an Custom Report Template.</para>
	/// <para>This will be used for Report Templates defined by the User.</para>
	/// <para>Use when adding a new Report Template to the <code>IReportTemplateManager</code>.</para>
	/// </summary>
	public class CustomReportTemplate : AbstractReportTemplate, ICustomReportTemplate
	{
		/// <summary>
		/// Null until assigned.
		/// </summary>
		private DocumentSettings documentSetting;

		/// <summary>Constructor for the Document Template.</summary>
		/// <param name="name">An IMultiCultureString</param> 
		public CustomReportTemplate (IMutableGlobalObject<string> name) : base(name)
		{
            base.objectName = name;
		}

		/// <summary>Constructor for the Document Template.</summary>
		/// <param name="reportItems">Parameter of report items</param>
		/// <param name="name">An IMultiCultureString</param>  
		public CustomReportTemplate (IList reportItems, IMutableGlobalObject<string> name) : base(reportItems, name)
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

        /// <summary>
        /// Gets or set the Name of the Custom Report Template.
        /// </summary>
        public new IMutableGlobalObject<string> Name
        {
            // Both constructors take an IMutableGlobalObject, so the cast holds while objectName
            // is only set through this class. This member hides the base Name, so code holding the
            // object by a base type gets the base member.
            get { return (IMutableGlobalObject<string>)base.objectName; }
            set { base.objectName = value; }
        }

		/// <summary>
		/// Change the order in which a Input Element should appear in a collection of Template Items.
		/// </summary>
		/// <param name="itemIndex">Parameter of itemIndex</param>
		/// <param name="templateItem">Parameter of templateItem</param>
		/// <exception cref="System.ArgumentNullException">A ArgumentNullException will occur if templateItem is null</exception>
		/// <exception cref="System.InvalidOperationException">Cannot find specified templateItem</exception>
		/// <exception cref="System.ArgumentException">itemIndex is negative or exceeds the total number of Template Items</exception>
		public void ChangeTemplateItemOrder(int itemIndex, ITemplateItem templateItem)
		{
			if (templateItem == null)
			{
                throw new System.ArgumentNullException("templateItem");
			}
			// Valid targets are 0 to Count - 1, and the index is checked before membership.
			// Example: [X, Y, Z] with Z moved to 0: removing gives [X, Y], inserting at 0 gives
			// [Z, X, Y].
			if (itemIndex < 0 || itemIndex > base.ReportItems.Count - 1)
			{
                throw new System.ArgumentException(NonLocalizedResources.ID0002, "itemIndex");
			}
			if (!base.ReportItems.Contains(templateItem))
			{
                throw new System.InvalidOperationException(NonLocalizedResources.ID0003 + " : templateItem");
            }

			int currentIndex = base.ReportItems.IndexOf(templateItem);
			if (currentIndex != itemIndex)
			{
                base.ReportItems.Remove(templateItem);
                base.ReportItems.Insert(itemIndex, templateItem);
			}		
		}
	}
}
