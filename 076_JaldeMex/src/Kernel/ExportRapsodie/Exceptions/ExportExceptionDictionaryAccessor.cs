using System;
using System.Resources;

using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.Kernel.ExportRapsodie.Exceptions
{
    /// <summary>
    /// Single shared accessor for the export exception messages.
    /// </summary>
    [Serializable]
    public class ExportExceptionDictionaryAccessor : AbstractDictionaryAccessor
    {
        #region Singleton

        /// <summary>
        /// instance member
        /// </summary>
        private static readonly ExportExceptionDictionaryAccessor instanceItem = new ExportExceptionDictionaryAccessor();

        public static ExportExceptionDictionaryAccessor Instance
        {
            get
            {
                return instanceItem;
            }
        }

        #endregion




        /// <summary>
        /// constructor
        /// </summary>
        public ExportExceptionDictionaryAccessor()
        {
            // The base name must match the embedded resource in this assembly; if it does not,
            // message lookups cannot find their strings.
            this.Dictionary = new ResourceManager("JaldeMex.Kernel.ExportRapsodie.Exceptions.ExportException", System.Reflection.Assembly.GetExecutingAssembly());
            // Messages are not looked up in any parent regulation-area dictionary.
            this.ParentRegulationAreaDictionaryAccessor = null;
        }
    }
}
