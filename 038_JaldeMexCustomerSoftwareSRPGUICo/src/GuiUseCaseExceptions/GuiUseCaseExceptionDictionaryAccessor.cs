using System;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GuiUseCaseExceptions
{
    /// <summary>
    /// Singleton to associate a error code to resources.
    /// </summary>
    [Serializable]
    public class GuiUseCaseExceptionDictionaryAccessor : AbstractDictionaryAccessor
    {
        /// <summary>
        /// Singleton 
        /// </summary>
        private static readonly GuiUseCaseExceptionDictionaryAccessor instanceItem = new GuiUseCaseExceptionDictionaryAccessor();

        /// <summary>
        /// Access to only instance
        /// </summary>
        public static GuiUseCaseExceptionDictionaryAccessor Instance
        {
            get
            {
                return instanceItem;
            }
        }
        /// <summary>
        /// Contructor initializing resource as a regionalization ResourceManager
        /// </summary>
        public GuiUseCaseExceptionDictionaryAccessor()
        {
            this.Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.SRP.GUI.Controller.GuiUseCaseExceptions.GuiUseCaseExceptionResource", Assembly.GetExecutingAssembly());
            this.ParentRegulationAreaDictionaryAccessor = null;
        }
    }
}
