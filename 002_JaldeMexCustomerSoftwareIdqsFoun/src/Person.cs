namespace JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;

    /// <summary>
    /// Defines a person.
    /// </summary>
    [Serializable]
    [PreferredFormat("CS.Person", 2)]
    [PersistenceCodecTypes("CS.Person", "1,2", EncoderType = typeof(PersonCodec), DecoderType = typeof(PersonCodec))]
    [IncludedFormat("1,2", "CS.Contact", 1)]
    [FormatField("Person.Title", DataFieldType.String, "1,2", MaxCount = 1, MinCount = 0)]
    [FormatField("Person.FirstName", DataFieldType.String, "1,2", MaxCount = 1, MinCount = 1)]
    [FormatField("Person.BirthDate", DataFieldType.DateTime, "1,2", MaxCount = 1, MinCount = 0)]
    [FormatField("Person.CompanyName", DataFieldType.String, "2", MaxCount = 1, MinCount = 0)]
    [Format("CS.Person")]
    public sealed class Person : Contact, ISerializable
    {
        private string title = string.Empty;
        private string firstName = string.Empty;
        private DateTime? birthDate = null;
        private string companyName = null;

        /// <summary>
        /// Creates a new instance of <see cref="Person"/> class.
        /// </summary>
        /// <param name="name">name of person. E.g: Surname.</param>
        /// <param name="firstName">first name of person.</param>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> or <paramref name="firstName"/> is null.</exception>
        public Person(string name, string firstName)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (firstName == null) throw new ArgumentNullException("firstName");

            this.Name = name;
            this.firstName = firstName;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Person"/> class.
        /// </summary>
        public Person()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Person"/> class
        /// with serialized data.
        /// </summary>
        /// <param name="info"> The <see cref="SerializationInfo"/> that holds the serialized
        /// object data for the <see cref="Person"/> class to be populated.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual
        /// information about the source or destination.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is a null reference.</exception>
        private Person(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.title = info.GetString("title");
            this.firstName = info.GetString("firstName");
            this.companyName = info.GetString("companyName");
            this.birthDate = info.GetValue("birthDate", typeof(DateTime?)) as DateTime?;
        }

        /// <summary>
        /// Gets or sets the Title.
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                if (!string.Equals(this.title, value, StringComparison.CurrentCulture))
                {
                    this.title = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Title"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the FirstName.
        /// </summary>
        public string FirstName
        {
            get
            {
                return this.firstName;
            }

            set
            {
                if (!string.Equals(this.firstName, value, StringComparison.CurrentCulture))
                {
                    this.firstName = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("FirstName"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the BirthDate.
        /// </summary>
        public DateTime? BirthDate
        {
            get
            {
                return this.birthDate;
            }

            set
            {
                if (this.birthDate != value)
                {
                    this.birthDate = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("BirthDate"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the companyName.
        /// </summary>
        public string CompanyName
        {
            get
            {
                return this.companyName;
            }

            set
            {
                if (!string.Equals(this.companyName, value, StringComparison.CurrentCulture))
                {
                    this.companyName = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("CompanyName"));
                }
            }
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data. </param>
        /// <param name="context">The destination for this serialization.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is a null reference.</exception>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("firstName", this.firstName);
            info.AddValue("title", this.title);
            info.AddValue("companyName", this.companyName);
            info.AddValue("birthDate", this.birthDate);
        }

        /// <summary>
        /// Defines the codec to be used for serialization and deserialization of the <see cref="Person"/> class.
        /// </summary>
        private class PersonCodec : IObjectEncoder, IDataDecoder
        {
            /// <summary>
            /// Encodes a <see cref="Person"/> instance.
            /// </summary>
            /// <param name="source">The source object to encode.</param>
            /// <param name="destination">The destination <see cref="IPersistentObject"/>.</param>
            /// <param name="context">Specialized information for customers <see cref="IPersistenceContext"/>.</param>
            public void Encode(
                object source,
                IPersistentObject destination,
                IPersistenceContext context)
            {
                Person person = source as Person;

                if (person != null)
                {
                    destination.AddString("Contact.Id", person.Id.ToString());

                    if (person.Name != null)
                    {
                        destination.AddString("Contact.Name", person.Name);
                    }

                    if (person.FirstName != null)
                    {
                        destination.AddString("Person.FirstName", person.FirstName);
                    }

                    // Picture
                    if (person.Picture != null)
                    {
                        FileInfo tempFile = new FileInfo(Path.GetTempFileName());
                        person.Picture.Save(tempFile.FullName);
                        byte[] buf = File.ReadAllBytes(tempFile.FullName);
                        tempFile.Delete();
                        destination.AddBinaryData("Contact.Picture", buf);
                    }

                    // Addresses
                    foreach (string addressType in person.AddressCollection.Keys)
                    {
                        destination.AddString("Contact.AddressType", addressType);
                        destination.AddObject("Contact.Address", person.AddressCollection[addressType], false);
                    }

                    // Emails
                    foreach (string emailType in person.EmailCollection.Keys)
                    {
                        destination.AddString("Contact.EmailType", emailType);
                        destination.AddObject("Contact.Email", person.EmailCollection[emailType], false);
                    }

                    // PhoneNumbers
                    foreach (string phoneType in person.PhoneCollection.Keys)
                    {
                        destination.AddString("Contact.PhoneType", phoneType);
                        destination.AddObject("Contact.Phone", person.PhoneCollection[phoneType], false);
                    }

                    // AdditionalInformation
                    foreach (string aiIdentifier in person.AdditionalInformation.Keys)
                    {
                        destination.AddString("Contact.AdditionalInfoIdentifier", aiIdentifier);
                        destination.AddString("Contact.AdditionalInfo", person.AdditionalInformation[aiIdentifier]);
                    }

                    if (person.Title != null)
                    {
                        destination.AddString("Person.Title", person.Title);
                    }

                    if (person.CompanyName != null)
                    {
                        destination.AddString("Person.CompanyName", person.CompanyName);
                    }

                    if (person.BirthDate != null)
                    {
                        destination.AddDateTime("Person.BirthDate", person.BirthDate.Value);
                    }
                }
            }

            /// <summary>
            /// Allocates a <see cref="Person"/> instance.
            /// </summary>
            /// <param name="source">The source <see cref="IPersistentObject"/>.</param>
            /// <param name="context">Specialized information for customers <see cref="IPersistenceContext"/>.</param>
            /// <param name="tag">Passes data from Allocate() to Init().</param>
            /// <returns>The created instance.</returns>
            public object Allocate(
                IPersistentObject source,
                IPersistenceContext context,
                [SuppressMessage("Microsoft.Reliability", "CA2002:DoNotLockOnObjectsWithWeakIdentity", MessageId = "JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.IPersistentItem.GetString(System.String,System.Int32)", Justification = "The IPersistentObject will not be locked here.")] out object tag)
            {
                tag = null;

                return new Person();
            }

            /// <summary>
            /// Fixup function, called after all objects are decoded.
            /// </summary>
            /// <param name="instance">The decoded instance.</param>
            /// <param name="context">Specialized information for customers <see cref="IPersistenceContext"/>.</param>
            /// <param name="tag">Passed from Init().</param>
            public void Fixup(object instance, IPersistenceContext context, ref object tag)
            {
            }

            /// <summary>
            /// Gets the flags of the decoder.
            /// </summary>
            public DecoderFlags Flags
            {
                get
                {
                    return DecoderFlags.None;
                }
            }

            /// <summary>
            /// Gets the constraints of the Allocate function.
            /// </summary>
            /// <param name="context">Specialized information for customers <see cref="IPersistenceContext"/>.</param>
            public DecoderConstraints GetAllocateConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.NoObjectFields;
            }

            /// <summary>
            /// Gets the constraints of the Init function.
            /// </summary>
            /// <param name="context">Specialized information for customers <see cref="IPersistenceContext"/>.</param>
            public DecoderConstraints GetInitConstraints(IPersistenceContext context)
            {
                return DecoderConstraints.NoObjectFields;
            }

            /// <summary>
            /// Initializes a Person instance.
            /// </summary>
            /// <param name="source">The <see cref="IPersistentObject"/>.</param>
            /// <param name="destination">The instance to initialize.</param>
            /// <param name="context">Specialized information for customers <see cref="IPersistenceContext"/>.</param>
            /// <param name="tag">Receives the value from <see cref="Allocate"/>.</param>
            /// <returns>True to request a fixup after the call.</returns>
            public bool Init(
                IPersistentObject source,
                object destination,
                IPersistenceContext context,
                ref object tag)
            {
                Person person = destination as Person;

                if (person != null)
                {
                    person.SetId(new Guid(source.GetString("Contact.Id", 0)));

                    if (source.Contains("Person.FirstName"))
                    {
                        person.firstName = source.GetString("Person.FirstName", 0);
                    }

                    if (source.Contains("Contact.Name"))
                    {
                        person.Name = source.GetString("Contact.Name", 0);
                    }

                    if (source.Contains("Person.Title"))
                    {
                        person.title = source.GetString("Person.Title", 0);
                    }

                    if (source.Contains("Person.BirthDate"))
                    {
                        person.birthDate = source.GetDateTime("Person.BirthDate", 0);
                    }

                    if (source.FormatId.Version == 2)
                    {
                        if (source.Contains("Person.CompanyName"))
                        {
                            person.CompanyName = source.GetString("Person.CompanyName", 0);
                        }
                    }

                    // Photo
                    if (source.Contains("Contact.Picture"))
                    {
                        byte[] buf = source.GetBinaryData("Contact.Picture", 0);
                        person.Picture = System.Drawing.Image.FromStream(new MemoryStream(buf));
                    }

                    // Addresses
                    if (source.Contains("Contact.AddressType"))
                    {
                        for (int i = 0; i < source["Contact.AddressType"].Count; i++)
                        {
                            person.AddressCollection.Add(
                                source.GetString("Contact.AddressType", i),
                                source.GetObject("Contact.Address", i) as Address);
                        }
                    }

                    // Phone
                    if (source.Contains("Contact.PhoneType"))
                    {
                        for (int i = 0; i < source["Contact.PhoneType"].Count; i++)
                        {
                            person.PhoneCollection.Add(
                                source.GetString("Contact.PhoneType", i),
                                source.GetObject("Contact.Phone", i) as PhoneNumber);
                        }
                    }

                    // Email
                    if (source.Contains("Contact.EmailType"))
                    {
                        for (int i = 0; i < source["Contact.EmailType"].Count; i++)
                        {
                            person.EmailCollection.Add(
                                source.GetString("Contact.EmailType", i),
                                source.GetObject("Contact.Email", i) as Email);
                        }
                    }

                    // AdditionalInformation
                    if (source.Contains("Contact.AdditionalInfoIdentifier"))
                    {
                        for (int i = 0; i < source["Contact.AdditionalInfoIdentifier"].Count; i++)
                        {
                            person.AdditionalInformation.Add(source.GetString("Contact.AdditionalInfoIdentifier", i), source.GetString("Contact.AdditionalInfo", i));
                        }
                    }
                }

                return false;
            }
        }
    }
}
