using System;
using System.Collections;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using WinFontStyleSystem = System.Drawing.FontStyle;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
	/// <summary>
	/// <para><code>AbstractReportTemplate</code> class defines an abstract report template.</para>
	/// </summary>
	public class AbstractReportTemplate : DocumentGeneratorObject 
	{
        /// <summary>This is the internal list of report items.</summary>
		private IList reportItems;
		/// <summary>
		/// The report template item added event
		/// </summary>
		public static event EventHandler ItemAdded ;
		/// <summary>
		/// The report template item removed event
		/// </summary>
		public static event EventHandler	ItemRemoved ;
		/// <summary>Protected constructor for the Abstract Document Template.</summary>
        /// <param name="name">An IGlobalObject</param>
        protected AbstractReportTemplate(IGlobalObject<string> name) : base(name) 
        {
            this.reportItems = new ArrayList();
        } 

        /// <summary>Protected constructor for the Abstract Document Template.</summary>
        /// <param name="id">Parameter of report element id</param>
        /// <param name="name">An IGlobalObject</param> 
        protected AbstractReportTemplate(string id, IGlobalObject<string> name) : base(id, name) 
        {
            this.reportItems = new ArrayList();
        }

		/// <summary>Constructor for the Abstract Document Template.</summary>
		/// <param name="reportItems">Parameter of report items</param>
		/// <param name="name">An IGlobalObject</param>  
		public AbstractReportTemplate (IList reportItems, IGlobalObject<string> name) : base(name)
		{
			if (reportItems == null)
			{
				throw new System.ArgumentNullException("reportItems");
			}

			// The caller's list becomes the item list itself, so changes through either reference
			// are shared.
			this.reportItems = reportItems;
            this.objectName = name;
		}
		/// <summary> Gets all the ReportItems of this ReportTemplate. </summary>
		public IList ReportItems
		{
			get
			{
                return this.reportItems;
			}
		}

		/// <summary> Adds a new ReportItem with the specified ReportElement. </summary>
		/// <param name="reportElement">Parameter of report element</param>
		/// <returns>A TemplateItem object.</returns>
		/// <exception cref="System.ArgumentNullException">thrown when reportElement is null</exception>
		public ITemplateItem Add (IReportElement reportElement)
		{
			if (reportElement == null)
			{
				throw new System.ArgumentNullException("reportElement");
			}

			// The cast requires the concrete class to implement IReportTemplate. ReportTemplate
			// and CustomReportTemplate do; another subclass would throw InvalidCastException.
			ITemplateItem templateItem = new TemplateItem(reportElement, (IReportTemplate)this);
			// ItemAdded is static, so every subscriber, including every TemplateManager instance,
			// hears additions to any template.
			if (AbstractReportTemplate.ItemAdded != null)
			{
				AbstractReportTemplate.ItemAdded(this, new DocumentGeneratorEventArgs(this, reportElement,
					DocumentGeneratorEvent.AddReportElement));
			}

			return templateItem;
		}

		/// <summary> Removes the specified ReportItem from this ReportTemplate.</summary>
		/// <param name="templateItem">Parameter of template item</param>
		/// <exception cref="System.ArgumentNullException">thrown if templateItem is null</exception>
		public void Remove (ITemplateItem templateItem)
		{
			if (templateItem == null)
			{
                throw new System.ArgumentNullException("templateItem");
			}

            this.reportItems.Remove(templateItem);
            
            // Raised even when the item was not in the list.
            if (AbstractReportTemplate.ItemRemoved != null)
            {
                AbstractReportTemplate.ItemRemoved(this, new DocumentGeneratorEventArgs(this, 
                    templateItem.ReportElement, DocumentGeneratorEvent.RemoveReportElement));
            }
		}
	}
}
