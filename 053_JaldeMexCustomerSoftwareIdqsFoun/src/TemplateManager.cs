using System;
using System.Collections;
using System.IO;
using System.Threading;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
	/// <summary>
	/// <para><code>TemplateManager</code> is the Responsibility Domain resource in charge of 
    /// configuring and managing the Custom Report Templates and Custom Data.</para>
	/// </summary>
	public class TemplateManager : IReportTemplateManager
	{
		private readonly ArrayList standardReportElements = new ArrayList();
		private readonly ArrayList reportTemplates = new ArrayList();
		private DirectoryInfo customDataFolder;
		private readonly ArrayList customReportElements = new ArrayList();
        /// <summary>
        /// One lock guards all three lists. A thread holding the writer lock may take the reader
        /// lock again, which RemoveReportElement relies on when it calls GetReportTemplates.
        /// </summary>
        private ReaderWriterLock readWritLock = new ReaderWriterLock();

		/// <summary>Initialization of the TemplateManager class.</summary>
		public TemplateManager ()
		{
            // These are static events, so this instance hears item adds, removes and attribute
            // changes from every template and element, not only those it holds. The handlers below
            // filter or forward accordingly.
            AbstractReportTemplate.ItemAdded += new EventHandler(this.ReportElementAdded);
            AbstractReportTemplate.ItemRemoved += new EventHandler(this.RemovedReportElement);
            CustomReportElement.AttributeChanged += new EventHandler(ElementAttributeChanged);
		}

		/// <summary>
		/// Event raised when a ReportTemplate is added to the TemplateManager. 
		/// </summary>
		private event ReportTemplateAddedEventHandler customReportTemplateAdded ;

        /// <summary>
		/// Event raised when a ReportTemplate is removed from the TemplateManager.
		/// </summary>
		private event ReportTemplateRemovedEventHandler customReportTemplateRemoved  ;

		/// <summary> Event raised when an element is added to the TemplateManager. </summary>
		private event ReportElementAddedEventHandler customReportElementAdded ;

        /// <summary>
		/// Event raised when an element is removed from the TemplateManager.
		/// </summary>
		private event ReportElementRemovedEventHandler customReportElementRemoved  ;

        /// <summary>
		/// Event raised when an attribute of a report element is changed.
		/// </summary>
		private event ObjectAttributeChangedEventHandler objectAttributeChanged ;

		/// <summary>Removes the specified template from the Template Manager.</summary>
		/// <exception cref="System.ArgumentNullException"> thrown if template is null</exception>
		public void RemoveReportTemplate (IReportTemplate template)
		{
			if (template == null)
			{
				throw new System.ArgumentNullException("template");
			}
            // -1 waits without timeout.
            readWritLock.AcquireWriterLock(-1);

			try
			{
				// Removing a template that is not held changes nothing, and no removal event is
				// raised here, unlike RemoveCustomReportTemplate.
				this.reportTemplates.Remove(template);
			}
			finally
			{
				readWritLock.ReleaseWriterLock();
			}
		}

		/// <summary>Adds the specified template into the Template Manager.</summary>
		/// <exception cref="System.ArgumentNullException"> thrown if template is null </exception>
		public void AddReportTemplate (IReportTemplate template)
		{
			if (template == null)
			{
				throw new System.ArgumentNullException("template");
			}

            // A template already held (by Equals) is ignored silently. No added event is raised
            // for templates added this way.
            readWritLock.AcquireWriterLock(-1);

			try
			{
                if (this.reportTemplates.Contains(template))
                {
                    return;
                }

				this.reportTemplates.Add(template);
			}

			finally
			{
				readWritLock.ReleaseWriterLock();
			}
		}

		/// <summary>Gets/Sets the Custom Data folder object.</summary>
		/// <exception cref="System.IO.DirectoryNotFoundException">if value is not null and the specified directory
		///  does not exist</exception>
		public DirectoryInfo CustomDataFolder
		{
			set
			{
				// Null clears the folder. Existence is checked only at assignment time.
				if (value != null && !value.Exists)
				{
					throw new DirectoryNotFoundException(value.FullName);
				}

				this.customDataFolder = value;
			}
			get
			{
				return this.customDataFolder;
			}
		}

		/// <summary>Returns a collection of ReportElements, either Standard, Custom or All elements.</summary>
		/// <exception cref="System.ArgumentException"> if the ElementType is not valid</exception>
		public ICollection GetReportElements (ElementType elementType)
		{
			if (elementType != ElementType.Standard && elementType != ElementType.Custom
				&& elementType != ElementType.All)
			{
                throw new ArgumentException(NonLocalizedResources.ID0001, "elementType");
			}

            readWritLock.AcquireReaderLock(-1);

			try
			{
				// Standard and Custom return the manager's own lists, so later adds and removes
				// show through them. All builds a new list with standard elements first, then
				// custom ones.
				if (elementType == ElementType.Standard)
				{
					return this.standardReportElements;
				}
				else if (elementType == ElementType.Custom)
				{
					return this.customReportElements;
				}
				else
				{
					ArrayList elements = new ArrayList(this.standardReportElements);
					elements.AddRange(this.customReportElements);

					return elements;
				}
			}

			finally
			{
				readWritLock.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Gets a specific <code>IReportElement</code> object by passing the <c>Id</c>.
		/// </summary>
		/// <param name="id">Parameter of id</param>
		/// <returns>IReportElement object</returns>
		public IReportElement GetReportElement (String id)
		{
			if (id == null)
			{
				throw new System.ArgumentNullException("id");
			}

            readWritLock.AcquireReaderLock(-1);

			try
			{
				// Standard elements are searched first, so if a standard and a custom element
				// share an Id, the standard one is returned. Null means no match.
				foreach (IReportElement element in this.standardReportElements)
				{
					if (element.Id == id)
					{
						return element;
					}
				}

				foreach (IReportElement element in this.customReportElements)
				{
					if (element.Id == id)
					{
						return element;
					}
				}
			}

			finally
			{
				readWritLock.ReleaseReaderLock();
			}

			return null;
		}

		/// <summary>Returns a collection of DocumentTemplate.</summary>
		/// <exception cref="System.ArgumentException">if the ElementType is not valid</exception>
		public ICollection GetReportTemplates (ElementType elementType)
		{
			if (elementType != ElementType.Standard && elementType != ElementType.Custom
				&& elementType != ElementType.All)
			{
                throw new ArgumentException(NonLocalizedResources.ID0001, "elementType");
			}

            readWritLock.AcquireReaderLock(-1);

			try
			{
                // Anything implementing ICustomReportTemplate counts as custom, and everything
                // else as standard. Filtered results are new lists in manager order.
                if (elementType == ElementType.Standard)
				{
                    ArrayList list = new ArrayList();
                    foreach (IReportTemplate template in this.reportTemplates)
                    {
                        if (!(template is ICustomReportTemplate))
                        {
                            list.Add(template);
                        }
                    }
					return list;
				}
				else if (elementType == ElementType.Custom)
				{
                    ArrayList list = new ArrayList();
                    foreach (IReportTemplate template in this.reportTemplates)
                    {
                        if (template is ICustomReportTemplate)
                        {
                            list.Add(template);
                        }
                    }
					return list;
				}
				else
				{
					// All returns the internal list itself, not a copy.
					return this.reportTemplates;
				}

            }

			finally
			{
				readWritLock.ReleaseReaderLock();
			}
        }

		/// <summary>
		/// Gets a specific <code>IReportTemplate</code> object by passing the <c>Id</c>.
		/// </summary>
		/// <param name="id">Parameter of id</param>
		/// <returns>IReportTemplate object</returns>
		public IReportTemplate GetReportTemplate (String id)
		{
			if (id == null)
			{
                throw new ArgumentNullException("id");
			}

            readWritLock.AcquireReaderLock(-1);

			try
			{
				foreach (IReportTemplate documentTemplate in this.reportTemplates)
				{
					if (documentTemplate.Id == id)
					{
						return documentTemplate;
					}
				}
			}

			finally
			{
				readWritLock.ReleaseReaderLock();
			}

			return null;
		}

		/// <summary>Add a new Custom Report Template into the Template Manager.</summary>
		/// <exception cref="System.ArgumentNullException"> thrown if documentTemplate is null </exception>
		public void AddCustomReportTemplate (ICustomReportTemplate documentTemplate)
		{
			if (documentTemplate == null)
			{
				throw new System.ArgumentNullException("documentTemplate");
			}

            // Already-held templates return before the event, so subscribers hear one added event
            // per template.
            readWritLock.AcquireWriterLock(-1);

			try
			{
                if (this.reportTemplates.Contains(documentTemplate))
                {
                    return;
                }

				this.reportTemplates.Add(documentTemplate);
			}
			finally
			{
				readWritLock.ReleaseWriterLock();
			}

            // Raised only once the template is in the list and the lock has been released.
            this.OnCustomReportTemplateAdded(documentTemplate);
        }

		/// <summary>Removes a Custom ReportTemplate from the TemplateManager.</summary>
		/// <exception cref="System.ArgumentNullException"> thrown if documentTemplate is null </exception>
		public void RemoveCustomReportTemplate (ICustomReportTemplate documentTemplate)
		{
			if (documentTemplate == null)
			{
                throw new ArgumentNullException("documentTemplate");
			}

            readWritLock.AcquireWriterLock(-1);

			try
			{
				this.reportTemplates.Remove(documentTemplate);
			}
			finally
			{
				readWritLock.ReleaseWriterLock();
			}

			// Raised whether or not the template was held.
			this.OnCustomReportTemplateRemoved(documentTemplate);
		}

		/// <summary> Creates a Custom ReportTemplate. </summary>
		/// <exception cref="System.ArgumentNullException"> thrown if documentTemplate is null </exception>
		/// <returns>A new CustomReportTemplate</returns>
		public ICustomReportTemplate CreateCustomReportTemplate (IReportTemplate documentTemplate)
		{
			if (documentTemplate == null)
			{
                throw new ArgumentNullException("documentTemplate");
			}

            // The copy starts with the source's default name under the current UI culture, then
            // receives each culture the source name has.
            CustomReportTemplate newCustomReportTemplate = new CustomReportTemplate(
                                                            new GlobalObject<string>(CultureInfo.CurrentUICulture, documentTemplate.Name.Default));

			// Each Add raises the static ItemAdded event, so subscribers get one element-added
			// event per item. The new template is not held by this manager, so ReportElementAdded
			// does not register those elements. The returned template must still be added with
			// AddCustomReportTemplate.
			foreach (ITemplateItem templateItem in documentTemplate.ReportItems)
			{
                newCustomReportTemplate.Add(templateItem.ReportElement);
			}

            foreach (CultureInfo cultureInfo in documentTemplate.Name.AvailableCultures)
            {
                newCustomReportTemplate.Name.Add(cultureInfo, documentTemplate.Name[cultureInfo]);
            }

            return newCustomReportTemplate;
		}

		/// <summary> Adds a IReportElement into the TemplateManager. </summary>
		/// <exception cref="System.ArgumentNullException"> thrown if element is null </exception>
		public void AddReportElement (IReportElement element)
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}

            // An element already held in any list (by Equals) is ignored, and no event is raised
            // here.
            readWritLock.AcquireWriterLock(-1);

			try
			{
                if (this.Contains(element))
                {
                    return;
                }
				// Only the concrete CustomReportElement class goes to the custom list. Any other
				// IReportElement, including other ICustomReportElement implementations, is stored
				// as standard.
				if (element is CustomReportElement)
				{
					this.customReportElements.Add(element);
				} 
				else
				{
					this.standardReportElements.Add(element);
				}
			}
			finally
			{
				readWritLock.ReleaseWriterLock();
			}
		}

		/// <summary>Removes a IReportElement from the TemplateManager.</summary>
		/// <exception cref="System.ArgumentNullException"> thrown if element is null</exception>
		public void RemoveReportElement (IReportElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
            readWritLock.AcquireWriterLock(-1);

			try
			{
                // Matching items are collected first and removed after the inner loop, because
                // ReportItems must not change while it is being enumerated.
                ArrayList existing = new ArrayList();
				// This takes the reader lock while this thread holds the writer lock, which
				// ReaderWriterLock allows.
				foreach (IReportTemplate reportTemplate in this.GetReportTemplates(ElementType.All))
				{
					foreach (ITemplateItem reportTemplateItem in reportTemplate.ReportItems)
					{
						// Items are matched by element Id, not by reference, so items pointing at
						// another element object with the same Id are removed too.
						if (reportTemplateItem.ReportElement.Id == element.Id)
						{
							existing.Add(reportTemplateItem);
						}
					}

					if (existing.Count > 0)
					{
						// Every held template must derive from AbstractReportTemplate, or the cast
						// throws InvalidCastException. Each Remove raises ItemRemoved, which
						// RemovedReportElement forwards to subscribers while the writer lock is
						// still held.
						foreach (ITemplateItem reportTemplateItem in existing)
						{
                            ((AbstractReportTemplate)reportTemplate).Remove(reportTemplateItem);
						}
					}

                    existing.Clear();
				}

                // List removal uses Equals; an element that is not held leaves the lists
                // unchanged.
                if (element is CustomReportElement)
                {
                    this.customReportElements.Remove(element);
                }
                else
                {
                    this.standardReportElements.Remove(element);
                }
			}
			finally
			{
				readWritLock.ReleaseWriterLock();
			}

            // This final event carries no template and follows one event per removed template
            // item.
            this.OnCustomReportElementRemoved(null, element);
		}

		/// <summary>
		/// Add a new Custom Report Element to the document template.
		/// </summary>
		/// <param name="element">Parameter of document group</param>
		public void AddCustomReportElement(ICustomReportElement element)
		{
            this.AddReportElement(element);
            // Raised even when AddReportElement ignored the element as already held. The template
            // argument is null.
            this.OnCustomReportElementAdded(null, element);
        }
		
		/// <summary>
		/// Remove a Custom Report Element from the document template.
		/// </summary>
		/// <param name="element">Parameter of document group</param>
		public void RemoveCustomReportElement(ICustomReportElement element)
		{
            // Removal events are raised by RemoveReportElement.
            this.RemoveReportElement(element);
		}
		
		/// <summary>
		/// Event raised when a ReportTemplate is added to the TemplateManager.
		/// </summary>
		public ReportTemplateAddedEventHandler CustomReportTemplateAdded
		{
			get { return this.customReportTemplateAdded; }
			// Assignment adds the handler to the existing ones instead of replacing them, and the
			// getter returns the combined delegate. Assigning null leaves the handlers unchanged.
			set { this.customReportTemplateAdded += value; }
		}

		/// <summary>
		/// Event raised when a ReportTemplate is removed from the TemplateManager.
		/// </summary>
		public ReportTemplateRemovedEventHandler CustomReportTemplateRemoved
		{
			get { return this.customReportTemplateRemoved; }
			set { this.customReportTemplateRemoved += value; }
		}
		
		/// <summary>
		/// Event raised when an element is added to the TemplateManager.
		/// </summary>
		public ReportElementAddedEventHandler CustomReportElementAdded
		{
			get { return this.customReportElementAdded; }
			set { this.customReportElementAdded += value; }
		}
		
		/// <summary>
		/// Event raised when an element is removed from the TemplateManager.
		/// </summary>
		public ReportElementRemovedEventHandler CustomReportElementRemoved
		{
			get { return this.customReportElementRemoved; }
			set { this.customReportElementRemoved += value; }
		}
		
        /// <summary>
		/// Event raised when an attribute of a report element is changed.
		/// </summary>
		public ObjectAttributeChangedEventHandler ObjectAttributeChanged
		{
			get { return this.objectAttributeChanged; }
			set { this.objectAttributeChanged += value; }
		}

		/// <summary>
		/// Save the changes made to the Document Generator's configuration.
		/// </summary>
		public void Save()
		{
			throw new NotSupportedException();
		}

		internal void OnCustomReportTemplateAdded(IReportTemplate aReportTemplate)
		{
            if (this.customReportTemplateAdded != null)
            {
                this.customReportTemplateAdded(this, new DocumentGeneratorEventArgs(aReportTemplate, null, DocumentGeneratorEvent.AddReportTemplate));
            }
		}

		internal void OnCustomReportTemplateRemoved(IReportTemplate aReportTemplate)
		{
            if (this.customReportTemplateRemoved != null)
            {
                this.customReportTemplateRemoved (this, new DocumentGeneratorEventArgs(aReportTemplate, 
                    null, DocumentGeneratorEvent.RemoveReportTemplate));
            }		
        }

		internal void OnCustomReportElementAdded(IReportTemplate aReportTemplate, IReportElement aReportElement)
		{
            if (this.customReportElementAdded != null)
            {
                this.customReportElementAdded(this, new DocumentGeneratorEventArgs(aReportTemplate, 
                    aReportElement, DocumentGeneratorEvent.AddReportElement));
            }		
        }

		internal void OnCustomReportElementRemoved(IReportTemplate aReportTemplate, IReportElement aReportElement)
		{
            if (this.customReportElementRemoved != null)
            {
                this.customReportElementRemoved(this, new DocumentGeneratorEventArgs(aReportTemplate, 
                    aReportElement, DocumentGeneratorEvent.RemoveReportElement));
            }
		}
		
		internal void OnObjectAttributeChanged(Object aDocGenObject, Object anAttribute, 
            DocumentGeneratorEvent attributeType)
		{
            if (this.objectAttributeChanged != null)
            {
                this.objectAttributeChanged(this, new ObjectAttributeChangedEventArgs(aDocGenObject, anAttribute,
                    attributeType));
            }		
        }

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "This cast operation is needed.")]
        private void ReportElementAdded(object sender, EventArgs arg)
        {
            // The element is registered only if its template is held here and the element is not
            // yet held. Here custom elements are recognized by the ICustomReportElement interface.
            this.readWritLock.AcquireWriterLock(-1);
            DocumentGeneratorEventArgs eventArgument = arg as DocumentGeneratorEventArgs;

            try
            {
                if (eventArgument != null)
                {
                    if (this.Contains(eventArgument.ReportTemplate) && !this.Contains(eventArgument.ReportElement))
                    {
                        if (eventArgument.ReportElement is ICustomReportElement)
                        {
                            this.customReportElements.Add(eventArgument.ReportElement);
                        }
                        else
                        {
                            this.standardReportElements.Add(eventArgument.ReportElement);
                        }
                    }
                }
            }
            finally
            {
                this.readWritLock.ReleaseWriterLock();
            }

            // Forwarded after the lock is released, whether or not the element was registered
            // above. Arguments of other types are dropped.
            if (this.customReportElementAdded != null && eventArgument != null)
            {
                this.customReportElementAdded(this, eventArgument);
            }
        }

        private void RemovedReportElement(object sender, EventArgs arg)
        {
            if (this.customReportElementRemoved != null)
            {
                // The direct cast throws InvalidCastException for other argument types. Removals
                // from templates this manager does not hold are forwarded too.
                this.customReportElementRemoved(this, (DocumentGeneratorEventArgs)arg);
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "This cast operation is needed.")]
        private void ElementAttributeChanged(object sender, EventArgs arg)
        {
            ObjectAttributeChangedEventArgs eventArgument = arg as ObjectAttributeChangedEventArgs;

            if (eventArgument != null &&  this.objectAttributeChanged != null)
            {
                // Re-raised with this manager as sender. Building new arguments rechecks that
                // element and attribute are not null.
                this.OnObjectAttributeChanged(eventArgument.DocumentGeneratorElement, eventArgument.ElementAttribute,
                    eventArgument.DocumentGeneratorEvent); 
            }
        }

        /// <summary>
        /// Checks both element lists and the template list by Equals, so it serves for templates
        /// and elements alike.
        /// </summary>
        private bool Contains(Object documentGeneratorElement)
        {
            if (this.standardReportElements.Contains(documentGeneratorElement))
            {
                return true;
            }

            if (this.reportTemplates.Contains(documentGeneratorElement))
            {
                return true;
            }

            if (this.customReportElements.Contains(documentGeneratorElement))
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// Change the order in which a ReportTemplate should appear in a collection of templates. 
		/// </summary>
		/// <param name="itemIndex">Parameter of itemIndex</param>
		/// <param name="reportTemplate">Parameter of template</param>
		/// <exception cref="System.ArgumentNullException">A ArgumentNullException will occur if reportTemplate is null</exception>
		/// <exception cref="System.InvalidOperationException">Cannot find specified template</exception>
		/// <exception cref="System.ArgumentException">itemIndex is negative or exceeds the total number of report templates</exception>
		public void ChangeTemplateOrder(int itemIndex, IReportTemplate reportTemplate)
		{
			if (reportTemplate == null)
			{
                throw new ArgumentNullException("reportTemplate");
			} 
            readWritLock.AcquireWriterLock(-1);

			try
			{
			if (!this.reportTemplates.Contains(reportTemplate)) 
			{
                throw new InvalidOperationException(reportTemplate.ToString());
			} 

			// Valid targets are 0 to Count - 1. Example: [A, B, C] with A moved to 2: removing
			// gives [B, C], inserting at 2 appends, giving [B, C, A].
			if (itemIndex < 0 || itemIndex > this.reportTemplates.Count - 1)
			{
                throw new ArgumentException(NonLocalizedResources.ID0002, "itemIndex");
			}

			int currentIndex = this.reportTemplates.IndexOf(reportTemplate);

			if (currentIndex != itemIndex)
			{
				this.reportTemplates.Remove(reportTemplate);
				this.reportTemplates.Insert(itemIndex, reportTemplate);
			}
			}
			finally
			{
				readWritLock.ReleaseWriterLock();
			}
        }

		/// <summary>
		/// Reload the custom templates and report elements from the related configuration files.
		/// </summary>
		public void Reload()
		{
			throw new NotSupportedException();
		}
	}
}
