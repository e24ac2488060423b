using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    public sealed class LVSwitchBoardSearch
    {
        /// <summary>
        /// Built eagerly, so the first access to the type queries the database and subscribes to
        /// database changes.
        /// </summary>
        private static LVSwitchBoardSearch singletonItem = new LVSwitchBoardSearch();

        private LVSwitchBoardSearch()
        {
            this.Ranges = LVSwitchBoardRange.Creator();

            // Removing the handler before adding it keeps only one subscription.
            RuntimeDatabaseManager.KernelManager.DatabaseOpened -= RegulationAreaChanged;
            RuntimeDatabaseManager.KernelManager.DatabaseOpened += RegulationAreaChanged;
        }

        public static LVSwitchBoardSearch Instance
        {
            get
            {
                return singletonItem;
            }
        }

        public List<LVSwitchBoardRange> Ranges { get; private set; }

        /// <summary>
        /// Replaces the whole list rather than editing it, so a list a caller already holds keeps
        /// the old database's ranges.
        /// </summary>
        private void RegulationAreaChanged(object source, EventArgs e)
        {
            this.Ranges = LVSwitchBoardRange.Creator();
        }
    }

    /// <summary>
    /// A switchboard range with its protection indices and busbar ratings, built only through
    /// Creator.
    /// </summary>
    public class LVSwitchBoardRange
    {
        /// <summary>
        /// Expects a row of a table that belongs to a DataSet also holding the "SwitchBoardIpIk"
        /// and "SwitchBoardBusbarRating" tables; DbId must be set before the child lists are
        /// filtered on it.
        /// </summary>
        private LVSwitchBoardRange(DataRow rowRange)
        {
            this.DbId = (int)rowRange["SBRangeId"];
            this.Name = (string)rowRange["Range"];
            this.Icw = (int)rowRange["Icw"];
            this.IsMultiplePowerSupplyAllowed = (bool)rowRange["MultiplePowerSupplyAllowed"];
            this.IsPFCModuleAllowed = (bool)rowRange["PFCModuleAllowed"];
            this.IsLVLVTransformerAllowed = (bool)rowRange["LVLVTransformerAllowed"];
            this.IsMainSwitchBoardAllowed = (bool)rowRange["MainSwitchBoard"];
            this.IsBTSConnectionAllowed = (bool)rowRange["BTSConnectionAllowed"];

            LoadIpIkValues(rowRange.Table.DataSet.Tables["SwitchBoardIpIk"]);
            LoadBusbarRatings(rowRange.Table.DataSet.Tables["SwitchBoardBusbarRating"]);
        }

        /// <summary>
        /// Runs three queries and puts the results into one DataSet so each range can reach its
        /// child tables; the list follows range name order.
        /// </summary>
        public static List<LVSwitchBoardRange> Creator()
        {
            string sbRangeQuery = "SELECT SBRangeId, Range, Icw, MultiplePowerSupplyAllowed, PFCModuleAllowed, LVLVTransformerAllowed, MainSwitchBoard, BTSConnectionAllowed FROM SwitchBoardRange ORDER BY Range";
            DataTable dataRange = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sbRangeQuery, new List<System.Data.IDbDataParameter>());
            // The table names must match the names the constructor looks up.
            dataRange.TableName = "SwitchBoardRange";

            string sbIpIkQuery = "SELECT SBRangeId, IP, IK, StandardIP FROM SwitchBoardIpIk ORDER BY SBRangeId, IP";
            DataTable dataIpIk = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sbIpIkQuery, new List<System.Data.IDbDataParameter>());
            dataIpIk.TableName = "SwitchBoardIpIk";

            string sbBusbarRating = "SELECT SBRangeId, BusbarDescription, BusbarRating, IbWithStandardIp, IbWithGreaterIp FROM SwitchBoardBusbarRating ORDER BY SBRangeId";
            DataTable dataBusbarRating = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(sbBusbarRating, new List<System.Data.IDbDataParameter>());
            dataBusbarRating.TableName = "SwitchBoardBusbarRating";

            DataSet datasetRange = new DataSet();
            // Invariant culture keeps string comparison and sorting within the DataSet the same on
            // every machine.
            datasetRange.Locale = System.Globalization.CultureInfo.InvariantCulture;
            datasetRange.Tables.Add(dataRange);
            datasetRange.Tables.Add(dataIpIk);
            datasetRange.Tables.Add(dataBusbarRating);
            List<LVSwitchBoardRange> ret = new List<LVSwitchBoardRange>();
            foreach (DataRow item in datasetRange.Tables["SwitchBoardRange"].Rows)
            {
                LVSwitchBoardRange row = new LVSwitchBoardRange(item);
                ret.Add(row);
            }

            return ret;
        }

        /// <summary>
        /// Scans the whole table for each range, so the entries keep the query order (by IP), and a
        /// range with no matching rows gets an empty list.
        /// </summary>
        private void LoadIpIkValues(DataTable ipIkTable)
        {
            this.IpIkList = new List<SwitchBoardIPIK>();
            foreach (DataRow rowIpIk in ipIkTable.Rows)
            {
                if ((int)rowIpIk["SBRangeId"] == this.DbId)
                {
                    SwitchBoardIPIK item = new SwitchBoardIPIK();
                    item.IP = (string)rowIpIk["IP"];
                    item.IK = (string)rowIpIk["IK"];
                    item.IsStandardIP = (bool)rowIpIk["StandardIP"];
                    this.IpIkList.Add(item);
                }
            }
        }

        /// <summary>
        /// A range with no matching busbar rows gets an empty list.
        /// </summary>
        private void LoadBusbarRatings(DataTable busbarRatingTable)
        {
            this.BusbarRatingList = new List<BusbarRating>();
            foreach (DataRow row in busbarRatingTable.Rows)
            {
                if ((int)row["SBRangeId"] == this.DbId)
                {
                    BusbarRating busbarRating = new BusbarRating();
                    busbarRating.BusbarDescription = (string)row["BusbarDescription"];
                    busbarRating.Rating = (int)row["BusbarRating"];
                    busbarRating.IbWithStandardIp = (int)row["IbWithStandardIp"];
                    busbarRating.IbWithGreaterIp = (int)row["IbWithGreaterIp"];
                    this.BusbarRatingList.Add(busbarRating);
                }
            }
        }

        public int DbId { get; private set; }
        public string Name { get; private set; }
        public int Icw { get; private set; }
        public bool IsMultiplePowerSupplyAllowed { get; private set; }
        public bool IsPFCModuleAllowed { get; private set; }
        public bool IsLVLVTransformerAllowed { get; private set; }
        public bool IsMainSwitchBoardAllowed { get; private set; }
        public bool IsBTSConnectionAllowed { get; private set; }

        public List<SwitchBoardIPIK> IpIkList { get; private set; }
        public List<BusbarRating> BusbarRatingList { get; private set; }
    }

    /// <summary>
    /// Value type with equality over all three fields; strings compare with the current culture.
    /// </summary>
    public struct SwitchBoardIPIK
    {
        public bool IsStandardIP { get; set; }

        public string IP { get; set; }

        public string IK { get; set; }

        public override int GetHashCode()
        {
            // XOR of field hashes; two values that differ only by swapping IP and IK hash alike,
            // which equality still tells apart.
            return this.IsStandardIP.GetHashCode() ^ (this.IP == null ? 0 : this.IP.GetHashCode()) ^ (this.IK == null ? 0 : this.IK.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (!(obj is SwitchBoardIPIK))
            {
                return false;
            }

            SwitchBoardIPIK arg = (SwitchBoardIPIK)obj;
            return arg.IsStandardIP == this.IsStandardIP && string.Equals(arg.IP, this.IP, StringComparison.CurrentCulture) && string.Equals(arg.IK, this.IK, StringComparison.CurrentCulture);
        }

        public static bool operator ==(SwitchBoardIPIK sb1, SwitchBoardIPIK sb2)
        {
            return sb1.Equals(sb2);
        }

        public static bool operator !=(SwitchBoardIPIK sb1, SwitchBoardIPIK sb2)
        {
            return !sb1.Equals(sb2);
        }

        /// <summary>
        /// Returns the default value: false and null strings.
        /// </summary>
        public static SwitchBoardIPIK Empty()
        {
            return new SwitchBoardIPIK();
        }
    }

    /// <summary>
    /// Value type with equality over all four fields.
    /// </summary>
    public struct BusbarRating
    {
        public int Rating { get; set; }

        public string BusbarDescription { get; set; }

        public int IbWithStandardIp { get; set; }

        public int IbWithGreaterIp { get; set; }

        public override int GetHashCode()
        {
            return this.Rating.GetHashCode() ^ this.IbWithStandardIp.GetHashCode() ^ this.IbWithGreaterIp.GetHashCode() ^ (this.BusbarDescription == null ? 0 : this.BusbarDescription.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (!(obj is BusbarRating))
            {
                return false;
            }

            BusbarRating arg = (BusbarRating)obj;
            return arg.Rating == this.Rating && arg.IbWithStandardIp == this.IbWithStandardIp && arg.IbWithGreaterIp == this.IbWithGreaterIp && string.Equals(arg.BusbarDescription, this.BusbarDescription, StringComparison.CurrentCulture);
        }

        public static bool operator ==(BusbarRating bus1, BusbarRating bus2)
        {
            return bus1.Equals(bus2);
        }

        public static bool operator !=(BusbarRating bus1, BusbarRating bus2)
        {
            return !bus1.Equals(bus2);
        }

        /// <summary>
        /// Returns the default value: zero ratings and a null description.
        /// </summary>
        public static BusbarRating Empty()
        {
            return new BusbarRating();
        }
    }
}
