using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ServiceModel;
using System.Globalization;
using System.Text;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Identification
{
    /// <summary>
    /// Defines an application identifier.
    /// </summary>
    [Serializable]
    [DataContractFormat]
    public class ApplicationIdentifier : ISerializable
    {
        /// <summary>
        /// Set only by the int constructor; the serialization constructor and GetObjectData leave
        /// it out, so a deserialized instance has 0.
        /// </summary>
        private readonly int processId;
        private string country;
        private int instanceNumber;
        private string name;
        private string version;


        /// <summary>
        /// Gets or sets country of the application.
        /// </summary>
        public string Country
        {
            get
            {
                return this.country;
            }

            set
            {
                this.country = value;
            }
        }

        /// <summary>
        /// Gets the process identifier of the application.
        /// </summary>
        public int ProcessId
        {
            get
            {
                return this.processId;
            }
        }

        /// <summary>
        /// Gets or sets the instance number for the same process id.
        /// </summary>
        /// <remarks>Gets or sets the instance number for the client application sessions in the same process if the application host many sessions in the same process.</remarks>
        public int InstanceNumber
        {
            get
            {
                return this.instanceNumber;
            }

            set
            {
                this.instanceNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the application.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets or sets the version of the application.
        /// </summary>
        public string Version
        {
            get
            {
                return this.version;
            }

            set
            {
                this.version = value;
            }
        }

        /// <summary>
        /// Gets key of the application.
        /// </summary>
        public string Key
        {
            get
            {
                // For example, name "App", version "2.1", country "FR" give "App+2.1+FR"; null
                // parts become empty, so "+" inside a part makes keys ambiguous.
                return string.Empty + this.Name + '+' + this.Version + '+' + this.Country;
            }
        }


        /// <summary>
        /// Creates an instance of <see cref="ApplicationIdentifier"/>.
        /// It is used by remote callers because the process id is given by the caller environment and not by the instance itself.
        /// </summary>
        public ApplicationIdentifier()
        {
        }


        /// <summary>
        /// Creates an instance of <see cref="ApplicationIdentifier"/> given the current process id.
        /// </summary>
        /// <param name="processId">Process identifier of the application.</param>
        public ApplicationIdentifier(int processId)
        {
            this.processId = processId;
        }


        /// <summary>
        /// Creates an instance of <see cref="ApplicationIdentifier"/> to deserialize it.
        /// </summary>
        /// <param name="info">Serializing information.</param>
        /// <param name="context">Streaming context.</param>
        protected ApplicationIdentifier(SerializationInfo info, StreamingContext context)
        {
            // The keys must match the names used in GetObjectData, or deserialization throws.
            this.country = info.GetString("country");
            this.version = info.GetString("version");
            this.name = info.GetString("name");
            this.instanceNumber = info.GetInt32("instanceNumber");
        }


        /// <summary>
        /// Gets the <see cref="ApplicationIdentifier"/> as a string.
        /// </summary>
        /// <returns>The <see cref="ApplicationIdentifier"/> as a string.</returns>
        public override string ToString()
        {
            // An instance without a name prints as empty, even when the other fields are set.
            if (this.name == null)
            {
                return string.Empty;
            }

            try
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} - {1} version {2} ({3})", this.instanceNumber, this.name, this.version, this.country);
            }
            catch (ArgumentNullException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets object data for serialization.
        /// </summary>
        /// <param name="info">Serializing information.</param>
        /// <param name="context">Streaming context.</param>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("name", this.name);
            info.AddValue("country", this.country);
            info.AddValue("version", this.version);
            info.AddValue("instanceNumber", this.instanceNumber);
        }
    }
}
