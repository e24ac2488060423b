namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleTaskSelector.View.Resources {
    using System.Reflection;


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SE_WPF_ModuleTaskSelectorViewResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SE_WPF_ModuleTaskSelectorViewResource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleTaskSelector.View.Resources.SE_WPF_ModuleTaskSelectorViewResource", typeof(SE_WPF_ModuleTaskSelectorViewResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string TaskSelector_LeaveReportMessageContent {
            get {
                return ResourceManager.GetString("TaskSelector_LeaveReportMessageContent", resourceCulture);
            }
        }

        internal static string TaskSelector_LeaveReportMessageInstruction {
            get {
                return ResourceManager.GetString("TaskSelector_LeaveReportMessageInstruction", resourceCulture);
            }
        }

        internal static string TaskSelector_LeaveReportMessageOk {
            get {
                return ResourceManager.GetString("TaskSelector_LeaveReportMessageOk", resourceCulture);
            }
        }

        internal static string TaskSelector_LeaveReportMessageTitle {
            get {
                return ResourceManager.GetString("TaskSelector_LeaveReportMessageTitle", resourceCulture);
            }
        }

        internal static string TaskSelector_ReportMessageContent {
            get {
                return ResourceManager.GetString("TaskSelector_ReportMessageContent", resourceCulture);
            }
        }

        internal static string TaskSelector_ReportMessageInstruction {
            get {
                return ResourceManager.GetString("TaskSelector_ReportMessageInstruction", resourceCulture);
            }
        }

        internal static string TaskSelector_ReportMessageNo {
            get {
                return ResourceManager.GetString("TaskSelector_ReportMessageNo", resourceCulture);
            }
        }

        internal static string TaskSelector_ReportMessageTitle {
            get {
                return ResourceManager.GetString("TaskSelector_ReportMessageTitle", resourceCulture);
            }
        }

        internal static string TaskSelector_ReportMessageYes {
            get {
                return ResourceManager.GetString("TaskSelector_ReportMessageYes", resourceCulture);
            }
        }
    }
}
