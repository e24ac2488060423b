using JaldeMex.CustomerSoftware.SRP.Report.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Web;
using System.Windows;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
   #region Utilities

   #region Delegates

   /// <summary>
   /// Delegate to invoke when report generation is complete.
   /// </summary>
   /// <param name="memoryStream"></param>
   public delegate void BuildComplete( System.IO.MemoryStream memoryStream );

   #endregion

   #region Enumerations

   public enum ReportType
   {
      Full,
      Main,
      Part,
   }

   /// <summary>
   /// Values are written in capitals, unlike the other enums; renaming them would break any code or
   /// stored text matched by name.
   /// </summary>
   public enum ReportGenerationStatus
   {
      DONE,
      CANCELED,
      IGNORED,
      TODO,
      DOING,
      Selected,
      NotSelected,
      InProgress,
      Running,
      Finished,
      Success,
      Warning,
      Error,
      Canceled
   }

   /// <summary>
   /// Data types that you can request from a component
   /// </summary>
   public enum ComponentDataTypes
   {
      /// <summary>
      /// Each value names one kind of data a caller can ask a component for; appending at the end
      /// keeps the numeric values of existing entries unchanged.
      /// </summary>
      Electrical,
      Solution,
      DisplaySolution,
      ExploitationModeDisplaySolution,
      RcdDisplaySolution,
      ModularContactorDisplaySolution,
      ThermalRelayDisplaySolution,
      SoftStarterDisplaySolution,
      ContactorDisplaySolution,
      NetCableFromList,
      ComponentCalculation,
      ProtectionCouple,
      ExploitationMode,
      ExploitationComponentCalculation,
      ExploitationComponentCalculationDownStreamConnection,
      ExploitationComponentCalculationUpStreamConnection,
      ComponentCalculationUpStreamConnection,
      ComponentCalculationDownStreamConnection,
      ExploitationElectricalComponent,
      /// <summary>
      /// Device and limit come as separate requests, for both plain and RCD upstream protection.
      /// </summary>
      UpStreamDevice,
      UpStreamLimit,
      UpStreamRCDDevice,
      UpStreamRCDLimit
   }

   #endregion
   #region Interfaces

   /// <summary>
   /// Sub-elements are returned keyed by a long identifier, grouped by the requested sub-element
   /// type.
   /// </summary>
   public interface ISRPReportElement
   {
      Dictionary<long, ISRPReportElement> GetSubReportElement( string subElementType );
      string MainType { get; }
   }

   #endregion

   #endregion
}
