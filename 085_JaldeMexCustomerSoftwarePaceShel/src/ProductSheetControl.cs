using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using SEProductSheetResource = JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Resources.ProductSheetResource;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet
{
    /// <summary>
    /// Represents a product sheet that allows the visualization of complementary information.
    /// </summary>
    [TemplatePart(Name = GridViewPartName, Type = typeof(Grid))]
    [TemplatePart(Name = CopyrightLabelPartName, Type = typeof(Label))]
    public class ProductSheetControl : Control
    {
        #region Fields
        private const string CopyrightLabelPartName = "PART_Copyright";
        private const string GridViewPartName = "PART_GridView";
        private readonly DrawingBrush logo;
        private readonly Brush textColorBrush;
        private readonly FontFamily textFontFamily;
        private Label copyrightLabel;

        private Grid gridView;
        #endregion

        #region Commands
        public static readonly RoutedCommand PrintCommand;
        public static readonly RoutedCommand HyperlinkCommand;
        #endregion
        #region Constructors
        static ProductSheetControl()
        {
            PrintCommand = new RoutedCommand("PrintCommand", typeof(ProductSheetControl));
            HyperlinkCommand = new RoutedCommand("HyperlinkCommand", typeof (ProductSheetControl));
            // Makes the control look up its default style keyed by its own type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProductSheetControl), new FrameworkPropertyMetadata(typeof(ProductSheetControl)));
            // Class bindings apply to every instance, so the Print and Hyperlink commands work
            // without per-instance setup.
            CommandManager.RegisterClassCommandBinding(typeof(ProductSheetControl), new CommandBinding(PrintCommand, PrintCommandExecute));
            CommandManager.RegisterClassCommandBinding(typeof(ProductSheetControl), new CommandBinding(HyperlinkCommand, HyperlinkCommandExecute ));
        }


        public ProductSheetControl()
        {
            // These resources must be reachable from the control at construction; FindResource
            // throws if a key is missing, and a wrong type leaves the field null.
            logo = FindResource("SEShapeZallanexLogo") as DrawingBrush;
            textColorBrush = FindResource("SEColor_TextBlack") as Brush;
            textFontFamily = FindResource("SETextFont") as FontFamily;
            // ApplicationCommands.Print routes to the same handler as PrintCommand.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Print, PrintCommandExecute));
        }

        #endregion

        #region Overridden methods
        /// <summary>
        /// Both template parts are required; a template without either one fails here instead of
        /// later during printing.
        /// </summary>
        public override void OnApplyTemplate()
        {
            this.copyrightLabel = this.Template.FindName(CopyrightLabelPartName, this) as Label;
            if (this.copyrightLabel == null)
            {
                throw new InvalidOperationException("Cannot find PART_Copyright");
            }
            this.gridView = this.Template.FindName(GridViewPartName, this) as Grid;
            if (this.gridView == null)
            {
                throw new InvalidOperationException("Cannot find PART_GridView");
            }
        }
        #endregion

        /// <summary>
        /// Prints the command execute.
        /// </summary>
        /// <param name="d">The dependency object where event handler is attached.</param>
        /// <param name="e">The <see cref="ExecutedRoutedEventArgs" /> instance containing the event data.</param>
        private static void PrintCommandExecute(object d, ExecutedRoutedEventArgs e)
        {
            var productSheet = d as ProductSheetControl;
            if (productSheet != null)
            {
                var detail = productSheet.copyrightLabel;
                var position = productSheet.gridView;

                var printDlg = new PrintDialog();
                // ShowDialog returns null, false or true; only a confirmed dialog prints.
                if (printDlg.ShowDialog().Value)
                {
                    detail.Visibility = Visibility.Hidden;
                    try
                    {
                        // Any failure building or printing the document is reported to the user
                        // instead of propagating out of the command.
                        var fd = PrintHelper.GetFixedDocument(position, printDlg, productSheet.logo, productSheet.textColorBrush, productSheet.textFontFamily);
                        printDlg.PrintDocument(fd.DocumentPaginator, string.Empty);
                    }
                    catch (Exception)
                    {
                        var message = SEProductSheetResource.PrintErrorUserFriendlyMessage;
                        MessageDialogBox.ShowDialog(SEProductSheetResource.PrintErrorCaption,
                                                    message,
                                                    DialogIcon.Error,
                                                    DialogButtons.Ok);
                    }
                    finally
                    {
                        // Restores the label whether or not printing succeeded.
                        detail.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers", MessageId = "0#", Justification = "This method is a command handler."), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#")]
        private static void HyperlinkCommandExecute(object d, ExecutedRoutedEventArgs e)
        {
            // The command parameter must be an ExternalLinkViewModel; any other parameter is
            // ignored.
            var external = e.Parameter as ExternalLinkViewModel;
            if (external != null)
            {
                // Opens DisplayedUrl rather than LinkUrl.
                var url = external.DisplayedUrl;
                System.Diagnostics.Process.Start("IExplore.exe", url.ToString());
            }
        }
    }
}
