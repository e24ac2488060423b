using JaldeMex.Omega.AppPreferences.Resources;
using System.Collections.Generic;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// Shared instances for the two group-address schemes. The label comes from resources, so it is
    /// the text in the culture active when the class is first used.
    /// </summary>
    public sealed class GroupAddressScheme
    {
        //use by default when scheme is null
        public static readonly GroupAddressScheme Incremental = new GroupAddressScheme(GroupAddressSchemeEnum.Incremental, Resources_Preferences.txtGrpAddrRuleIncremental);
        public static readonly GroupAddressScheme Structured = new GroupAddressScheme(GroupAddressSchemeEnum.Structured, Resources_Preferences.txtGrpAddrRuleStructured);

        private const string incremental = "Incremental";
        private const string structured = "Structured Scheme";

        private readonly string label;
        private readonly GroupAddressSchemeEnum scheme;

        public GroupAddressScheme(GroupAddressSchemeEnum scheme, string label)
        {
            this.label = label;
            this.scheme = scheme;
        }

        public override string ToString()
        {
            return label;
        }

        public GroupAddressSchemeEnum ToEnum()
        {
            return scheme;
        }

        public static List<GroupAddressScheme> GetGroupAddressSchemes()
        {
            return new List<GroupAddressScheme> { Incremental, Structured };
        }

        /// <summary>
        /// Takes either the enum or a stored string. Only the exact, case-sensitive text
        /// "Structured Scheme" gives Structured. Any other string, null or other type gives
        /// Incremental, so "Structured" alone maps to Incremental.
        /// </summary>
        public static GroupAddressScheme GetGroupAddressSchemeFromEnum(object value)
        {
            GroupAddressSchemeEnum _scheme;
            if (value is GroupAddressSchemeEnum scheme)
                _scheme = scheme;
            else
                _scheme = (value as string) == structured ? GroupAddressSchemeEnum.Structured : GroupAddressSchemeEnum.Incremental;

            switch (_scheme)
            {
                case GroupAddressSchemeEnum.Incremental:
                    return Incremental;
                case GroupAddressSchemeEnum.Structured:
                    return Structured;
                // Enum values other than the two known ones fall back to Incremental.
                default:
                    return Incremental;
            }
        }
    }
}
