namespace JaldeMex.CustomerSoftware.Pace.QuestionForms
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
    using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;

    /// <summary>
    /// Defines the value associated to a <see cref="Question"/> instance.
    /// </summary>
    [Serializable]
    public abstract class QuestionValue : IDataReferenceResolver, ISerializable, IEquatable<QuestionValue>
    {
        /// <summary>
        /// Value data to be associated to a question.
        /// </summary>
        private object value;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionValue"/> class.
        /// </summary>
        /// <param name="id">Question identifier.</param>
        /// <param name="value">Value.</param>
        protected QuestionValue(string id, object value)
        {
            // Both the id and the value are required, so Value is never null after this
            // constructor.
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }
            
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            this.Id = id;
            this.value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionValue"/> class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        protected QuestionValue(SerializationInfo info, StreamingContext context)
        {
            // Values are read back under the same keys that GetObjectData writes; changing a key
            // on one side breaks the other.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            this.Id = info.GetString("QuestionValue.Id");
            // The as-cast leaves Name as null when the stored entry is not an
            // IGlobalObject<string>.
            this.Name = info.GetValue("QuestionValue.Name", typeof(IGlobalObject<string>)) as IGlobalObject<string>;
            this.Description = info.GetValue("QuestionValue.Description", typeof(IGlobalObject<string>)) as IGlobalObject<string>;
            // The value is stored untyped; the typed subclass casts it back when it is read.
            this.value = info.GetValue("QuestionValue.Value", typeof(object));
        }
        
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets or sets the name (short).
        /// </summary>
        public IGlobalObject<string> Name { get; set; }

        /// <summary>
        /// Gets or sets the explained name (long).
        /// </summary>
        public IGlobalObject<string> Description { get; set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public object Value
        {
            get
            {
                return this.value;
            }
        }

        /// <summary>
        /// Gets the value type.
        /// </summary>
        public virtual Type ValueType
        {
            get
            {
                // The untyped base reports object here; QuestionValue<T> overrides this, and
                // Equals compares this type.
                return typeof(object);
            }
        }

        /// <summary>
        /// Gets the object associated to this data model object.
        /// </summary>
        public object Content
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the path have been totally resolved.
        /// Not relevant anymore.
        /// </summary>
        public bool IsLeaf
        {
            get
            {
                // This always returns false, so resolution of a path never stops at this object.
                return false;
            }
        }

        /// <summary>
        /// Resolve a property path.
        /// </summary>
        /// <param name="path">Path to resolve.</param>
        /// <param name="culture">Culture in which properties are resolved.</param>
        /// <returns>Resolved object.</returns>
        public IDataReferenceResolver Resolve(DataReference path, CultureInfo culture)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            // Properties are looked up on the base type. For a QuestionValue<T> this is
            // QuestionValue, so path names must match the members declared there, such as Id,
            // Name, Description or Value.
            PropertyInfo property = this.GetType().BaseType.GetProperty(path.Current);

            if (property != null)
            {
                // Localized properties are matched by interface name and then resolved to the text
                // for the requested culture.
                if (property.PropertyType.FindInterfaces(InterfaceFilter, typeof(IGlobalObject).ToString()).Length > 0)
                {
                    IGlobalObject globalValue = property.GetValue(this, null) as IGlobalObject;

                    if (globalValue == null)
                    {
                        return new ReflectionResolver(string.Empty);
                    }

                    return new ReflectionResolver(globalValue[culture]);
                }

                // Logo values resolve to an image loaded from the local path. A missing image or a
                // missing file gives null rather than an exception.
                Logo logoValue = property.GetValue(this, null) as Logo;

                if (logoValue != null)
                {
                    if (logoValue.Image != null && File.Exists(logoValue.Image.LocalPath))
                    {
                        // Image.FromFile keeps the file open for as long as the image exists.
                        Image image = Image.FromFile(logoValue.Image.LocalPath);

                        if (image != null)
                        {
                            return new ReflectionResolver(image);
                        }

                        return null;
                    }
                    else
                    {
                        return null;
                    }
                }

                // Contact manager is a little particular because there is a lot of information to browse
                // One more level can be browsed down
                Person person = property.GetValue(this, null) as Person;

                if (person != null)
                {
                    // We consume the current expression that is used to resolve contact
                    // which means we have to decide now to retrieve the path expression
                    // to resolve: FirstName, Name, PhoneNumber or even EmailAddress
                    path.Consume();
                    return this.ResolvePerson(path.Current, person);
                }

                // A company is handled in the same way as a person: the current segment is
                // consumed and the next one names the contact field.
                if (property.GetValue(this, null) is Company company)
                {
                    // We consume the current expression that is used to resolve contact
                    // which means we have to decide now to retrieve the path expression
                    // to resolve: Name, PhoneNumber or even EmailAddress
                    path.Consume();
                    return this.ResolveCompany(path.Current, company);
                }

                // Use reflection to get the value
                return new ReflectionResolver(property.GetValue(this, null));
            }

            // A segment that names no property on the base type is an error, not an empty result.
            throw new UndefinedReferenceException();
        }

        /// <summary>
        /// Resolve the path.
        /// </summary>
        /// <param name="path"> Paths searched.</param>
        /// <param name="person"> Person to resolve.</param>
        /// <returns> Resolved contact data.</returns>
        private IDataReferenceResolver ResolvePerson(string path, Person person)
        {
            // Every branch gives a string; unknown fields and missing entries give an empty string
            // rather than null.
            string contactData = string.Empty;

            // Default contact properties that are supported
            switch (path)
            {
                case "FirstName":
                    contactData = person.FirstName;
                    break;

                case "Name":
                    contactData = person.Name;
                    break;

                // Only the entry under the WORK key is used for phone numbers; other phone kinds
                // are ignored.
                case "PhoneNumber":
                    // Default values
                    if (person.PhoneCollection.ContainsKey("WORK"))
                    {
                        contactData = person.PhoneCollection["WORK"].Number;
                    }

                    break;

                // The mobile number comes from the MOBILE key and has no fallback to the WORK key.
                case "MobilePhone":
                    // Default values
                    if (person.PhoneCollection.ContainsKey("MOBILE"))
                    {
                        contactData = person.PhoneCollection["MOBILE"].Number;
                    }

                    break;

                case "EmailAddress":
                    // Default values
                    if (person.EmailCollection.ContainsKey("WORK"))
                    {
                        contactData = person.EmailCollection["WORK"].EmailAddress;
                    }

                    break;

                // All address parts come from the WORK address. City maps to Locality, and State
                // maps to Region.
                case "Street":
                    // Default values
                    if (person.AddressCollection.ContainsKey("WORK"))
                    {
                        contactData = person.AddressCollection["WORK"].Street;
                    }

                    break;

                case "ZipCode":
                    // Default values
                    if (person.AddressCollection.ContainsKey("WORK"))
                    {
                        contactData = person.AddressCollection["WORK"].ZipCode;
                    }

                    break;

                case "City":
                    // Default values
                    if (person.AddressCollection.ContainsKey("WORK"))
                    {
                        contactData = person.AddressCollection["WORK"].Locality;
                    }

                    break;

                case "State":
                    // Default values
                    if (person.AddressCollection.ContainsKey("WORK"))
                    {
                        contactData = person.AddressCollection["WORK"].Region;
                    }

                    break;

                case "Country":
                    // Default values
                    if (person.AddressCollection.ContainsKey("WORK"))
                    {
                        contactData = person.AddressCollection["WORK"].Country;
                    }

                    break;

                default:
                    contactData = string.Empty;
                    break;
            }

            // This catches null values stored on the contact itself, for example a missing first
            // name.
            if (contactData == null)
            {
                contactData = string.Empty;
            }

            return new ReflectionResolver(contactData);
        }

        /// <summary>
        /// Resolve the path.
        /// </summary>
        /// <param name="path"> Paths searched.</param>
        /// <param name="company"> Company to resolve.</param>
        /// <returns> Resolved contact data.</returns>
        private IDataReferenceResolver ResolveCompany(string path, Company company)
        {
            // As for persons, every path resolves to a string, and an empty string stands for
            // missing or unknown data.
            string contactData = string.Empty;

            // Default contact properties that are supported
            switch (path)
            {
                case "Name":
                    contactData = company.Name;
                    break;

                case "PhoneNumber":
                    // Default values
                    if (company.PhoneCollection.ContainsKey("WORK"))
                    {
                        contactData = company.PhoneCollection["WORK"].Number;
                    }

                    break;

                case "EmailAddress":
                    // Default values
                    if (company.EmailCollection.ContainsKey("WORK"))
                    {
                        contactData = company.EmailCollection["WORK"].EmailAddress;
                    }

                    break;

                case "Street":
                    // Default values
                    if (company.AddressCollection.ContainsKey("WORK"))
                    {
                        contactData = company.AddressCollection["WORK"].Street;
                    }

                    break;

                case "ZipCode":
                    // Default values
                    if (company.AddressCollection.ContainsKey("WORK"))
                    {
                        contactData = company.AddressCollection["WORK"].ZipCode;
                    }

                    break;

                case "City":
                    // Default values
                    if (company.AddressCollection.ContainsKey("WORK"))
                    {
                        contactData = company.AddressCollection["WORK"].Locality;
                    }

                    break;

                case "State":
                    // Default values
                    if (company.AddressCollection.ContainsKey("WORK"))
                    {
                        contactData = company.AddressCollection["WORK"].Region;
                    }

                    break;

                case "Country":
                    // Default values
                    if (company.AddressCollection.ContainsKey("WORK"))
                    {
                        contactData = company.AddressCollection["WORK"].Country;
                    }

                    break;

                // The website is returned only when it is an absolute, well-formed URI; any other
                // form gives an empty string.
                case "WebSite":    // This value is more complex to get because Website property of company class returns an object
                    // Default values
                    if (company.Website != null && Uri.IsWellFormedUriString(company.Website.Uri, UriKind.Absolute))
                    {
                        contactData = company.Website.Uri;
                    }

                    break;

                default:
                    contactData = string.Empty;
                    break;
            }

            if (contactData == null)
            {
                contactData = string.Empty;
            }

            return new ReflectionResolver(contactData);
        }

        /// <summary>
        /// Defines the interface type used to identify if a property is an instance of <see cref="IGlobalObject{T}"/>.
        /// </summary>
        /// <param name="typeObj">
        /// Interface type.
        /// </param>
        /// <param name="criteriaObj">
        /// Interface managed.
        /// </param>
        /// <returns>
        /// True if the property is an instance of <see cref="IGlobalObject{T}"></see>.
        /// </returns>
        private static bool InterfaceFilter(Type typeObj, Object criteriaObj)
        {
            // Types are compared by their full name as text rather than by type identity.
            if (typeObj.ToString() == criteriaObj.ToString())
            {
                return true;
            }

            return false;
        }
        #region IEquatable Members

        /// <summary>
        /// Indicates whether the current question value is equal to another question value.
        /// Two question values are considered equal if they share the same identifier and the same type.
        /// </summary>
        /// <param name="other">An question value to compare with this question value.</param>
        /// <returns>
        /// true if the current question value is equal to the other parameter; otherwise, false.
        /// </returns>
        public bool Equals(QuestionValue other)
        {
            // A null argument is never equal to an instance.
            if (Equals(other, null))
            {
                return false;
            }

            // Equality uses the value type and the id, with the id compared case-insensitively;
            // the value itself is ignored. For example, "fd_cs_user" equals "FD_CS_USER" when the
            // types match.
            return this.ValueType == other.ValueType && String.Equals(Id, other.Id, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Sets serialization data.
        /// </summary>
        /// <param name="info">
        /// serialization info.
        /// </param>
        /// <param name="context">
        /// serialization context.
        /// </param>
        [System.Security.Permissions.SecurityPermissionAttribute(
            System.Security.Permissions.SecurityAction.LinkDemand, 
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // These keys must stay the same as the ones read in the serialization constructor.
            info.AddValue("QuestionValue.Id", this.Id, typeof(string));
            info.AddValue("QuestionValue.Name", this.Name, typeof(IGlobalObject<string>));
            info.AddValue("QuestionValue.Description", this.Description, typeof(IGlobalObject<string>));
            info.AddValue("QuestionValue.Value", this.Value, typeof(object));
        }
        
        #endregion
    }
}
