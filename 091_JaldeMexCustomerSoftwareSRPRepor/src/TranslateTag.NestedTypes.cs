using System.Security.Permissions;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
   public partial class TranslateTag: IdqsFoundations.DataModelAccessor.IDataReferenceResolver
   {
      #region Constants

      /// <summary>
      /// Holds the text parts of a low-voltage cable description for the report, kept as strings so
      /// values can be placed into tags as they are.
      /// </summary>
      private class CableSummary
      {
         public string phaseconductorCSA { get; set; }
         public string insulation { get; set; }
         public string phaseConductor { get; set; }
      }

      /// <summary>
      /// Medium-voltage cables carry only a cross-section and a phase conductor, so this summary is
      /// narrower than the low-voltage one.
      /// </summary>
      private class MVCableSummary
      {
         public string Csa { get; set; }
         public string phaseConductor { get; set; }
      }

      private enum CustomTags
      {
         /// <summary>
         /// Zero value, so a default or unmatched tag stays distinct from every real tag.
         /// </summary>
         Undefined,
         Discrimination,
         ProtectionCurveTitle,
         ProtectionIb,
         ProtectionIkMaxName,
         ProtectionIkMax,
         ProtectionIkminName,
         ProtectionIkmin,
         /// <summary>
         /// Kept apart from the value tag so a report can test for presence before printing a value
         /// that may not exist.
         /// </summary>
         ProtectionIfPresent,
         ProtectionIfName,
         ProtectionIf,
         DownstreamName,
         DownstreamRange,
         DownstreamDesignation,
         DownstreamRating,
         DownstreamTUDesignation,
         DownstreamTURating,
         DownstreamIr,
         DownstreamTr,
         DownstreamIsd,
         DownstreamTsd,
         DownstreamIi,
         UpstreamName,
         UpstreamRange,
         UpstreamDesignation,
         UpstreamRating,
         UpstreamTUDesignation,
         UpstreamTURating,
         UpstreamIr,
         UpstreamTr,
         UpstreamIsd,
         UpstreamTsd,
         UpstreamIi,
         ProtectedCableName,
         CableCurveTitle,
         CableKKSSPhase,
         CableKKSSNeutral,
         CableKKSSPe,
         CableIz,
         DDRCurveTitle,
         DDRDiscrimination,
         DownstreamDDRName,
         DownstreamDDRDesignation,
         DownstreamDDRClass,
         DownstreamDDRSensitivity,
         DownstreamDDRTempo,
         DownstreamDDRBreaktime,
         UpstreamDDRName,
         UpstreamDDRDesignation,
         UpstreamDDRClass,
         UpstreamDDRSensitivity,
         UpstreamDDRTempo,
         UpstreamDDRBreaktime
      }

      /// <summary>
      /// Picks which short-circuit current, minimum or maximum, a tag refers to.
      /// </summary>
      private enum IkSymbol
      {
         Min,
         Max
      }

      #endregion Constants
   }

}
