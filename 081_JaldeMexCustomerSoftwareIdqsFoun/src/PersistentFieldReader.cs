namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;

	///<summary>
	///Provides a reader for properties of mapped class fields.
	///</summary>
	///<remarks>
	///This class is used to link F# / C# classes fields to a persistence representation, with the help of custom
	///attributes such as <see cref="JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes.FieldAttribute"/>
	///and <see cref="JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes.IndexedAttribute"/>.
	///</remarks>
	public class PersistentFieldReader : IFieldValueReader
	{
		private string fieldName;
		private DataFieldType fieldType;
		
		///<summary>
		///Reads the value of a field.
		///</summary>
		///<param name="source">The source object containing the value of the field.</param>
		///<exception cref="ArgumentNullException"><paramref name="source"/> is null.</exception>
		public object Read(IPersistentObject source)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			// A missing field reads as null instead of throwing; only the first occurrence is
			// read.
			return (source.Contains(this.fieldName)) ? (source.GetValue(this.fieldName, 0, this.fieldType)) : (null);
		}
		
		///<summary>Initializes a new instance of the <see cref="PersistentFieldReader"/> class.</summary>
		///<param name="fieldName">A text value representing the internal name of the field.</param>
		///<param name="fieldType">The type of the field.</param>
		public PersistentFieldReader(string fieldName, DataFieldType fieldType)
		{
			// The name is checked here, when the reader is built, so Read never looks up a null
			// field name.
			if (fieldName == null)
			{
				throw new ArgumentNullException("fieldName");
			}
			this.fieldName = fieldName;
			this.fieldType = fieldType;
		}
	}
}
