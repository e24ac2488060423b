using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram;

using Syncfusion.Windows.Forms.Diagram;
using System.Drawing.Drawing2D;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    public partial class SyncfusionSymbolCreator : ISimpleComponentCreator, IComplexeComponentCreator
    {
      
       #region Constantes
        
        private static string FakeBackgroundName = "FakeBackground";
      
        #endregion        

        #region Style initializer        
        /// <summary>
        /// Builds one line style per feed state; only the colour differs, with width 2 and clipped
        /// mitre joins for both, so energised and de-energised lines differ only in colour.
        /// </summary>
        private static Dictionary<VisualFeedTypeOfTypes, LineStyle> initLineStyles()
        {
            Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles = new Dictionary<VisualFeedTypeOfTypes, LineStyle>();
            LineStyle feedLineStyle = new LineStyle { LineColor = FeedColor, LineWidth = 2, LineJoin = LineJoin.MiterClipped };
            // Dictionary.Add throws on a duplicate key, so each feed state may be added only once.
            lineStyles.Add(VisualFeedTypeOfTypes.Feed, feedLineStyle);
            LineStyle unfeedLineStyle = new LineStyle { LineColor = UnfeedColor, LineWidth = 2, LineJoin = LineJoin.MiterClipped };
            lineStyles.Add(VisualFeedTypeOfTypes.Unfeed, unfeedLineStyle);
            return lineStyles;
        }

        /// <summary>
        /// Both feed states get the same fully transparent fill, so fill never tells energised from
        /// de-energised parts; the hatch style has no visible effect while Type is Solid.
        /// </summary>
        private static Dictionary<VisualFeedTypeOfTypes, FillStyle> initFillStyles()
        {
            Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles = new Dictionary<VisualFeedTypeOfTypes, FillStyle>();
            FillStyle feedFillStyle = new FillStyle { Color = Color.Transparent, Type = FillStyleType.Solid, HatchBrushStyle = HatchStyle.DiagonalCross, ForeColor = Color.Transparent };
            fillStyles.Add(VisualFeedTypeOfTypes.Feed, feedFillStyle);
            FillStyle unfeedFillStyle = new FillStyle { Color = Color.Transparent, Type = FillStyleType.Solid, HatchBrushStyle = HatchStyle.DiagonalCross, ForeColor = Color.Transparent };
            fillStyles.Add(VisualFeedTypeOfTypes.Unfeed, unfeedFillStyle);                
            return fillStyles;
        }
        #endregion Style initializer

        #region Champs


        // Couleur de réseau alimenté/non alimenté (fond)
        private static Color FeedColor = Color.Black;
        private static Color UnfeedColor = Color.Blue;

        /// <summary>
        /// Static field initializers run in textual order, so FeedColor and UnfeedColor must stay
        /// declared above these two fields; otherwise the styles would be built with an empty
        /// Color.
        /// </summary>
        private static Dictionary<VisualFeedTypeOfTypes, LineStyle> defaultLineStyles = initLineStyles();
        private static Dictionary<VisualFeedTypeOfTypes, FillStyle> defaultFillStyles = initFillStyles();
        #endregion Champs


    }
}
