namespace JaldeMex.CustomerSoftware.IdqsFoundations.Context
{
    using System;
    using System.Xml;

    /// <summary>Represents an object that contains user information.</summary>
    public interface IUserInfo
	{
        /// <summary>Writes the user info object to an XML stream.</summary>
        void WriteXml(XmlWriter writer);

        /// <summary>Reads the user info object from an XML stream.</summary>
        void ReadXml(XmlReader reader);

        /// <summary>Event that is raised anytime the contents of the user info object change.</summary>
        event EventHandler<EventArgs> Changed;
	}
}
