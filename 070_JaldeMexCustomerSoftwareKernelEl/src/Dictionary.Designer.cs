namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity {

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class Dictionary {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal Dictionary() {
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
        get {
            if ((resourceMan == null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.Dictionary", typeof(Dictionary).Assembly);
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
    
    internal static string Discrimination_NonApplicable {
        get {
            return ResourceManager.GetString("Discrimination.NonApplicable", resourceCulture);
        }
    }
    
    internal static string Discrimination_None {
        get {
            return ResourceManager.GetString("Discrimination.None", resourceCulture);
        }
    }
    
    internal static string Discrimination_Total {
        get {
            return ResourceManager.GetString("Discrimination.Total", resourceCulture);
        }
    }
}
}
