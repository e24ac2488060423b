using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Printing;
using JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Resources;
using System;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet
{
    static class PrintHelper
    {
        public static FixedDocument GetFixedDocument(
            FrameworkElement toPrint,
            PrintDialog printDialog,
            DrawingBrush zallanexLogo,
            Brush labelBrush,
            FontFamily labelFontFamily)
        {
            var capabilities = printDialog.PrintQueue.GetPrintCapabilities(printDialog.PrintTicket);
            var size = new Size(printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);

            // Each band is the imageable area minus 20 wide and minus 140 high. This leaves room
            // below for the 110-high logo row and the 30 top margin of the canvas.
            Size visualSize = new Size(capabilities.PageImageableArea.ExtentWidth - 20, capabilities.PageImageableArea.ExtentHeight - 140);
            var fixedDoc = new FixedDocument();
            fixedDoc.DocumentPaginator.PageSize = size;
            // DesiredSize is used as it stands, so the element must already be measured. If it is
            // not, the height is 0 and no pages are produced.
            Size descSize = toPrint.DesiredSize;
            // Each pass shows the next band of the element. Content 2500 high with bands 900 high
            // yields three pages, starting at 0, 900 and 1800.
            for (double y = 0; y < descSize.Height; y += visualSize.Height)
            {
                // Every page has its own brush over the same element, and the Viewbox selects
                // which band of it is shown.
                VisualBrush vb = new VisualBrush(toPrint);
                vb.Stretch = Stretch.UniformToFill;  // Sets the stretch type.
                vb.AlignmentX = AlignmentX.Left;     // Sets the horizontal alignment.
                vb.AlignmentY = AlignmentY.Top;      // Sets the vertical alignment.
                vb.ViewboxUnits = BrushMappingMode.Absolute;  // Sets the units for the Viewbox property.
                vb.TileMode = TileMode.None; // Sets the tiling behavior.
                // The viewbox is absolute, so y and the band size are in the element's own units.
                vb.Viewbox = new Rect(0, y, visualSize.Width, visualSize.Height);  // Sets the size and placement of the brush image.            

                var pageContent = new System.Windows.Documents.PageContent();
                var page = new FixedPage();
                ((IAddChild)pageContent).AddChild(page);
                fixedDoc.Pages.Add(pageContent);
                page.Width = size.Width;
                page.Height = size.Height;

                var canvas = new Canvas() { Margin = new Thickness(0, 30, 0, 0) };
                // The canvas is placed at the printer's imageable origin so the band is not
                // clipped by the margins the printer cannot print.
                FixedPage.SetLeft(canvas, capabilities.PageImageableArea.OriginWidth);
                FixedPage.SetTop(canvas, capabilities.PageImageableArea.OriginHeight);
                canvas.Width = visualSize.Width;
                canvas.Height = visualSize.Height;
                canvas.Background = vb;

                Grid pageGrid = new Grid();
                pageGrid.RowDefinitions.Add(new RowDefinition());
                pageGrid.RowDefinitions.Add(new RowDefinition());
                pageGrid.RowDefinitions[1].Height = new GridLength(110);
                pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
                pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
                pageGrid.ColumnDefinitions[0].Width = new GridLength(727);
                pageGrid.ColumnDefinitions[1].Width = new GridLength(25);

                canvas.SetValue(Grid.RowProperty, 0);

                Border border = new Border()
                {
                    Margin = new Thickness(0, 0, 32, 10),
                    Width = 140,
                    Height = 90,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Background = zallanexLogo
                };

                border.SetValue(Grid.RowProperty, 1);

                StackPanel stackPanel = new StackPanel()
                {
                    Orientation = Orientation.Horizontal
                };

                TransformGroup transformGroup = new TransformGroup();
                stackPanel.RenderTransform = transformGroup;
                stackPanel.RenderTransformOrigin = new Point(0.5, 0.5);

                Label label = new Label()
                {
                    Margin = new Thickness(3, 0, 0, -12),
                    VerticalAlignment = VerticalAlignment.Bottom,
                    Content = string.Format(CultureInfo.CurrentUICulture, ProductSheetResource.lblCopyright, DateTime.Now.Year),
                    Foreground = labelBrush,
                    FontFamily = labelFontFamily
                };

                // The label is turned a quarter turn counter-clockwise so it reads upward along
                // the narrow right column.
                RotateTransform rotateTransform = new RotateTransform { Angle = -90 };
                TransformGroup transformGroup2 = new TransformGroup();
                transformGroup2.Children.Add(rotateTransform);
                label.RenderTransform = transformGroup2;
                stackPanel.SetValue(Grid.ColumnProperty, 1);
                stackPanel.Children.Add(label);

                pageGrid.Children.Add(canvas);
                pageGrid.Children.Add(border);
                pageGrid.Children.Add(stackPanel);
                page.Children.Add(pageGrid);
            }

            return fixedDoc;
        }
    }
}
