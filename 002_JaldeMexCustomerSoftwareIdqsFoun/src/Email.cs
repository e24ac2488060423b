using System; 
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.Text.RegularExpressions;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement
{
	/// <summary> 
	/// Represents an E-mail address.
	/// </summary>
	[FormatField("Email.Description", DataFieldType.StringType, "1", MaxCount = 1, MinCount = 0)]
	[Format("CS.Email")]
	[PreferredFormat("CS.Email", 1)]
	[MatchingFieldsProvider("CS.Email", "1")]
	[FormatField("Email.Address", DataFieldType.StringType, "1", MaxCount = 1, MinCount = 1)]
	[Serializable()]
	public class Email : ISerializable, INotifyPropertyChanged 
	{
		/// <summary> 
		/// Identifies an e-mail address as personal or private.
		/// </summary>
		public const string Personal = "PERSONAL";

		/// <summary> 
		/// Identifies an e-mail address as professional or business related. 
		/// </summary>
		public const string Work = "WORK";

		/// <summary>
		/// A regular expression for validating the correctness of the content of the <see cref="EmailAddress"/> field.
		/// </summary>
		public static readonly Regex Validator = new Regex(
		                                           @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");

		/// <summary>
		/// Description starts as an empty string rather than null. It can still be set to null.
		/// </summary>
		[MatchingField("Email.Description", "CS.Email", "1")]
		private string description = string.Empty;
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				// The comparison is culture-sensitive, and PropertyChanged is raised only on an
				// actual change.
				if( !string.Equals(description, value, StringComparison.CurrentCulture) )
				{
					description = value;
					OnPropertyChanged(new PropertyChangedEventArgs("Description"));
				}
			}
		}

		/// <summary> Gets or sets the e-mail address represented by this instance.
		/// </summary>
		[MatchingField("Email.Address", "CS.Email", "1")]
		private string emailAddress;
		public string EmailAddress
		{
			get
			{
				return this.emailAddress;
			}
			set
			{
				// Unlike Description, this setter raises PropertyChanged on every assignment, even
				// when the value is unchanged. It checks only for null, not the Validator pattern;
				// use Validated to test the result.
				if( value == null )
				{
					throw new ArgumentNullException("value");
				}
				this.emailAddress = value;
				this.OnPropertyChanged(new PropertyChangedEventArgs("EmailAddress"));
			}
        }

        /// <summary>
        /// Gets a value indicating whether the email address is well formed.
        /// </summary>
        public bool Validated
        {
            get
            {
                return Validator.IsMatch(emailAddress);
            }
        }
			/// <summary> Initializes a new instance of the Email class
		/// </summary>
		/// <param name="emailAddress">
		/// An email address.
		/// </param>
		public Email(string emailAddress)
		{
			// This constructor always validates, so any address it accepts already matches
			// Validator.
			if (emailAddress == null) 
			{
				throw new ArgumentNullException("emailAddress");
			}
			if (!Validator.IsMatch(emailAddress)) 
			{
				throw new ArgumentException(ExceptionMessages.EmailNotValid, "emailAddress");
			}
			this.emailAddress = emailAddress;
		}

        /// <summary>
        /// Initializes a new instance of the Email class
        /// </summary>
        /// <param name="emailAddress">An email address.</param>
        /// <param name="validation">True if you need validation</param>
        public Email(string emailAddress, bool validation)
        {
            if (emailAddress == null)
            {
                throw new ArgumentNullException("emailAddress");
            }
            // With validation set to false, any non-null string is stored, and Validated may later
            // return false.
            if (validation && !Validator.IsMatch(emailAddress))
            {
                throw new ArgumentException(ExceptionMessages.EmailNotValid, "emailAddress");
            }
            this.emailAddress = emailAddress;
        }

		/// <summary>
		/// Initializes a new instance of the Email class using deserialization.
		/// </summary>
		/// <param name="info">The object to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		protected Email(SerializationInfo info, StreamingContext context)
		{
			if( info == null )
			{
				throw new ArgumentNullException("info");
			}
			// These keys must match the ones written in GetObjectData.
			description = info.GetString("description");
			emailAddress = info.GetString("emailAddress");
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
			info.AddValue("emailAddress", emailAddress);
			info.AddValue("description", description);
		}

		/// <summary> 
		/// Returns the email address as a string.
		/// </summary>
		/// <returns> 
		/// The email address.
		/// </returns>
		public override string ToString()
		{
			return this.EmailAddress;
		} 

		/// <summary>
		/// Occurs when a given Email instance has changed.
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
			if( PropertyChanged != null )
			{
				PropertyChanged(this, e);
			}
		}
	}
}
