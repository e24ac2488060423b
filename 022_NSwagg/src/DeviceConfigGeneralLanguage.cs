using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace NSwagg
{
#pragma warning disable  // Disable all warnings

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DeviceConfigGeneralLanguage
    {
        [System.Runtime.Serialization.EnumMember(Value = @"bulgarian")]
        Bulgarian = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"chinese")]
        Chinese = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"czech")]
        Czech = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"danish")]
        Danish = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"dutch")]
        Dutch = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"english")]
        English = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"french")]
        French = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"german")]
        German = 7,
        [System.Runtime.Serialization.EnumMember(Value = @"greek")]
        Greek = 8,
        [System.Runtime.Serialization.EnumMember(Value = @"hungarian")]
        Hungarian = 9,
        [System.Runtime.Serialization.EnumMember(Value = @"italian")]
        Italian = 10,
        [System.Runtime.Serialization.EnumMember(Value = @"polish")]
        Polish = 11,
        [System.Runtime.Serialization.EnumMember(Value = @"portuguese")]
        Portuguese = 12,
        [System.Runtime.Serialization.EnumMember(Value = @"russian")]
        Russian = 13,
        [System.Runtime.Serialization.EnumMember(Value = @"spanish")]
        Spanish = 14,
        [System.Runtime.Serialization.EnumMember(Value = @"swedish")]
        Swedish = 15,
        [System.Runtime.Serialization.EnumMember(Value = @"turkish")]
        Turkish = 16,
    }
}
