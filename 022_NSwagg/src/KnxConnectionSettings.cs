using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace NSwagg
{
    [GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class KnxConnectionSettings
    {
        [JsonProperty("ga_tp_policy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public KnxConnectionSettingsGa_tp_policy? Ga_tp_policy { get; set; }

        [JsonProperty("ia_tp_list", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> Ia_tp_list { get; set; }

        [JsonProperty("ga_tp_list", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> Ga_tp_list { get; set; }

        [JsonProperty("ga_ip_list", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> Ga_ip_list { get; set; }

        [JsonProperty("ia_ip_policy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public KnxConnectionSettingsIa_ip_policy? Ia_ip_policy { get; set; }

        [JsonProperty("knxip", Required = Required.AllowNull)]
        public bool Knxip { get; set; }

        [JsonProperty("ia_ip_list", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> Ia_ip_list { get; set; }

        [JsonProperty("ia_tp_policy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public KnxConnectionSettingsIa_tp_policy? Ia_tp_policy { get; set; }

        [JsonProperty("tpuarts_ack", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Tpuarts_ack { get; set; }

        [JsonProperty("mcast", Required = Required.AllowNull)]
        [Required(AllowEmptyStrings = true)]
        public string Mcast { get; set; }

        [JsonProperty("ga_ip_policy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public KnxConnectionSettingsGa_ip_policy? Ga_ip_policy { get; set; }

        [JsonProperty("cpath", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Cpath { get; set; }

        [JsonProperty("eibaddr", Required = Required.AllowNull)]
        [Required(AllowEmptyStrings = true)]
        public string Eibaddr { get; set; }

        [JsonProperty("cmode", Required = Required.AllowNull)]
        [Required(AllowEmptyStrings = true)]
        [JsonConverter(typeof(StringEnumConverter))]
        public KnxConnectionSettingsCmode Cmode { get; set; }

        [JsonProperty("ttl", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [Range(1, 100)]
        public int? Ttl { get; set; } = 1;

        [JsonProperty("filter_int", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Filter_int { get; set; } = false;

        [JsonProperty("queuesize", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [Range(1, 1024)]
        public int? Queuesize { get; set; } = 100;

        [JsonProperty("filter_tun", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Filter_tun { get; set; } = false;
    }
}
