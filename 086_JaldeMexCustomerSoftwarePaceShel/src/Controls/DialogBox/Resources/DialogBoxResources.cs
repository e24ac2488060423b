using System.Globalization;
using System.Resources;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.Resources
{
    /// <summary>
    /// The button captions of the message dialog box, looked up in the current UI culture.
    /// </summary>
    public static class DialogBoxResources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager(
            "JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.Resources.DialogBoxResources",
            typeof(DialogBoxResources).Assembly);

        public static CultureInfo Culture { get; set; }

        public static string btnOk { get { return resourceManager.GetString("btnOk", Culture); } }

        public static string btnCancel { get { return resourceManager.GetString("btnCancel", Culture); } }

        public static string btnYes { get { return resourceManager.GetString("btnYes", Culture); } }

        public static string btnNo { get { return resourceManager.GetString("btnNo", Culture); } }

        public static string btnYesToAll { get { return resourceManager.GetString("btnYesToAll", Culture); } }

        public static string btnNoToAll { get { return resourceManager.GetString("btnNoToAll", Culture); } }

        public static string btnClose { get { return resourceManager.GetString("btnClose", Culture); } }
    }
}
