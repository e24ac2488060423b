namespace JaldeMex.CustomerSoftware.Pace.Shell.Properties
{
    /// <summary>
    ///   Messages of the exceptions thrown by the shell's model.
    /// </summary>
    internal static class ExceptionResource
    {
        private static readonly global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.Pace.Shell.Properties.ExceptionResource", typeof(ExceptionResource).Assembly);

        internal static string ConfigurationFileFormatViewFullNameException { get { return resourceManager.GetString("ConfigurationFileFormatViewFullNameException"); } }
        internal static string DefaultTaskNotAvailable { get { return resourceManager.GetString("DefaultTaskNotAvailable"); } }
        internal static string DisplayedTaskNotAvailable { get { return resourceManager.GetString("DisplayedTaskNotAvailable"); } }
        internal static string DisplayedViewNotAvailable { get { return resourceManager.GetString("DisplayedViewNotAvailable"); } }
        internal static string ReadonlyObjective { get { return resourceManager.GetString("ReadonlyObjective"); } }
        internal static string ReadonlyTask { get { return resourceManager.GetString("ReadonlyTask"); } }
        internal static string TwiceSameTask { get { return resourceManager.GetString("TwiceSameTask"); } }
        internal static string TwiceSameView { get { return resourceManager.GetString("TwiceSameView"); } }
        internal static string UnknownAssociatedPosition { get { return resourceManager.GetString("UnknownAssociatedPosition"); } }
        internal static string UnknownTaskId { get { return resourceManager.GetString("UnknownTaskId"); } }
        internal static string ViewDoesntBelongToLayout { get { return resourceManager.GetString("ViewDoesntBelongToLayout"); } }
        internal static string XmlFileSchemaNotValid { get { return resourceManager.GetString("XmlFileSchemaNotValid"); } }
    }
}
