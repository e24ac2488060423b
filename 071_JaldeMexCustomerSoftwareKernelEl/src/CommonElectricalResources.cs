using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.NCover;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// see http://stackoverflow.com/questions/1115402/automatically-discovering-properties-of-objects-after-serialization
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotSerializedHandlerAttribute : Attribute
    {
    }

    public sealed class RegulationAreaConst
    {
        #region Constants

        public const string InternationalIec = "InternationalIec";
        public const string EuropeCenelec = "EuropeCenelec";
        public const string FranceNfc = "FranceNfc";
        public const string BelgiumNfc = "BelgiumNfc";
        public const string PortugalIec = "PortugalIec";
        public const string BrazilCenelec = "BrazilCenelec";
        public const string SpainCenelec = "SpainCenelec";
        public const string NetherlandsNen = "NetherlandsNen";
        public const string AustraliaCenelec = "AustraliaCenelec";

        #endregion

        private RegulationAreaConst()
        {
        }

        /// <summary>
        /// Lists every public constant string of this class by reflection, so adding a new
        /// regulation area constant here makes it appear without other changes.
        /// </summary>
        public static List<string> FindRegulationAreaConsts()
        {
            FieldInfo[] fields = typeof(RegulationAreaConst).GetFields(BindingFlags.Static | BindingFlags.Public);
            List<string>  regulationAreaConsts = new List<string>();
            foreach (var field in fields)
            {
                // Literal and not init-only selects const fields only; static readonly fields
                // would be skipped.
                if (field.IsLiteral && !field.IsInitOnly)
                {
                    string regulation = field.GetValue(null) as string;
                    // Null or empty constants are left out of the returned list.
                    if (!string.IsNullOrEmpty(regulation))
                    {
                        regulationAreaConsts.Add(regulation);
                    }
                }
            }
            return regulationAreaConsts;
        }
    }
}
