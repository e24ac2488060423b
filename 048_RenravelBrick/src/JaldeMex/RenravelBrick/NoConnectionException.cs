using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace JaldeMex.RenravelBrick
{
    /// <summary>
    /// Thrown when the server cannot be contacted.
    /// </summary>
    [Serializable]
    public class NoConnectionException : Exception
    {
        #region Constructors / Destructors / Finalizers / Operators

        /// <summary>
        /// Initializes a new instance of the <see cref="NoConnectionException"/> class.
        /// </summary>
        public NoConnectionException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoConnectionException"/> class.
        /// </summary>
        /// <param name="server">Server.</param>
        /// <param name="exception">Exception.</param>
        public NoConnectionException(string server, Exception exception) :
            base(server + StringTable.GetString36(), exception)
        {
            // The message is the server text followed by a fixed suffix. A null server still
            // builds a message, and Server then stays null.
            SetServerProperty(server);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoConnectionException"/> class.
        /// </summary>
        /// <param name="server">Server.</param>
        public NoConnectionException(string server) :
            base(server + StringTable.GetString36())
        {
            // Same message and Server rule as the constructor above, without an inner exception.
            SetServerProperty(server);
        }
        
        #endregion

        #region Protected Constructors / Destructors / Finalizers / Operators

        /// <summary>
        /// Initializes a new instance of the <see cref="NoConnectionException"/> class.
        /// </summary>
        /// <param name="serializationInfo">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="streamingContext">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected NoConnectionException(SerializationInfo serializationInfo, StreamingContext streamingContext) :
            base(serializationInfo, streamingContext)
        {
            SetServerProperty(serializationInfo.GetString("Server"));
        }

        /// <summary>
        /// GetObjectData
        /// </summary>
        /// <param name="info">info</param>
        /// <param name="context">context</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Server", Server);
        }
        

        #endregion

        #region Properties

        /// <summary>
        /// Gets the server at the origin of the exception.
        /// </summary>
        public string Server { get; private set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the server property.
        /// </summary>
        /// <param name="server">Server.</param>
        private void SetServerProperty(string server)
        {
            // The setter is private, so Server is fixed once the constructor has run.
            Server = server;
        }

        #endregion
    }
}
