namespace JaldeMex.SutService
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using JaldeMex.SutContracts;
    using JaldeMex.RenravelDataCollectorBrick;
    using JaldeMex.SoftwareUpdate;
    using log4net;

    /// <summary>
    /// Class containing the data to be used by the service engine.
    /// </summary>
    public sealed class DataInfo
    {
        /// <summary>
        /// Last archive time.
        /// </summary>
        private DateTime lastArchiveTime;

        /// <summary>
        /// Schema version.
        /// </summary>
        private string schemaVersion;

        /// <summary>
        /// Group info.
        /// </summary>
        private List<GroupInfo> groupInfo;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DataInfo()
        {
        }

        /// <summary>
        /// Gets or sets the last archive time.
        /// </summary>
        public DateTime _LastArchiveTime
        {
            // A DataInfo that never had this set reports DateTime.MinValue.
            get { return this.lastArchiveTime; }
            set { this.lastArchiveTime = value; }
        }

        /// <summary>
        /// Gets or sets the schema version.
        /// </summary>
        public string _SchemaVersion
        {
            // Kept as plain text; no check or conversion is made here.
            get { return this.schemaVersion; }
            set { this.schemaVersion = value; }
        }

        /// <summary>
        /// Gets or sets the group info.
        /// </summary>
        public List<GroupInfo> _GroupInfos
        {
            // The constructor does not create this list, so it is null until assigned and readers
            // must allow for that.
            get { return this.groupInfo; }
            set { this.groupInfo = value; }
        }
    }
}
