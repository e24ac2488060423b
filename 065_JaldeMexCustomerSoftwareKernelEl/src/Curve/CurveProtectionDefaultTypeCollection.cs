using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// A list wrapper whose list is created once in the constructor and never replaced.
    /// </summary>
    [Serializable]
    public class CurveProtectionDefaultTypeCollection
    {
        private List<CurveProtectionDefaultType> protectionCollection;

        public CurveProtectionDefaultTypeCollection()
        {
            this.protectionCollection = new List<CurveProtectionDefaultType>();
        }

        public List<CurveProtectionDefaultType> Protections
        {
            get
            {
                return this.protectionCollection;
            }
        }
    }
}
