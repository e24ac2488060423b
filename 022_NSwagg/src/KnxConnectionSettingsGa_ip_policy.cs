namespace NSwagg
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum KnxConnectionSettingsGa_ip_policy
    {
        [System.Runtime.Serialization.EnumMember(Value = @"drop")]
        Drop = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"accept")]
        Accept = 1,
    }
}
