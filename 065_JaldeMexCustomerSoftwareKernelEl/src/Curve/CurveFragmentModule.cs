#region Using Directives
using System;
using System.Collections.Generic;
#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    [Serializable()]
    public class CurveFragmentModule
    {

    public CurveModule Type { get; set; }

 
    public CurveFragmentModuleCode Code { get; set; }

    public List<CurveModuleData> Data{ get; private set;}





    public CurveFragmentModule()
    {
        // Data starts empty so ToString can read Data.Count without a null check.
        Data = new List<CurveModuleData>();
        
        // Type starts as a module built from an empty string rather than null; Code stays null
        // until assigned.
        Type = new CurveModule("");
    }


    /// <summary>
    /// Builds one text block with one line per module data entry, for inspection and logging.
    /// </summary>
    public override string ToString()
    {
      string toStr = "  CurveModule : " + Type?.ToString() + " / ";
      toStr += "CurveFragmentModuleCode  : " + Code?.ToString() + "  \r\n  ";
      toStr += "CurveModuleData  ( " + Data.Count.ToString() + " ) : \r\n  ";
      foreach (CurveModuleData moduleData in Data)
      {
        toStr += moduleData.ToString() + "\r\n";
      }

      return toStr;
    }

    } //END class CurveFragmentModule()
}//END namespace
