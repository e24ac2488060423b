#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;

#endregion

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement
{
	/// <summary>
	/// A contact.
	/// </summary>
	[Serializable]
	[FormatField("Contact.AdditionalInfoIdentifier", DataFieldType.Simple, "1", MinCount = 0)]
	[FormatField("Contact.Phone", DataFieldType.Structure, "1", MinCount = 0)]
	[FormatField("Contact.AdditionalInfo", DataFieldType.Simple, "1", MinCount = 0)]
	[FormatField("Contact.Id", DataFieldType.Simple, "1", MaxCount = 1, MinCount = 1)]
	[FormatField("Contact.PhoneType", DataFieldType.Simple, "1", MinCount = 0)]
	[FormatField("Contact.Picture", DataFieldType.Picture, "1", MaxCount = 1, MinCount = 0)]
	[Format("CS.Contact")]
	[FormatField("Contact.Name", DataFieldType.Simple, "1", MaxCount = 1, MinCount = 0)]
	[FormatField("Contact.Address", DataFieldType.Structure, "1", MinCount = 0)]
	[FormatField("Contact.Email", DataFieldType.Structure, "1", MinCount = 0)]
	[FormatField("Contact.AddressType", DataFieldType.Simple, "1", MinCount = 0)]
	[FormatField("Contact.EmailType", DataFieldType.Simple, "1", MinCount = 0)]
	public abstract class Contact : ISerializable, INotifyPropertyChanged, IDeserializationCallback
	{
		#region Fields
		/// <summary>
		/// The collections are assigned only in constructors and are never replaced. The change
		/// wiring in Reconnect stays attached to these same instances for the object's life.
		/// </summary>
		private Guid id;
		private string name;
		private readonly CustomDictionary<string, Address> addressCollection;
		private readonly CustomDictionary<string, Email> emailCollection;
		private readonly CustomDictionary<string, PhoneNumber> phoneCollection;
		private readonly CustomDictionary<string, string> additionalInformation;
		private Image picture;
		#endregion
		#region Constructors
		/// <summary>
		/// Because this constructor is internal, only types that can see it may derive a contact.
		/// Every new contact gets a fresh Guid. Reconnect must run after the four collections
		/// exist, since it subscribes to their events.
		/// </summary>
		internal Contact()
		{
			id = Guid.NewGuid();
			addressCollection = new CustomDictionary<string, Address>();
			phoneCollection = new CustomDictionary<string, PhoneNumber>();
			emailCollection = new CustomDictionary<string, Email>();
			additionalInformation = new CustomDictionary<string, string>();

			Reconnect();
		}

		/// <summary>
		/// Deserializes an IDQS contact.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The serialization context.</param>
		protected Contact(SerializationInfo info, StreamingContext context)
		{
			// No event wiring happens here. It is done later in OnDeserialization, once the whole
			// object graph has been restored.
			this.name = info.GetString("name");
			this.id = (Guid)info.GetValue("id", typeof(Guid));
			this.picture = info.GetValue("picture", typeof(Image)) as Image;
			object storedAdditionalInformation = info.GetValue("additionalInformation", typeof(object));
			if (!(storedAdditionalInformation is CustomDictionary<string, string>))
			{
				this.additionalInformation = new CustomDictionary<string, string>(info.GetValue("additionalInformation", typeof(Dictionary<string, string>)) as Dictionary<string, string>);
				this.addressCollection = new CustomDictionary<string, Address>(info.GetValue("addressCollection", typeof(Dictionary<string, Address>)) as Dictionary<string, Address>);
				this.emailCollection = new CustomDictionary<string, Email>(info.GetValue("emailCollection", typeof(Dictionary<string, Email>)) as Dictionary<string, Email>);
				this.phoneCollection = new CustomDictionary<string, PhoneNumber>(info.GetValue("phoneCollection", typeof(Dictionary<string, PhoneNumber>)) as Dictionary<string, PhoneNumber>);
			}
			else
			{
				this.additionalInformation = info.GetValue("additionalInformation", typeof(CustomDictionary<string, string>)) as CustomDictionary<string, string>;
				this.addressCollection = info.GetValue("addressCollection", typeof(CustomDictionary<string, Address>)) as CustomDictionary<string, Address>;
				this.emailCollection = info.GetValue("emailCollection", typeof(CustomDictionary<string, Email>)) as CustomDictionary<string, Email>;
				this.phoneCollection = info.GetValue("phoneCollection", typeof(CustomDictionary<string, PhoneNumber>)) as CustomDictionary<string, PhoneNumber>;
			}
		}
		#endregion
		#region Public Functions
		/// <summary>
		/// Serializes the contact.
		/// </summary>
		/// <param name="info">The serialization info to store the contact in.</param>
		/// <param name="context">The serialization context.</param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			// These key names must match those read in the deserialization constructor. The
			// picture is stored as an Image object and may be null.
			info.AddValue("name", name);
			info.AddValue("id", id);
			info.AddValue("picture", this.picture);
			info.AddValue("emailCollection", emailCollection);
			info.AddValue("phoneCollection", phoneCollection);
			info.AddValue("addressCollection", addressCollection);
			info.AddValue("additionalInformation", this.additionalInformation);
		}

		/// <summary>
		/// Gets the contact id.
		/// </summary>
		/// <value>The contact id.</value>
		public Guid Id
		{
			get
			{
				return id;
			}
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{
				return this.name;
			}

			set
			{
				if (!string.Equals(this.name, value, StringComparison.CurrentCulture))
				{
					this.name = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Name"));
				}
			}
		}

		/// <summary>
		/// Gets or sets the picture.
		/// </summary>
		/// <value>The picture.</value>
		public Image Picture
		{
			get
			{
				return this.picture;
			}

			set
			{
				// Images are compared by reference. Assigning a different Image instance with
				// identical content still raises Picture.
				if (picture != value)
				{
					this.picture = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Picture"));
				}
			}
		}

		/// <summary>
		/// Gets an additional information collection.
		/// </summary>
		/// <value>The additional information.</value>
		public IDictionary<string, string> AdditionalInformation
		{
			get
			{
				return this.additionalInformation;
			}
		}

		#region Restore of internal Id
		/// <summary>
		/// Sets the id to the specific value.
		/// This is required as we will be dealing with client / server scenarios.
		/// A new id will always be generated when the contact is created.  In these scenarios, the contact is created with a name, email, phone number etc
		/// at the client, and then serialized and sent to the server.  On the server, a new id is generated, which is useless at the server as it does not
		/// exist there.  Need to be able to override this id using this function.
		/// </summary>
		/// <param name="internalId">The internal id.</param>
		protected void SetId(Guid internalId)
		{
			// Only the empty Guid is refused. Any other value, including one already used by
			// another contact, is accepted.
			if (internalId == Guid.Empty)
			{
				throw new ArgumentException(ExceptionMessages.ContactIdInvalid, "internalId");
			}

			id = internalId;
		}
		#endregion

		#region Contact Address, Email and Phone Accessors
		/// <summary>
		/// Gets the collection of phone numbers.
		/// </summary>
		/// <value>Collection of phone numbers.</value>
		public IDictionary<string, PhoneNumber> PhoneCollection
		{
			get
			{
				return this.phoneCollection;
			}
		}

		/// <summary>
		/// Gets the collection of the contact's email addresses.
		/// </summary>
		/// <value>Collection of email addresses.</value>
		public IDictionary<string, Email> EmailCollection
		{
			get
			{
				return this.emailCollection;
			}
		}

		/// <summary>
		/// Gets the collection of the contact's postal addresses.
		/// </summary>
		/// <value>Collection of addresses.</value>
		public IDictionary<string, Address> AddressCollection
		{
			get
			{
				return this.addressCollection;
			}
		}
		#endregion


		#endregion

		#region INotifyPropertyChanged Members
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the <see cref="E:System.ComponentModel.INotifyPropertyChanged.PropertyChanged"/> event.
		/// </summary>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, e);
			}
		}
		#endregion

		/// <summary>
		/// This one handler serves both ItemAdded and ItemRemoved of the additional information.
		/// String values raise no events, so unlike the other collections there is no per-item
		/// subscription.
		/// </summary>
		private void additionalInformation_PropertyChanged(object sender, EventArgs<string> e)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs("AdditionalInformation"));
		}

		#region Event Handling Methods

		#region Email
		/// <summary>
		/// ItemRemoved supplies the removed item itself. Unsubscribing stops a detached Email from
		/// still raising EmailCollection on this contact.
		/// </summary>
		private void emailCollection_ItemRemoved(object sender, EventArgs<Email> e)
		{
			e.Argument.PropertyChanged -= this.EmailCollection_PropertyChanged;

			OnPropertyChanged(new PropertyChangedEventArgs("EmailCollection"));
		}

		private void emailCollection_ItemAdded(object sender, EventArgs<string> e)
		{
			// ItemAdded supplies only the key, so the item is looked up here. This requires the
			// item to already be stored when the event fires.
			this.emailCollection[e.Argument].PropertyChanged += this.EmailCollection_PropertyChanged;

			this.OnPropertyChanged(new PropertyChangedEventArgs("EmailCollection"));
		}

		/// <summary>
		/// A change inside any Email is reported under the collection's name. The inner property
		/// name is dropped.
		/// </summary>
		private void EmailCollection_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs("EmailCollection"));
		}
		#endregion

		#region Phone
		private void phoneCollection_ItemRemoved(object sender, EventArgs<PhoneNumber> e)
		{
			e.Argument.PropertyChanged -= this.PhoneCollection_PropertyChanged;

			OnPropertyChanged(new PropertyChangedEventArgs("PhoneCollection"));
		}

		private void phoneCollection_ItemAdded(object sender, EventArgs<string> e)
		{
			this.phoneCollection[e.Argument].PropertyChanged += this.PhoneCollection_PropertyChanged;

			this.OnPropertyChanged(new PropertyChangedEventArgs("PhoneCollection"));
		}

		/// <summary>
		/// A property within a phone number has changed.
		/// </summary>
		/// <param name="sender">
		/// The phone number.
		/// </param>
		/// <param name="e">
		/// The event args.
		/// </param>
		private void PhoneCollection_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs("PhoneCollection"));
		}
		#endregion

		#region Address
		private void addressCollection_ItemRemoved(object sender, EventArgs<Address> e)
		{
			e.Argument.PropertyChanged -= this.AddressCollection_PropertyChanged;

			OnPropertyChanged(new PropertyChangedEventArgs("AddressCollection"));
		}

		private void addressCollection_ItemAdded(object sender, EventArgs<string> e)
		{
			this.addressCollection[e.Argument].PropertyChanged += this.AddressCollection_PropertyChanged;

			this.OnPropertyChanged(new PropertyChangedEventArgs("AddressCollection"));
		}

		/// <summary>
		/// An <see cref="Address"/> has been changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks>
		/// generates a PropertyChanged on AddressCollection for any AddressCollection Item modifications
		/// </remarks>
		private void AddressCollection_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// As with e-mails and phones, the inner property name is replaced by the collection
			// name.
			this.OnPropertyChanged(new PropertyChangedEventArgs("AddressCollection"));
		}
		#endregion
		#endregion

		/// <summary>
		/// Called when deserialization has been completed.
		/// This is required to reconnect the event handlers for the dictionaries.
		/// </summary>
		/// <param name="sender"></param>
		public void OnDeserialization(object sender)
		{
			// Contact is written only through GetObjectData, which stores no handlers. After
			// loading, the collection and item listeners must therefore be attached again here.
			this.Reconnect();
		}

		/// <summary>
		/// Each call adds another subscription to every event. A second call on the same instance
		/// would report each change twice. It is called only from the constructor and
		/// OnDeserialization.
		/// </summary>
		private void Reconnect()
		{

			this.addressCollection.ItemAdded += this.addressCollection_ItemAdded;
			this.phoneCollection.ItemAdded += this.phoneCollection_ItemAdded;
			this.emailCollection.ItemAdded += this.emailCollection_ItemAdded;
			this.additionalInformation.ItemAdded += this.additionalInformation_PropertyChanged;

			this.addressCollection.ItemRemoved += this.addressCollection_ItemRemoved;
			this.phoneCollection.ItemRemoved += this.phoneCollection_ItemRemoved;
			this.emailCollection.ItemRemoved += this.emailCollection_ItemRemoved;
			this.additionalInformation.ItemRemoved += this.additionalInformation_PropertyChanged;

			// Items already present never raised ItemAdded through this contact, so they are
			// hooked directly. For a newly constructed contact the collections are empty and these
			// loops do nothing.
			foreach (Address address in this.AddressCollection.Values)
			{
				address.PropertyChanged += this.AddressCollection_PropertyChanged;
			}

			foreach (PhoneNumber number in this.PhoneCollection.Values)
			{
				number.PropertyChanged += this.PhoneCollection_PropertyChanged;
			}

			foreach (Email email in this.EmailCollection.Values)
			{
				email.PropertyChanged += this.EmailCollection_PropertyChanged;
			}
		}
	}
}
