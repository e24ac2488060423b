using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
	/// <summary>
	/// This class defines all the characteristics of a VMES object type and version,
	/// which is entirely description in an XML-based file format object.
	/// <para>It is meant not to be instantiated by the user.</para>
	/// </summary>
	public abstract class FieldHandlerAttribute : Attribute
	{
		/// <summary>
		/// Instances of this abstract class are not supposed to be created directly, which is
		/// the purpose of the constructor below to be declared as 'protected'.
		/// </summary>
		/// <param name="formatVersions">Range of version the format/codec(s) are applicable to</param>
		protected FieldHandlerAttribute(string formatVersions)
		{
			// The raw text is kept even when parsing fails, so FormatVersionsAsString is always
			// the attribute's own value.
			this.formatVersionsAsString = formatVersions;
			try
			{
				// A null version list leaves FormatVersions null instead of throwing.
				if (formatVersions != null)
				{
					this.formatVersions = new VersionRange(formatVersions);
				}
			}
			catch (FormatException)
			{
				// just ignore, the format resource provider will check for the format
				// version and raise an exception if needed to.
			}
		}


		/// <summary>
		/// Range of version for which this instance is defining the behavior.
		/// <para>This property is accessed only by the Serialization context, but in a transparent way</para>
		/// </summary>
		public VersionRange FormatVersions
		{
			get
			{
				return formatVersions;
			}
		}


		/// <summary>
		/// Text description of format versions as given by the original attribute, in a way
		/// that could be parsed back into a <em>VersionRange</em> object, i.e., same expressivity.
		/// <para>This is mainly used for the XML document output, to reference in the fields
		/// which versions of the current handled were written.</para>
		/// </summary>
		public string FormatVersionsAsString
		{
			get
			{
				return formatVersionsAsString;
			}
		}


		/// <summary>
		/// Tell the serialization framework that the linked data should be part of the final
		/// graph.
		/// <para>This property is 'true' if the data this attribute is attached to should
		/// be known at load time.</para>
		/// </summary>
		public bool IsWeak
		{
			get
			{
				return isWeak;
			}
			set
			{
				isWeak = value;
			}
		}


		/// <summary>
		/// Name of the format containing the field definition.
		/// </summary>
		public string FormatName
		{
			get { return formatName; }
			set { formatName = value; }
		}


		/// <summary>
		/// Abstract enumerator used to enumerate all fields defined by this handler attribute.
		/// </summary>
		public abstract IList<DataField> Fields { get; }


		/// <summary>
		/// FieldValueReader associated with this field
		/// </summary>
		public abstract IFieldValueReader ValueReader { get; }

		/// <summary>
		/// FieldValueWriter associated with this field
		/// </summary>
		public abstract IFieldValueWriter ValueWriter { get; }


		readonly VersionRange formatVersions;
		readonly string formatVersionsAsString;
		bool isWeak = false;
		private string formatName;
	}
}
