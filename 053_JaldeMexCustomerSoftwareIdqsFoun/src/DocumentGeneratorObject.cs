using System;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{    
    /// <summary>
    /// Base report object
    /// </summary>
    public abstract class DocumentGeneratorObject
    {
        #region Attributes
        internal string identifier;
        internal IGlobalObject<string> objectName;
        private DocumentSettings documentSetting;
        #endregion


        #region Report properties

        /// <summary>
        /// Get the name
        /// </summary>
        public IGlobalObject<string> Name
        {
            get
            { return objectName; }
            
        }

        /// <summary>
        /// May be null: whether it is set depends on which constructor ran and on the derived
        /// class.
        /// </summary>
        public DocumentSettings DocumentSettings
        {
            get
            {
                return this.documentSetting;
            }
            set
            {
                this.documentSetting = value;
            }
        }            
        
        /// <summary>
        /// Get the report identifier
        /// </summary>
        public string Id
        {
            get { return identifier; }
        }
        #endregion

        #region Constructor & destructor

        protected DocumentGeneratorObject(IGlobalObject<string> name)
        {
            if (name == null)

                throw new ArgumentNullException("name");



            objectName = name;

            // Each object gets a new GUID string, so two objects built from the same name still
            // have distinct Id values.
            identifier = GenerateGUID();
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="name"></param>
        protected DocumentGeneratorObject(string identifier, IGlobalObject<string> name)
        {
            if (identifier == null)

                throw new ArgumentNullException("identifier");


            if (name == null)

                throw new ArgumentNullException("name");



            this.identifier = identifier;

            objectName = name;

            // Only this overload creates an empty DocumentSettings; the name-only overload leaves
            // it null until a caller sets it.
            this.documentSetting = new DocumentSettings();
        }


        /// <summary>
        /// This overload checks the name string but never stores it, so Name stays null;
        /// docSettings may be null and is kept as given.
        /// </summary>
        protected DocumentGeneratorObject(string name, DocumentSettings docSettings)
        {
            if (name == null)

                throw new ArgumentNullException("name");




            this.documentSetting = docSettings;
            identifier = GenerateGUID();
        }
        #endregion


        #region Methods

        /// <summary>
        /// Generate a unique identifier
        /// </summary>
        /// <returns>An unique identifier</returns>
        static private string GenerateGUID()
        {
            return System.Guid.NewGuid().ToString();
        }
        #endregion
    }



}
