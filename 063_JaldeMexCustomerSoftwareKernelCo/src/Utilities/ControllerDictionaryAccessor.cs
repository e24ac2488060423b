namespace JaldeMex.CustomerSoftware.Kernel.Controller.Utilities
{
    using System;
    using System.Reflection;
    using System.Resources;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// Dictionary accessor class.
    /// </summary>
    [Serializable]
    public class ControllerDictionaryAccessor : AbstractDictionaryAccessor
    {
        #region Fields

        /// <summary>
        /// Handle to the instance.
        /// </summary>
        private static readonly ControllerDictionaryAccessor instanceItem = new ControllerDictionaryAccessor();

        #endregion

        #region ConstructorDestructor

        /// <summary>
        /// Prevents a default instance of the ControllerDictionaryAccessor
        /// class from being created.
        /// </summary>
        protected ControllerDictionaryAccessor()
        {
            // The resource base name must match the embedded resource of this assembly, or lookups
            // fail at run time.
            this.Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.Controller.Dictionary", Assembly.GetExecutingAssembly());
            // No parent dictionary, so there is no fallback to a regulation area dictionary.
            this.ParentRegulationAreaDictionaryAccessor = null;
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Gets an instance of the ControllerDictionaryAccessor
        /// class (Singleton).
        /// </summary>
        public static ControllerDictionaryAccessor Instance
        {
            get { return instanceItem; }
        }

        #endregion
    }
}
