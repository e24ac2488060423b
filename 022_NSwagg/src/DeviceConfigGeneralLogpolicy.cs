using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace NSwagg
{
#pragma warning disable  // Disable all warnings

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DeviceConfigGeneralLogpolicy
    {
        [System.Runtime.Serialization.EnumMember(Value = @"drop")]
        Drop = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"accept")]
        Accept = 1,
    }
}
