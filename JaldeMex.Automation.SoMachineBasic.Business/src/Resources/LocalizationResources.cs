using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.Business.Resources
{
    /// <summary>
    /// The business layer's texts (LocalizationResources.resx).
    /// </summary>
    public static class LocalizationResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("JaldeMex.Automation.SoMachineBasic.Business.Resources.LocalizationResources", typeof(LocalizationResources).Assembly);
                }
                return resourceManager;
            }
        }

        /// <summary>Looks up "{0} of {1} {2} succeeded".</summary>
        public static string lblMemMgtSucceeded
        {
            get { return ResourceManager.GetString("lblMemMgtSucceeded"); }
        }

        /// <summary>Looks up "{0} of {1} {2} unsuccessful".</summary>
        public static string lblMemMgtUnsuccessful
        {
            get { return ResourceManager.GetString("lblMemMgtUnsuccessful"); }
        }

        /// <summary>Looks up "Unknown error".</summary>
        public static string UnknownError
        {
            get { return ResourceManager.GetString("UnknownError"); }
        }

        /// <summary>Looks up "Previous operation failed".</summary>
        public static string PreviousOperationFailed
        {
            get { return ResourceManager.GetString("PreviousOperationFailed"); }
        }
    }
}
