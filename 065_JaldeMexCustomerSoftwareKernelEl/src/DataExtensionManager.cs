namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    using System.Collections.Generic;
    using System.Data;
    using System.Text;

    /// <summary>
    /// Helpers over query data.
    /// </summary>
    public static class DataExtensionManager
    {
        /// <summary>
        /// Builds a key from the names and values of a query's parameters, in their order.
        /// </summary>
        /// <param name="parameters">the query parameters</param>
        /// <returns>The key, such as [a=1][b=]; empty for no parameters</returns>
        public static string BuildUniqueKey(IEnumerable<IDbDataParameter> parameters)
        {
            StringBuilder key = new StringBuilder();
            if (parameters != null)
            {
                foreach (IDbDataParameter parameter in parameters)
                {
                    key.Append("[").Append(parameter.ParameterName).Append("=").Append(System.Convert.ToString(parameter.Value, System.Globalization.CultureInfo.InvariantCulture)).Append("]");
                }
            }

            return key.ToString();
        }
    }
}
