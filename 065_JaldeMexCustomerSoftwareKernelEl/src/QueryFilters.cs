using System;
using System.Collections.Generic;
using System.Data;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
    /// <summary>
    /// A filter text with its parameters; both start empty rather than null, so callers can add to
    /// them at once.
    /// </summary>
    public class QueryFilters
    {
        public string Filter { get; set; }

        public List<IDbDataParameter> Parameters { get; set; }

        public QueryFilters()
        {
            this.Filter = System.String.Empty;
            this.Parameters = new List<IDbDataParameter>();
        }
    }
}
