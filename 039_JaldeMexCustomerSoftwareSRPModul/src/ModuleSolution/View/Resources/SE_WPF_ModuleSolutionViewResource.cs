namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleSolution.View.Resources
{
    /// <summary>
    /// The localized texts of the view, looked up by key (the view's resource manager is made from
    /// this type).
    /// </summary>
    internal class SE_WPF_ModuleSolutionViewResource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager(typeof(SE_WPF_ModuleSolutionViewResource));
                }
                return resourceMan;
            }
        }
    }
}
