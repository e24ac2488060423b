using System;
using System.Data;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
	/// <summary>
	/// Represent a BTS designation
	/// </summary>
	[Serializable]
	public class BtsDesignation
	{
		/// <summary>
		/// Gets or sets the designation.
		/// </summary>
		/// <value>The designation.</value>
		public string Designation { get; set;}
		/// <summary>
		/// Gets or sets the order.
		/// </summary>
		/// <value>The order.</value>
		public int Order { get; set;}

		/// <summary>
		/// Initializes a new instance of the <see cref="BtsDesignation"/> class.
		/// </summary>
		/// <param name="dataRow">The data row.</param>
		public BtsDesignation(DataRow dataRow)
		{
			// The row must contain the Designation and DesignationOrder columns, or the indexer
			// throws.
			UpdateFromDataRow(dataRow);
		}

		/// <summary>
		/// Updates from data row.
		/// </summary>
		/// <param name="dataRow">The data row.</param>
		void UpdateFromDataRow(DataRow dataRow)
		{
            // A missing designation becomes string.Empty and a missing order becomes 1.
		    Designation = dataRow["Designation"] == System.DBNull.Value ? string.Empty : dataRow["Designation"].ToString();
            // A non-numeric order value throws FormatException from Convert.ToInt32.
            Order = dataRow["DesignationOrder"] == System.DBNull.Value ? 1 : Convert.ToInt32(dataRow["DesignationOrder"],
            CultureInfo.InvariantCulture);
		}
	}
}
