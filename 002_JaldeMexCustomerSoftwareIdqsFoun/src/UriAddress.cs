namespace JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>Represents uri addresses which can be accessed via internet.</summary>
    [Serializable]
    public class UriAddress : ISerializable
    {
        /// <summary>Gets the uri.</summary>
        public string Uri { get; private set; }

        /// <summary>Initializes a new instance of the <see cref="UriAddress"/> class that represents an uri address.</summary>
        /// <param name="address">The uri address to set</param>
        /// <exception cref="ArgumentNullException">If <paramref name="address"/> is null</exception>
        /// <exception cref="ArgumentException">If <paramref name="address"/> is invalid.</exception>
        public UriAddress(string address) : this(address, true)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="UriAddress"/> class that represents an uri address.</summary>
        /// <param name="address">The uri address to set</param>
        /// <param name="validate">true to validate <paramref name="address"/>, false to skip validation.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="address"/> is null</exception>
        /// <exception cref="ArgumentException">If <paramref name="address"/> is invalid.</exception>
        public UriAddress(string address, bool validate)
        {
            if (address == null) throw new ArgumentNullException("address");
            if (validate && !System.Uri.IsWellFormedUriString(address, UriKind.RelativeOrAbsolute)) throw new ArgumentException("", "address");
            this.Uri = address;
        }

        #region ISerializable members

        /// <summary>Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.</summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data. </param>
        /// <param name="context">The destination for this serialization.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is a null reference.</exception>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            info.AddValue("Uri", this.Uri);
        }

        /// <summary>Initializes a new instance of the <see cref="UriAddress"/> class with serialized data.</summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data for the <see cref="UriAddress"/> class to be populated.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is a null reference.</exception>
        private UriAddress(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            this.Uri = info.GetString("Uri");
        }

        #endregion

        /// <summary>Gets the uri.</summary>
        public override string ToString()
        {
            return this.Uri;
        }
    }
}
