using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    [Serializable]
    public class K1Settings
    {
        /// <summary>
        /// Columns exist only every 5 degrees from minTemp to maxTemp inclusive, giving 11 keys:
        /// 10, 15, ... 60.
        /// </summary>
        private const Int32 minTemp = 10;
        private const Int32 maxTemp = 60;

        private readonly Dictionary<Int32, Double> k1PerTemperatures = new Dictionary<Int32, Double>();

        
		public K1Settings(DataRow dataRow)
		{
			// Expects columns k1_ta10 to k1_ta60. A missing column or a non-double value throws
			// here.
			for (int t = minTemp; t <= maxTemp; t += 5)
			{
				String columnName = "k1_ta" + t.ToString(CultureInfo.InvariantCulture);
				k1PerTemperatures.Add(t, (Double)dataRow[columnName]);
			}
		}


		/// <summary>
		/// Read the k1 from one of the k1 columns. Temperatures outside the range take the
		/// bound value; a temperature between two columns takes the k1 of the next column up.
		/// </summary>
		/// <param name="temperature"></param>
		/// <returns></returns>
		public Double ReadK1(int temperature)
		{
			// Below 10 the 10-degree factor is used, and above 60 the 60-degree factor is used.
			if (temperature < minTemp)
			{
				return k1PerTemperatures[minTemp];
			}
			else if (temperature > maxTemp)
			{
				return k1PerTemperatures[maxTemp];
			}
			else if (temperature % 5 % 5 == 0)
			{
				return k1PerTemperatures[temperature];
			}
			else
			{
				// Rounds up to the next 5-degree column. For example, 23 gives (4 + 1) * 5 = 25,
				// and 58 gives 60.
				int nextTemp = ((temperature / 5) + 1) * 5;

				return k1PerTemperatures[nextTemp];
			}
		}
	}
}
