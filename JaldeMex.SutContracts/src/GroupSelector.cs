namespace JaldeMex.SutContracts
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Selects the usage group of one product: product code, product version and group name.
    /// </summary>
    [DataContract]
    public sealed class GroupSelector
    {
        public GroupSelector()
        {
        }

        public GroupSelector(Guid productCode, string productVersion, string groupName)
        {
            this.ProductCode = productCode;
            this.ProductVersion = productVersion;
            this.GroupName = groupName;
        }

        [DataMember]
        public Guid ProductCode { get; set; }

        [DataMember]
        public string ProductVersion { get; set; }

        [DataMember]
        public string GroupName { get; set; }

        /// <summary>
        /// A value can only be stored under a product code, a product version and a group name.
        /// </summary>
        public bool IsValidForSetMethods()
        {
            return this.ProductCode != Guid.Empty
                && !string.IsNullOrEmpty(this.ProductVersion)
                && !string.IsNullOrEmpty(this.GroupName);
        }
    }
}
