using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement
{
	/// <summary> 
	/// Represents a telephone number. 
	/// </summary>
	[Format("CS.PhoneNumber")]
	[PreferredFormat("CS.PhoneNumber", 1)]
	[MatchingFieldsProvider("CS.PhoneNumber", "1")]
	[FormatField("PhoneNumber.Description", DataFieldType.StringType, "1", MaxCount = 1, MinCount = 0)]
	[FormatField("PhoneNumber.Number", DataFieldType.StringType, "1", MaxCount = 1, MinCount = 1)]
	[Serializable()]
	public class PhoneNumber : ISerializable, INotifyPropertyChanged 
	{
		/// <summary> Phone number is in a Home location. </summary>
		public const string Home = "HOME";

		/// <summary> Phone number is in a Work location. </summary>
		public const string Work = "WORK";

		/// <summary> Phone number is for a Home fax. </summary>
		public const string HomeFax = "HOMEFAX";

		/// <summary> Phone number is for a Work fax. </summary>
		public const string WorkFax = "WORKFAX";

		/// <summary> Phone number is for a mobile phone.  </summary>
		public const string Mobile = "MOBILE";

		/// <summary> 
		/// Gets or sets the phone number description. 
		/// </summary>
		[MatchingField("PhoneNumber.Description", "CS.PhoneNumber", "1")]
		private string description;
		/// <summary>
		/// Description has no validation and may be null.
		/// </summary>
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				// The comparison is culture-sensitive. PropertyChanged is raised only when the
				// text actually changes, so null-to-null raises nothing.
				if (!string.Equals(this.description, value, StringComparison.CurrentCulture))
				{
					this.description = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Description"));
				}
			}
		}

		/// <summary> 
		/// Gets or sets the telephone number.
		/// </summary>
		[MatchingField("PhoneNumber.Number", "CS.PhoneNumber", "1")]
		private string number;
		public string Number
		{
			get
			{
				return this.number;
			}
			set
			{
				// Null is rejected here and in the public constructor; any other text is accepted.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				// the phone number is not validated in this code block, because apparently phone
				// numbers can be of any format (to include extension numbers, etc)
				if (!string.Equals(this.number, value, StringComparison.Ordinal))
				{
					this.number = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Number"));
				}
			}
		}

		/// <summary> 
		/// Initializes a new instance of the PhoneNumber class. 
		/// </summary>
		/// <param name="phoneNumber"> 
		/// The phone number.
		/// </param>
		public PhoneNumber(string phoneNumber)
		{
			if (phoneNumber == null)
			{
				throw new ArgumentNullException("phoneNumber");
			}
			// The field is assigned directly, so construction raises no PropertyChanged.
			number = phoneNumber;
		}

		/// <summary>
		/// Initializes a new instance of the PhoneNumber class using deserialization.
		/// </summary>
		/// <param name="info">The object to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		protected PhoneNumber(SerializationInfo info, StreamingContext context)
		{
			if( info == null )
			{
				throw new ArgumentNullException("info");
			}
			// These keys must match the ones written in GetObjectData. Their order there does not
			// matter because lookup is by name.
			description = info.GetString("description");
			number = info.GetString("number");
		}

		/// <summary> 
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		[SecurityPermission(SecurityAction.LinkDemand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if( info == null )
			{
				throw new ArgumentNullException("info");
			}
			info.AddValue("number", number);
			info.AddValue("description", description);
		}

		/// <summary> 
		/// Returns the Number.
		/// </summary>
		/// <returns> 
		/// The telephone number.
		/// </returns>
		public override string ToString()
		{
			// This returns Number unchanged, so ToString matches the stored text exactly, with no
			// formatting.
			return this.Number;
		}

		/// <summary>
		/// Occurs when a given PhoneNumber instance has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="e">
		/// A <see cref="PropertyChangedEventArgs"/> that contains the event data.
		/// </param>
		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if( e == null )
			{
				throw new ArgumentNullException("e");
			}
			// With no subscribers the event is skipped. A null argument still throws above.
			if(PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}
	}
}
