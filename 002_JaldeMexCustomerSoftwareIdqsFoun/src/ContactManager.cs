using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence;
using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement
{
	/// <summary>
	/// Manages the instances of the Contact class for a given Windows user.
	/// </summary>
	public class ContactManager
	{
		/// <summary>
		/// The contact database of the manager indexed on contact identifier for efficiency.
		/// </summary>
		private readonly IDictionary<Guid, Contact> contacts;
		private readonly string userName;
        private readonly UserData userdata;
        /// <summary>
        /// Gets the list of contacts maintained by the manager.
        /// </summary>
        /// <remarks>
        /// The return value is a read-only list - the manager implementation can rely on data not being modified outside
        /// its scope. In particular the state of Contact objects in the returned list must not be changed. To modify the
        /// state of contact objects one should call the appropriate manager method.
        /// </remarks>
        public IList<Contact> Contacts
        {
            get
            {
                // A copy is taken so that later Add or Remove calls do not change a list already
                // handed out. The read-only wrapper blocks changes to the list, but not to the
                // Contact objects in it.
                List<Contact> temp = new List<Contact>();
                temp.AddRange(contacts.Values);
                return temp.AsReadOnly();
            }
        }
        /// <summary>
        /// Gets the contact with the given identifier.
        /// </summary>
        /// <remarks>
        /// It is the caller's responsability to make sure the identifier is valid or catch the appropriate exception.
        /// </remarks>
        /// <value>The contact.</value>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">id specifies a contact that does not exist.</exception>
        public Contact this[Guid id]
        {
            get
            {
                return contacts[id];
            }
        }

		/// <summary>
		/// Initializes a new instance of the ContactManager class.
		/// </summary>
		/// <param name="userName">The windows username</param>
		/// <exception cref="System.ArgumentNullException">A required value is null.</exception>
		/// <exception cref="System.ArgumentException">user name is empty.</exception>
		public ContactManager(string userName)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");

			// A name made only of whitespace is rejected too. For example, "  " trims to "" and
			// throws.
			if (String.IsNullOrEmpty(userName.Trim()))
				throw new ArgumentException(string.Format(CultureInfo.CurrentUICulture, ExceptionMessages.KeyCantBeEmpty, "user name"));

			// The user name becomes the file name, "{userName}.xml", in both UpdateContactFile and
			// RetrieveContacts.
			this.userName = userName;

            // This must be set before RetrieveContacts, which builds the file path from
            // userdata.Directory.
            userdata = new UserData(Environment.SpecialFolder.ApplicationData, "Contacts");

            // Create the database.
            contacts = new Dictionary<Guid, Contact>();

            // Retrieve the contact data from the user's contact file.
            RetrieveContacts();
        }

        /// <summary>
        /// Removes a contact.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">contact is null.</exception>
        public void Remove(Contact contact)
        {
            if (contact == null)
                throw new ArgumentNullException("contact");
            // The file is rewritten only when a contact was actually removed. An unknown Id leaves
            // both the dictionary and the file untouched.
            if (contacts.Remove(contact.Id))
            {
                // successfully removed, save changes
                UpdateContactFile();
            }
        }

        /// <summary>
        /// Adds a new contact.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">contact is null.</exception>
        /// <exception cref="System.ArgumentException">The contact has already been added.</exception>
        public void Add(Contact contact)
        {
            if (contact == null)
                throw new ArgumentNullException("contact");
            // Duplicates are checked before anything changes, so a repeated Id leaves the
            // dictionary and file as they were.
            if (contacts.ContainsKey(contact.Id))
                throw new ArgumentException("contact.Id");

            // The contact is stored in memory before saving. If UpdateContactFile throws, the
            // contact stays in the manager but is not in the file.
            contacts.Add(contact.Id, contact);

            // Add new contact, must save the changes
            UpdateContactFile();
        }

        /// <summary>Saves any pending changes.</summary>
        public void Save()
        {
            UpdateContactFile();
        }

        /// <summary>
        /// Rewrites the whole file from the in-memory set on every call. With no contacts, it
        /// writes a document with no roots.
        /// </summary>
        private void UpdateContactFile()
        {
            FileInfo fi = new FileInfo(Path.Combine(userdata.Directory.FullName,
                string.Format(CultureInfo.InvariantCulture, "{0}.xml", userName)));

            // Create a default scanner and persistence manager.
            var scanner = new AssemblyScanner(AppDomain.CurrentDomain, (IAssemblyScannerListener)null, false);
            var manager = new PersistenceManager(scanner);

            // Force the format registry to discover data formats in all referenced assemblies.
            DataFormatRegistry.Instance.Init(scanner, true);

            // Create an xml store.
            var store = new GenericXmlStore(fi.FullName);

            // Create an output document with the default context.
            var outputDocument = new OutputDocument(manager.CreateDefaultContext());

            // Write the contact data to the document.
            foreach (var contact in contacts.Values)
                outputDocument.AddRoot(contact);

            // All contacts are added as roots before the document is sealed and written.
            outputDocument.Seal();

            // Save the document to a file.
            store.Write(outputDocument);
        }

        private void RetrieveContacts()
        {
            // Read in the contact data.
            FileInfo fi = new FileInfo(Path.Combine(userdata.Directory.FullName,
                string.Format(CultureInfo.InvariantCulture, "{0}.xml", userName)));

            // With no file, the manager starts empty. No file is created until the first Add,
            // Remove or Save.
            if (fi.Exists)
            {
                // Create a default scanner and persistence manager.
                var scanner = new AssemblyScanner(AppDomain.CurrentDomain, (IAssemblyScannerListener)null, false);
                var manager = new PersistenceManager(scanner);

                // Force the format registry to discover data formats in all referenced assemblies.
                DataFormatRegistry.Instance.Init(scanner, true);

                // Create an xml store.
                var store = new GenericXmlStore(fi.FullName);

                // Read the contents of the document.
                var inputDocument = (InputDocument)store.Read();

                // Create an object graph builder with the default context.
                var builder = inputDocument.CreateGraphBuilder(manager.CreateDefaultContext());

                // Add the contact(s) to the database.
                builder.Build();
                // Roots may be null, for example when the file holds no contacts.
                if (builder.Roots != null)
                {
                    // Every root is cast to Contact. A root of another type throws
                    // InvalidCastException, and two roots with the same Id make Add throw
                    // ArgumentException.
                    foreach (Contact contact in builder.Roots)
                        contacts.Add(contact.Id, contact);
                }
            }
        }

    }
}
