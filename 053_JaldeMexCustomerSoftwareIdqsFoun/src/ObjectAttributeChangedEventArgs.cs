/*
 * Carries a report element or template, one of its changed attributes, and the kind of change to
 * handlers of attribute-changed events. The constructor rejects a null element or attribute, while
 * the virtual setters store whatever they are given, null included, so only the constructor
 * guarantees non-null values.
 */
using System;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using WinFontStyleSystem = System.Drawing.FontStyle;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
	/// <summary>
	/// <para>The Object Attribute Changed Event class.</para>
	/// </summary>
    public class ObjectAttributeChangedEventArgs : EventArgs
	{
        private object documentGeneratorElement;
        private object elementAttribute;
        private DocumentGeneratorEvent documentGeneratorEvent;

        /// <summary>Initialization of the ObjectAttributeChangedEventArgs class.</summary>
        public ObjectAttributeChangedEventArgs(Object documentGeneratorElement, Object elementAttribute, DocumentGeneratorEvent eventType)
        {
            // The element is checked first, so when both arguments are null the exception names
            // documentGeneratorElement.
            if (documentGeneratorElement == null)
            {
                throw new ArgumentNullException("documentGeneratorElement");
            }

            if (elementAttribute == null)
            {
                throw new ArgumentNullException("elementAttribute");
            }

            this.documentGeneratorElement = documentGeneratorElement;
            this.elementAttribute = elementAttribute;
            // The event type is stored unchecked, so any enum value, including one not defined by
            // DocumentGeneratorEvent, is kept as given.
            this.documentGeneratorEvent = eventType;
        }

		/// <summary>
		/// The DocumentGenerator Element object that has the attributes.
		/// </summary>
		public virtual Object DocumentGeneratorElement
		{
			get
			{
                return this.documentGeneratorElement;
			}
			// Unlike the constructor, this setter applies no null check.
			set
			{
                this.documentGeneratorElement = value;
			}
		}

		/// <summary>
		/// The attribute that was changed.
		/// </summary>
        public virtual Object ElementAttribute
		{
			get
			{
                return this.elementAttribute;
			}
			set
			{
                this.elementAttribute = value;
			}
		}

		/// <summary>
		/// The event type
		/// </summary>
        public virtual DocumentGeneratorEvent DocumentGeneratorEvent
		{
			get
			{
                return documentGeneratorEvent;
			}
			set
			{
                this.documentGeneratorEvent = value;
			}
		}
	}
}
