/*
 * Exception for failed method-of-installation lookups, with static factories that build a message
 * from the state that led to the failure. One factory walks a chain of dependent-property nodes,
 * and the other reads four properties of a cable's installation method.
 */
using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{
    [Serializable]
    public class MoiParsingException : Exception
    {
        public MoiParsingException()
        {
        }

        public MoiParsingException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public MoiParsingException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Deserialization constructor that goes with the [Serializable] attribute.
        /// </summary>
        protected MoiParsingException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }

        public static MoiParsingException GetImpossibleToFindNodeException(DependentPropertyNode node)
        {
            return new MoiParsingException("Impossible to find entry for : " + GetParentValueMessage(node));
        }

        /// <summary>
        /// Walks from the given node up through Parent to the root, so the changed node's entry
        /// comes first. Each entry gives the property name, its read value and its applicability,
        /// and ends with " |&gt; ". A null node gives an empty string.
        /// </summary>
        private static string GetParentValueMessage(DependentPropertyNode changedNode)
        {
            string result = string.Empty;
            DependentPropertyNode node = changedNode;
            while (node != null)
            {
                result += node.DependentProperty.PropertyName + " value: " + node.DependentProperty.Property.ReadValue() + "(applicable=" + (node.DependentProperty.Property.IsApplicable ? "true" : "false") + ") |> ";
                node = node.Parent;
            }

            return result;
        }

        internal static MoiParsingException GetImpossibleToFindDescriptionException(CableMethodOfInstallation ownerMethodOfInstallation)
        {
            // The four "label : value" pieces are joined with no separator between them.
            return new MoiParsingException(
                "Impossible to find description for method of installation: " +
                GetPropertyMessage(ownerMethodOfInstallation.OwnerCable.LiveConductorType) +
                GetPropertyMessage(ownerMethodOfInstallation.SubInstallationSystem) +
                GetPropertyMessage(ownerMethodOfInstallation.InstallationMethodNumber) +
                GetPropertyMessage(ownerMethodOfInstallation.ReferenceMethod)
               );
        }

        private static string GetPropertyMessage(ElectricalEquipment.ElectricalProperties.ElectricalProperty electricalProperty)
        {
            return electricalProperty.ShortLabel + " : " + electricalProperty.ReadValue();
        }
    }
}
