using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement
{
	/// <summary>
	/// Describes an Address IDQS Contact.
	/// </summary>
	[Serializable]
	[Format("CS.Address")]
	[PreferredFormat("CS.Address", 1)]
	[MatchingFieldsProvider("CS.Address", "1")]
	[FormatField("Address.ZipCode", DataFieldType.Simple, "1", MaxCount = 1, MinCount = 0)]
	[FormatField("Address.Street", DataFieldType.Simple, "1", MaxCount = 1, MinCount = 0)]
	[FormatField("Address.Locality", DataFieldType.Simple, "1", MaxCount = 1, MinCount = 0)]
	[FormatField("Address.Region", DataFieldType.Simple, "1", MaxCount = 1, MinCount = 0)]
	[FormatField("Address.Country", DataFieldType.Simple, "1", MaxCount = 1, MinCount = 0)]
	public class Address : ISerializable, INotifyPropertyChanged
	{
		#region Fields
		/// <summary>
		/// Each MatchingField name and format ("CS.Address", version "1") must match a FormatField
		/// declared on the class. Renaming a field attribute without its class-level declaration
		/// breaks the pairing.
		/// </summary>
		[MatchingField("Address.Street", "CS.Address", "1")]
		private string street = string.Empty;

		[MatchingField("Address.ZipCode", "CS.Address", "1")]
		private string zipCode = string.Empty;

		[MatchingField("Address.Locality", "CS.Address", "1")]
		private string locality = string.Empty;

		[MatchingField("Address.Region", "CS.Address", "1")]
		private string region = string.Empty;

		[MatchingField("Address.Country", "CS.Address", "1")]
		private string country = string.Empty;

		/// <summary>
		/// Represents the HOME address kind.
		/// </summary>
		public const string Home = "HOME";

		/// <summary>
		/// Represents the WORK address kind.
		/// </summary>
		public const string Work = "WORK";
		#endregion

		#region Deserialization constructor
		/// <summary>
		/// Deserializes an Address.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected Address(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			// The keys must match those written in GetObjectData. The read order does not matter
			// because lookup is by name. GetString throws if a key is absent, so stored data
			// lacking any of the five fields cannot be loaded.
			this.street = info.GetString("street");
			this.locality = info.GetString("locality");
			this.region = info.GetString("region");
			this.country = info.GetString("country");
			this.zipCode = info.GetString("zipCode");
		}
		#endregion

		#region Construsctor
		/// <summary>
		/// Creates a new instance of the <see cref="Address"></see> class.
		/// </summary>
		public Address()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the street.
		/// </summary>
		/// <value>The street.</value>
		public string Street
		{
			get
			{
				return this.street;
			}

			set
			{
				// The culture-sensitive comparison means assigning an equal value raises no event.
				// Null and empty differ here, so setting null on a new instance (fields start
				// empty) does raise Street.
				if (!string.Equals(this.street, value, StringComparison.CurrentCulture))
				{
					this.street = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Street"));
				}
			}
		}

		/// <summary>
		/// Gets or sets the zip code.
		/// </summary>
		/// <value>The zip code.</value>
		public string ZipCode
		{
			get
			{
				return this.zipCode;
			}

			set
			{
				if (!string.Equals(this.zipCode, value, StringComparison.CurrentCulture))
				{
					this.zipCode = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("ZipCode"));
				}
			}
		}

		/// <summary>
		/// Gets or sets the locality.
		/// </summary>
		/// <value>The locality.</value>
		public string Locality
		{
			get
			{
				return this.locality;
			}

			set
			{
				if (!string.Equals(this.locality, value, StringComparison.CurrentCulture))
				{
					this.locality = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Locality"));
				}
			}
		}

		/// <summary>
		/// Gets or sets the region.
		/// </summary>
		/// <value>The region.</value>
		public string Region
		{
			get
			{
				return this.region;
			}

			set
			{
				if (!string.Equals(this.region, value, StringComparison.CurrentCulture))
				{
					this.region = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Region"));
				}
			}
		}

		/// <summary>
		/// Gets or sets the country.
		/// </summary>
		/// <value>The country.</value>
		public string Country
		{
			get
			{
				return this.country;
			}

			set
			{
				if (!string.Equals(this.country, value, StringComparison.CurrentCulture))
				{
					this.country = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Country"));
				}
			}
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Serialize an address in the 'info' object.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			// These key names are the stored format. Changing one makes data written before the
			// change unreadable by the deserialization constructor.
			info.AddValue("street", this.street);
			info.AddValue("region", this.region);
			info.AddValue("locality", this.locality);
			info.AddValue("country", this.country);
			info.AddValue("zipCode", this.zipCode);
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		public override string ToString()
		{
			// The output is four lines: street, "zip locality", region, country, with no trailing
			// line break. An empty region still yields a blank line, and an empty zip leaves a
			// leading space before the locality.
			var returnString = new StringBuilder();

			returnString.AppendLine(street);
			returnString.Append(zipCode);
			returnString.Append(" ");
			returnString.AppendLine(locality);
			returnString.AppendLine(region);
			returnString.Append(country);

			return returnString.ToString();
		}
		#endregion

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Null event args are rejected. Nothing is raised when no listener is attached.
		/// </summary>
		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			if (PropertyChanged != null)
			{
				this.PropertyChanged(this, e);
			}
		}

		#endregion
	}
}
