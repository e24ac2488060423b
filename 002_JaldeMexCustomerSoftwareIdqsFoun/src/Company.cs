using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement
{
	/// <summary> 
	/// Represents a contact of a company that does business with our company.
	/// </summary>
	[IncludedFormatAttribute("1", "CS.Contact", 1)]
	[Format("CS.Company")]
	[PersistenceCodecTypes("CS.Company", "1", EncoderType = typeof(Company.CompanyCodec), DecoderType = typeof(Company.CompanyCodec))]
    [FormatField("Company.Website", DataFieldType.StringType, "1", MaxCount = 1, MinCount = 0)]
	[PreferredFormat("CS.Company", 1)]
	[Serializable()]
	public sealed class Company : Contact  
	{
		/// <summary>
		/// Can be null. Encode then writes no Company.Website field, and the binary form stores a
		/// null entry.
		/// </summary>
		private UriAddress website;

		/// <summary> 
		/// Gets or sets the company's website.
		/// </summary>
		/// <value> 
		/// The company's website.
		/// </value>
		public UriAddress Website
		{
			get
			{
				return website;
			}
			set
			{
				// The check compares references, so assigning an equal but distinct UriAddress
				// still raises PropertyChanged. Assigning the same instance again raises nothing.
				if( !Object.ReferenceEquals(website, value) )
				{
					this.website = value;
					this.OnPropertyChanged( new PropertyChangedEventArgs("Website") );
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the Company class.
		/// </summary>
		/// <param name="companyName">The company name of this company.</param>
		public Company(string companyName)
		{
			// Only this constructor rejects a null name. The parameterless one, used by the
			// codec's Allocate, leaves Name to be set later.
			if (companyName == null)
			{
				throw new ArgumentNullException("companyName");
			}
			this.Name = companyName;
		}

		/// <summary>
		/// Initializes a new instance of the Company class.
		/// </summary>
		public Company()
		{
		}

		/// <summary>
		/// Initializes a new instance of the Company class using deserialization.
		/// </summary>
		/// <param name="info">The object to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		private Company(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if( info == null )
			{
				throw new ArgumentNullException("info");
			}

			// Older binary data stored "website" as a Uri. GetValue throws SerializationException
			// when the entry is missing and InvalidCastException when it can't be converted. Both
			// are swallowed here so the second attempt below still runs.
			try
			{
                // this is for deserializing legacy objects with a Uri.
				Uri uri = info.GetValue("website", typeof(Uri)) as Uri;
				if (uri != null)
				{
				    website = new UriAddress(uri.AbsoluteUri);
				}
			}
			catch( SerializationException )
			{
			}
			catch ( InvalidCastException )
			{
			}
			
			try
			{
				// The UriAddress read runs only when the legacy Uri read produced nothing. If both
				// attempts fail, website stays null and deserialization still succeeds.
				if( this.website == null )
				 {
                 // this is the normal handling for UriAddress types.
                     website = info.GetValue("website", typeof(UriAddress)) as UriAddress;
				 }
			}
			catch( SerializationException )
			{
			}
			catch ( InvalidCastException )
			{
			}
		}

		/// <summary> 
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if( info == null )
			{
				throw new ArgumentNullException("info");
			}
			// The base data is written first so Contact's fields are stored too. The "website" key
			// must stay the same as the one the deserialization constructor reads.
			base.GetObjectData (info, context);
			info.AddValue("website", this.website);
		}

        /// <summary>
        /// Wrapper class used by the persistence system to convert this class to a <see cref="IPersistentObject"/>
        /// and vice versa.
        /// </summary>
        private class CompanyCodec: IObjectEncoder, IDataDecoder
        {
            /// <summary> 
            /// Encodes a company into a persistent object.
            /// </summary>
            /// <param name="source">
            /// The company to encode.
            /// </param>
            /// <param name="destination">
            /// The destination persistent object.
            /// </param>
            /// <param name="context">
            /// The persistence context.
            /// </param>
            public void Encode( object source, IPersistentObject destination, IPersistenceContext context )
            {
                Company com = source as Company;

                // Id is written unconditionally because Init reads it without a Contains check.
                // Every other field is optional.
                destination.AddString("Contact.Id", com.Id.ToString());

                if (com.Name != null)
                {
                    destination.AddString("Contact.Name",com.Name);
                }

                if (com.Website != null)
                {
                    destination.AddString("Company.Website", com.Website.ToString());
                }

                // The picture is saved to a temporary file and its bytes are read back. The stored
                // data is whatever Image.Save wrote to that path, and Init reverses this through
                // Image.FromStream.
                if (com.Picture != null)
                {
                    FileInfo tempFile = new FileInfo(Path.GetTempFileName());
                    try
                    {
                        com.Picture.Save(tempFile.FullName);
                        byte[] imageData = File.ReadAllBytes(tempFile.FullName);
                        destination.AddBinaryData("Contact.Picture", imageData);
                    }
                    finally
                    {
                        tempFile.Delete();
                    }
                }

                // Each type key and its value are added as a pair in the same order. Init relies
                // on this: entry i of Contact.AddressType belongs to entry i of Contact.Address.
                foreach (string key in com.AddressCollection.Keys)
                {
                    destination.AddString("Contact.AddressType", key);
                    destination.AddObject("Contact.Address", com.AddressCollection[key], false);
                }
                // Same pairing rule: Contact.EmailType index i goes with Contact.Email index i.
                foreach (string key in com.EmailCollection.Keys)
                {
                    destination.AddString("Contact.EmailType", key);
                    destination.AddObject("Contact.Email",com.EmailCollection[key], false);
                }
                // Same pairing rule: Contact.PhoneType index i goes with Contact.Phone index i.
                foreach (string key in com.PhoneCollection.Keys)
                {
                    destination.AddString("Contact.PhoneType", key);
                    destination.AddObject("Contact.Phone", com.PhoneCollection[key], false);
                }

                // Identifier and value are added as a pair, so Init can match them by index.
                foreach (string key in com.AdditionalInformation.Keys)
                {
                    destination.AddString("Contact.AdditionalInfoIdentifier", key);
                    destination.AddString("Contact.AdditionalInfo", com.AdditionalInformation[key]);
                }
            }

            /// <summary> 
            /// Allocates an instance of the class to be decoded by the codec.
            /// </summary>
            /// <param name="source">
            /// The source object.
            /// </param>
            /// <param name="context">
            /// The context object.
            /// </param>
            /// <param name="tag">
            /// User data.
            /// </param>
            /// <returns> 
            /// The allocated instance.    
            /// </returns>
            public object Allocate(IPersistentObject source, IPersistenceContext context, out object tag)
            {
                // No per-object state is needed, so Fixup and Init receive a null tag.
                tag = null;
                // The instance is created empty; Init assigns every stored field afterwards.
                return new Company();
            }

            /// <summary> 
            /// Decorates a decoder instance.  This method is called immediately after the decoder instance
            /// has been allocated.
            /// </summary>
            /// <param name="instance"> 
            /// The instance.
            /// </param>
            /// <param name="context">
            /// The context.
            /// </param>
            /// <param name="tag">
            /// The tag object this codec provided in Allocate.
            /// </param>
            public void Fixup( object instance, IPersistenceContext context, ref object tag )
            {
            }

            /// <summary> 
            /// Gets a bitwise-combination of enumeration values that indicate codec capabilities.
            /// </summary>
            /// <value> 
            /// The flags. 
            /// </value>
            public DecoderFlags Flags
            {
                get
                {
                    return DecoderFlags.None;
                }
            }

            /// <summary> 
            /// Gets a bitwise-combination of constraints for the Allocate method.
            /// </summary>
            /// <param name="context"> 
            /// The context.
            /// </param>
            /// <returns>  
            /// The allocate constraints.
            /// </returns>
            public DecoderConstraints GetAllocateConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.NoObjectFields;
            }

            /// <summary> 
            /// Gets a bitwise-combination of constraints for the Init method
            /// </summary>
            /// <param name="context"> 
            /// The context.
            /// </param>
            /// <returns>
            /// The init constraints.
            /// </returns>
            public DecoderConstraints GetInitConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.NoObjectFields;
            }

            /// <summary> 
            /// Initializes an instance by decoding a persistent object.
            /// </summary>
            /// <param name="source">
            /// The source object.
            /// </param>
            /// <param name="destination"> 
            /// The destination object.
            /// </param>
            /// <param name="context">
            /// The context.
            /// </param>
            /// <param name="tag">
            /// The tag returned by the Allocate() call. 
            /// </param>
            /// <returns>  
            /// True to request hooking after the call.
            /// </returns>
            public bool Init(IPersistentObject source, object destination, IPersistenceContext context, ref object tag)
            {
                Company c = destination as Company;

                // new Guid throws FormatException when the stored text is not a GUID. A record
                // without a valid Contact.Id therefore fails to decode.
                c.SetId(new Guid(source.GetString("Contact.Id", 0)));

                if (source.Contains ("Contact.Name"))
                {
                    c.Name = source.GetString("Contact.Name", 0);
                }

                // This field exists only when the encoded Website was non-null, so a missing field
                // leaves Website null.
                if (source.Contains ("Company.Website"))
                {
                    c.Website = new UriAddress(source.GetString("Company.Website", 0), false);
                }

                // The image is loaded from the bytes in memory, so no temporary file is left.
                if (source.Contains ("Contact.Picture"))
                {
                    byte[] imageData = source.GetBinaryData("Contact.Picture", 0);
                    c.Picture = Image.FromStream(new MemoryStream(imageData));
                }

                if (source.Contains ("Contact.AddressType"))
                {
                    // The loop count comes from the type field, and the value field is read at the
                    // same index. Both fields must have equal lengths. A value that is not an
                    // Address is added as null because of the "as" cast.
                    for (int i = 0; i < source["Contact.AddressType"].Count; i++)
                    {
                        c.AddressCollection.Add(source.GetString ("Contact.AddressType", i), source.GetObject("Contact.Address", i) as Address);
                    }
                }

                // Phones are decoded before e-mails, unlike in Encode. This does not matter
                // because each list uses its own field names.
                if (source.Contains ("Contact.PhoneType"))
                {
                    for (int i = 0; i < source["Contact.PhoneType"].Count; i++)
                    {
                        c.PhoneCollection.Add(source.GetString ("Contact.PhoneType", i), source.GetObject("Contact.Phone", i) as PhoneNumber);
                    }
                }

                if (source.Contains ("Contact.EmailType"))
                {
                    for (int i = 0; i < source["Contact.EmailType"].Count; i++)
                    {
                        c.EmailCollection.Add(source.GetString ("Contact.EmailType", i), source.GetObject("Contact.Email", i) as Email);
                    }
                }

                if (source.Contains("Contact.AdditionalInfoIdentifier"))
                {
                    for (int i = 0; i < source["Contact.AdditionalInfoIdentifier"].Count; i++)
                    {
                        c.AdditionalInformation.Add(source.GetString("Contact.AdditionalInfoIdentifier", i), source.GetString("Contact.AdditionalInfo", i));
                    }
                }

                // False means no hooking is requested after Init.
                return false;
            }
        }

    }
}
