using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
	/// <summary>
	/// An instance of this class, applied to an assembly (not the module!) indicates the existence of
	/// a format definition within the resources of an assembly. It has the form of an XML file.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
	public sealed class FormatResourceAttribute : Attribute
	{
		/// <summary>
		/// Name of an Xml resource that is part of the attributed assembly.
		/// </summary>
		public string ResourceName
		{
			get
			{
				// The constructor does not check the name, so it can be null.
				return resourceName;
			}
		}


		/// <summary>
		/// Create a FormatResourceAttribute instance, pointing to a particular string resource within the assembly.
		/// </summary>
		/// <param name="resourceName">Name of the resource from the assembly.</param>
		public FormatResourceAttribute(string resourceName)
		{
			// Because AllowMultiple is set, one assembly can declare several format resources.
			this.resourceName = resourceName;
		}


		readonly string resourceName;
	}
}
