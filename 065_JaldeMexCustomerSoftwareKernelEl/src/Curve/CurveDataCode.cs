using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Wraps a data code string that is set only through the constructor.
    /// </summary>
    [Serializable]
    public class CurveDataCode
    {
        public string DataCode { get; private set; }

        public CurveDataCode(string code)
        {
            this.DataCode = code;
        }
    }
}
