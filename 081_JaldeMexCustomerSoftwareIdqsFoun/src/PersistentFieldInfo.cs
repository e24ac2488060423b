using System;
using System.Reflection;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	internal class PersistentFieldInfo
	{
		/// <summary>
		/// Create an instance of the object that defines an association between an object field and its corresponding PersistentData
		/// </summary>
		/// <param name="reader">A routine to extract a value from a persistent object.</param>
		/// <param name="writer">A routine to write a value in a persistent object</param>
		/// <param name="fieldInfo">Reflection information of the field</param>
		public PersistentFieldInfo(IFieldValueReader reader, IFieldValueWriter writer, FieldInfo fieldInfo)
		{
			// Reader and writer are both required, but fieldInfo may be null.
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			this.reader = reader;
			this.writer = writer;
			this.fieldInfo = fieldInfo;
		}


		/// <summary>
		/// If applicable, which routine to call to retrieve the field value from an object
		/// </summary>
		public IFieldValueReader Reader
		{
			get
			{
				return reader;
			}
		}


		/// <summary>
		/// If applicable, which routine to call to inject the field value from an object
		/// </summary>
		public IFieldValueWriter Writer
		{
			get
			{
				return writer;
			}
		}


		/// <summary>
		/// Can be null, because the constructor does not check it.
		/// </summary>
		public FieldInfo FieldInfo
		{
			get
			{
				return fieldInfo;
			}
		}


		readonly IFieldValueReader reader;
		readonly IFieldValueWriter writer;
		readonly FieldInfo fieldInfo;
	}
}
