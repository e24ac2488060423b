using System;
using System.Collections.Generic;
using System.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Component Runtime Database
    /// </summary>
    public sealed class ComponentRuntimeDatabase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentRuntimeDatabase" /> class.
        /// </summary>
        private ComponentRuntimeDatabase()
        {
        }

        /// <summary>
        /// Gets the object array to string.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <returns>String</returns>
        public static string ObjectArrayToString(object[] array)
        {
            // Every element is followed by a separator, the last one included: { 1, "a" } gives
            // "1;a;", and an empty array gives an empty string. A null element throws when
            // ToString is called on it.
            string temp = string.Empty;
            foreach (object o in array)
            {
                temp += o.ToString();
                temp += ";";
            }
            return temp;
        }

        /// <summary>
        /// Converts data table to string list.
        /// </summary>
        /// <param name="theDataTable">The data table.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>List of string</returns>
        public static List<string> ConvertDatableToStringList(DataTable theDataTable, string columnName)
        {
            return AddDatableToStringList(theDataTable, columnName, new List<string>());
        }

        /// <summary>
        /// Adds the datable to string list.
        /// </summary>
        /// <param name="theDataTable">The data table.</param>
        /// <param name="theColumnName">Name of the column.</param>
        /// <param name="theRangesList">The ranges list.</param>
        /// <returns>List of string</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static List<string> AddDatableToStringList(DataTable theDataTable, string theColumnName, List<string> theRangesList)
        {
            if (theColumnName == null)
            {
                throw new ArgumentNullException("theColumnName");
            }

            if (theRangesList == null)
            {
                throw new ArgumentNullException("theRangesList");
            }

            // A missing column throws ArgumentOutOfRangeException rather than returning the list
            // unchanged.
            if (theDataTable.Columns.Contains(theColumnName) == false)
            {
                throw new ArgumentOutOfRangeException("columnName [" + theColumnName + "]");
            }

            int ordinal = theDataTable.Columns[theColumnName].Ordinal;

            foreach (DataRow row in theDataTable.Rows)
            {
                // A value is appended only if it is not already in the list. First-seen order is
                // kept, and any entries already in theRangesList stay first. A DBNull cell adds an
                // empty string. The caller's list is filled in place and returned.
                if (!theRangesList.Contains(row[ordinal].ToString())) theRangesList.Add(row[ordinal].ToString());
            }

            return theRangesList;
        }

        /// <summary>
        /// Converts the neutral phase ratio to database.
        /// </summary>
        /// <param name="theNeutralPhaseRatioEnum">The neutral phase ratio enum.</param>
        /// <returns>Database neutral type</returns>
        public static DatabaseNeutralTypeEnumeration ConvertNeutralPhaseRatioToDatabase(NeutralPhaseRatioEnum theNeutralPhaseRatioEnum)
        {
            // The names do not line up: NeutralPhaseRatioEnum.None maps to Normal, while Zero and
            // any unlisted value map to DatabaseNeutralTypeEnumeration.None.
            switch (theNeutralPhaseRatioEnum)
            {
                case NeutralPhaseRatioEnum.None:
                    {
                        return DatabaseNeutralTypeEnumeration.Normal;
                    }

                case NeutralPhaseRatioEnum.Half:
                    {
                        return DatabaseNeutralTypeEnumeration.Reduced;
                    }

                case NeutralPhaseRatioEnum.Double:
                    {
                        return DatabaseNeutralTypeEnumeration.Oversized;
                    }

                case NeutralPhaseRatioEnum.Zero:
                    {
                        return DatabaseNeutralTypeEnumeration.None;
                    }

                default:
                    {
                        return DatabaseNeutralTypeEnumeration.None;
                    }
            }
        }
    }
}
