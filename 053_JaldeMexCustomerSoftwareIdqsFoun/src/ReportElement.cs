using System.IO;
using Aspose.Words;
using Aspose.Words.Drawing;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using System.Drawing;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Represents an abstract template for MS Word
    /// </summary>
    public class ReportElement : AbstractReportElement, IReportElement
    {
        #region Constructor

        public ReportElement(IGlobalObject<string> name, IGlobalObject<FileInfo> globalFileInfo)
            :base(name, globalFileInfo)
        {
            

            // Opens the default template and reads page settings from its first section only;
            // later sections are ignored.
            if (globalFileInfo.Default != null)
            { 
                Document doc = new Document(globalFileInfo.Default.ToString());

                if (doc.Sections.Count>0)
                {
                 Section sec = doc.Sections[0];
                
                 this.DocumentSettings = new DocumentSettings();

                    switch (sec.PageSetup.Orientation)
                    {
                        case Orientation.Landscape:
                            this.DocumentSettings.PageOrientation = PageOrientation.Landscape;
                            break;
                        case Orientation.Portrait:
                            this.DocumentSettings.PageOrientation = PageOrientation.Portrait;
                            break;
                        // Any orientation other than Landscape or Portrait falls back to Portrait.
                        default:
                            this.DocumentSettings.PageOrientation = PageOrientation.Portrait;
                            break;
                    }
                 
                 // Margins are copied as Word reports them, in points, replacing the 71-point
                 // defaults.
                 this.DocumentSettings.PageMargins = new PageMargins();
                 this.DocumentSettings.PageMargins.Bottom = sec.PageSetup.BottomMargin;
                 this.DocumentSettings.PageMargins.Left = sec.PageSetup.LeftMargin;
                 this.DocumentSettings.PageMargins.Right = sec.PageSetup.RightMargin;
                 this.DocumentSettings.PageMargins.Top = sec.PageSetup.TopMargin;

                 //get page backGround
                 NodeCollection shapeCol = sec.GetChildNodes(NodeType.Shape, true, true);
                 if (shapeCol.Count > 0)
                 { 
                   Image previousImg = null;
                   // Every shape in the section, headers and footers included, is checked; when
                   // several match, the last one wins.
                   foreach (Shape item in shapeCol)
                   {
                       // Only images placed behind the text with no wrapping count as the page
                       // background.
                       if (item.BehindText
                           && item.WrapType == WrapType.None
                           && item.ShapeType == ShapeType.Image)
                       {
                           MemoryStream ms = new MemoryStream(item.ImageData.ImageBytes);
                           Image img = Image.FromStream(ms);
                           if (previousImg != null)
                           {
                               previousImg.Dispose();
                           }
                           previousImg = img;
                           this.DocumentSettings.PageBackground = img;
                       }
                   }
                 }
                }                
            }
        }
        #endregion
    }




}
