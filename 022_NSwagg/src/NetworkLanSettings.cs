using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace NSwagg
{
    [GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class NetworkLanSettings
    {
        [JsonProperty("dhcp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Dhcp { get; set; }

        [JsonProperty("ip", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Ip { get; set; }

        [JsonProperty("netmask", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Netmask { get; set; }

        [JsonProperty("gateway", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Gateway { get; set; }
    }
}
