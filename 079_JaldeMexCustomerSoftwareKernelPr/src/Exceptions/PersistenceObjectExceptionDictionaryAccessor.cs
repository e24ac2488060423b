/*
 * Holds one shared accessor for the texts of persistence errors, read from this assembly's
 * resources; the serializer passes Instance with each message key it throws, such as
 * "PersistenceObject.FileNotFound".
 */
using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using System.Resources;
using System.Reflection;

namespace JaldeMex.CustomerSoftware.Kernel.Project.Exceptions
{
    /// <summary>
    /// DictionaryAccessor for dictionary to the assembly Kernel.Project.
    /// </summary>
    [Serializable()]
    internal sealed class PersistenceObjectExceptionDictionaryAccessor : AbstractDictionaryAccessor
    {
        #region Private fields

        /// <summary>
        /// Built once when the type is first used, so every exception shares the same resource
        /// lookup.
        /// </summary>
        private static readonly PersistenceObjectExceptionDictionaryAccessor instanceItem = new PersistenceObjectExceptionDictionaryAccessor();
        #endregion

        #region Public properties

        public static PersistenceObjectExceptionDictionaryAccessor Instance
        {
            get
            {
                return instanceItem;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of PersistenceObjectExceptionDictionaryAccessor.
        /// </summary>
        public PersistenceObjectExceptionDictionaryAccessor() 
            : base()
        {
            // The base name must match the embedded resource's full name, or each lookup of a key
            // fails when the text is read.
            Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.Project.Exceptions.PersistenceObjectException", 
                Assembly.GetExecutingAssembly());
            ParentRegulationAreaDictionaryAccessor = null;
        }
        #endregion
    }
}
