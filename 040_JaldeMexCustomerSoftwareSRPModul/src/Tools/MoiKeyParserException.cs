using System;
using System.Text;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Tools
{
    [Serializable]
    public class MoiKeyParserException : Exception
    {
        public MoiKeyParserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected MoiKeyParserException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc)
            : base(si, sc)
        {
        }

        public MoiKeyParserException(string message) : base(message)
        {

        }

        public MoiKeyParserException()
        {
        }

        /// <summary>
        /// Builds a message listing every property the parser compares, one per line, so the
        /// unmatched combination can be looked up in the mapping file.
        /// </summary>
        internal static MoiKeyParserException NoDrawingMoiFoundException(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation.CableMethodOfInstallation ownerMethodOfInstallation)
        {
            var builder = new StringBuilder();
            builder.AppendLine("No drawing found for this method of installation:");
            // The order follows the parser's comparison order, with the trefoil/flat arrangement
            // added only for the standards that compare it.
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.OwnerCable.LiveConductorType));
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.Situation));
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.InstallationSystem));
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.SubInstallationSystem));
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.ArrangementTouchingCircuit));
            // A method of installation can match at most one of these two types, so the
            // arrangement line is added at most once for a given object.
            var franceMoi = ownerMethodOfInstallation as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation.CableMethodOfInstallation;
            if (franceMoi != null)
            {
                builder.AppendLine(GetPropertyMessage(franceMoi.ConductorArrangementTrefoilOrFlat));
            }
            var iecMoi = ownerMethodOfInstallation as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation.CableMethodOfInstallation;
            if (iecMoi != null)
            {
                builder.AppendLine(GetPropertyMessage(iecMoi.ConductorArrangementTrefoilOrFlat));
            }
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.AdditionalTouchingCircuitsNumberOf));
            return new MoiKeyParserException(builder.ToString());
        }

        /// <summary>
        /// Same property listing as the no-match message, followed by how many rows matched.
        /// </summary>
        internal static MoiKeyParserException MultiDrawingMoiFoundException(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation.CableMethodOfInstallation ownerMethodOfInstallation, int count)
        {
            var builder = new StringBuilder();
            builder.AppendLine("More than one drawing found for method of installation:");
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.OwnerCable.LiveConductorType));
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.Situation));
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.InstallationSystem));
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.SubInstallationSystem));
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.ArrangementTouchingCircuit));
            var franceMoi = ownerMethodOfInstallation as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation.CableMethodOfInstallation;
            if (franceMoi != null)
            {
                builder.AppendLine(GetPropertyMessage(franceMoi.ConductorArrangementTrefoilOrFlat));
            }
            var iecMoi = ownerMethodOfInstallation as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation.CableMethodOfInstallation;
            if (iecMoi != null)
            {
                builder.AppendLine(GetPropertyMessage(iecMoi.ConductorArrangementTrefoilOrFlat));
            }
           
            builder.AppendLine(GetPropertyMessage(ownerMethodOfInstallation.AdditionalTouchingCircuitsNumberOf));
            builder.Append("Number of results : ");
            // The count is formatted with the current culture, so the message text depends on the
            // user's locale.
            builder.AppendLine(count.ToString(System.Globalization.CultureInfo.CurrentCulture));
            return new MoiKeyParserException(builder.ToString());
        }

        private static string GetPropertyMessage(ElectricalProperty electricalProperty)
        {
            var value = string.Empty;
            // A null value prints as an empty string after the label instead of throwing.
            if (electricalProperty.ReadValue() != null)
            {
                value = electricalProperty.ReadValue().ToString();
            }
            return electricalProperty.ShortLabel + " : " + value;
        }
    }

}
