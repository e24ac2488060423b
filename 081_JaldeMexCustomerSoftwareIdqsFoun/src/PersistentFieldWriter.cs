namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;

	///<summary>
	///Provides a writer for properties of mapped class fields.
	///</summary>
	///<remarks>
	///This class is used to link F#/C# class fields to a persistence representation, with the help of custom
	///attributes such as <see cref="JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes.FieldAttribute"/>
	///and <see cref="JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes.IndexedAttribute"/>.
	///</remarks>
	public class PersistentFieldWriter : IFieldValueWriter
	{
		private string fieldName;
		private DataFieldType fieldType;
		private bool isWeak;
		
		///<summary>
		///Writes the value of a given field.
		///</summary>
		///<param name="value">The value of the field.</param>
		///<param name="destination">The <see cref="IPersistentObject"/> holding the value.</param>
		///<exception cref="ArgumentNullException"><paramref name="destination"/> is a <b>null</b> reference.</exception>
		public void Write(object value, IPersistentObject destination)
		{
			if (destination == null)
			{
				throw new ArgumentNullException("destination");
			}
			// Object fields go through AddObject so references keep their identity and weak flag;
			// all other types are written as values.
			if (fieldType == DataFieldType.Object)
			{
				destination.AddObject(fieldName, value, isWeak);
			}
			else
			{
				destination.AddValue(fieldName, value, fieldType);
			}
		}
		
		///<summary>Initializes an instance of the <see cref="PersistentFieldWriter"/> class.</summary>
		///<param name="fieldName">A text value representing the internal name of the field.</param>
		///<param name="fieldType">The type of the field.</param>
		///<param name="isWeak">True if an object reference should be a weak one, false otherwise.</param>
		public PersistentFieldWriter(string fieldName, DataFieldType fieldType, bool isWeak)
		{
			// No null check on fieldName, unlike PersistentFieldReader; a null name surfaces only
			// when Write is called.
			this.fieldName = fieldName;
			this.fieldType = fieldType;
			this.isWeak = isWeak;
		}
	}
}
