using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
using DataTable = System.Data.DataTable;
using FontWeights = System.Windows.FontWeights;
using Path = System.IO.Path;
using Point = System.Windows.Point;
using Timer = System.Timers.Timer;
using Window = System.Windows.Window;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Controls
{
    public partial class UploadDownloadCurveInfo : UserControl
    {
        #region DLL imports

        /// <summary>
        /// Makes specified window the foreground window.
        /// </summary>
        /// <param name="hWnd">Handle of the thread's foreground window.</param>
        /// <returns>If the window is brought to the foreground, the return value is true.
        /// If the window was not brought to the foreground, the return value is false.</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Sets the show state of a window.
        /// </summary>
        /// <param name="hWnd">Handle of the window.</param>
        /// <param name="nCmdShow">Show state of the window.</param>
        /// <returns>If the window was previously visible, the return value is true.
        /// If the window was previously hidden, the return value is false.</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Determines if a window is minimized.
        /// </summary>
        /// <param name="hWnd">Handle of the window.</param>
        /// <returns>If the window is minimized, the return value is true.
        /// If the window is not iconic, the return value is false</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);
        #endregion

        #region Attribute

        /// <summary>
        /// A flag indicating if the curves belong to a medium voltage transformer.
        /// </summary>
        private bool _mvCurve;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UploadDownloadCurveInfo"/> class.
        /// </summary>
        public UploadDownloadCurveInfo(bool mvCurve)
        {
            // Chooses which set of presenter dictionaries an upload writes to: medium-voltage ones
            // when true, low-voltage ones otherwise.
            _mvCurve = mvCurve;
            this.InitializeComponent();
        }
        
        #endregion

        #region Event functions

        /// <summary>
        /// Downloads excel file as a template.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The System.Windows.RoutedEventArgs.</param>
        private void Download_Template(object sender, RoutedEventArgs e)
        {
            // CodeBase is a URI, so this directory keeps a "file:\" prefix; FileIsBeingUsed strips
            // it before touching the disk, while Excel is handed the prefixed form.
            var startupPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
            var isocountryName = ElectricalResourcesResources.Instance.RegulationAreaSetting;
            // The template is looked up per regulation area, one folder level above the assembly
            // directory.
            var filePath = Path.Combine(startupPath, "..\\param\\" + isocountryName + "\\HMIresources\\TransformerCurveTemplate.xls");
            
            try
            {
                // True here means the template could be opened for reading. That leads to a fresh
                // Excel instance opening it. False means the file is locked, taken as already open
                // in Excel, so that window is brought forward instead.
                var isFileInUse = this.FileIsBeingUsed(filePath);
                if (isFileInUse)
                {
                    // Excel is created late-bound from its CLSID, so a machine without Excel
                    // throws here and ends in the "Excel component missing" message.
                    var excelApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                    excelApp.Visible = true;
                    Microsoft.Office.Interop.Excel.Application dynamic = excelApp;
                    object isReadExcelCompleted = System.Type.Missing;
                    // ReadOnly is false, while IgnoreReadOnlyRecommended and Editable are true, so
                    // the template opens as an editable workbook for the user to fill in.
                    dynamic.Workbooks.Open(filePath, isReadExcelCompleted, false, isReadExcelCompleted, isReadExcelCompleted, isReadExcelCompleted, true, isReadExcelCompleted, isReadExcelCompleted, true, isReadExcelCompleted, isReadExcelCompleted, isReadExcelCompleted, isReadExcelCompleted, isReadExcelCompleted);
                }
                else
                {
                    // With no Excel process running, the index below throws and the catch shows
                    // the "Excel component missing" message.
                    var process = System.Diagnostics.Process.GetProcessesByName("EXCEL");
                    var handle = process[0].MainWindowHandle;
                    foreach (var p in process)
                    {
                        // The first Excel window is the fallback. A later window whose title names
                        // the template wins, and among several matches the last one is used.
                        if (p.MainWindowTitle.Contains("TransformerCurveTemplate"))
                        {
                            handle = p.MainWindowHandle;
                        }
                    }
                    // 9 == SW_RESTORE 
                    if (IsIconic(handle))
                    {
                        ShowWindowAsync(handle, 9);
                    }
                    SetForegroundWindow(handle);
                }
            }
            catch (IOException)
            {
                // The template file or its folder does not exist.
                var messageLocalizer = ElectricalTopologyResources.Instance.Dictionary;
                var message = new LocalizedMessage("Message.WrongInputFile.Error", messageLocalizer) { Criticity = MessageCriticity.Error };
                MessagesNotifier.Instance.Notify(MessageBehavior.Default, message);
            }
            catch (Exception)
            {
                // Every other failure in this handler, including a missing Excel process or a path
                // without the URI prefix, is reported as a missing Excel component.
                var messageLocalizer = ElectricalTopologyResources.Instance.Dictionary;
                var message = new LocalizedMessage("Message.ExcelComponentMissing.Information", messageLocalizer) { Criticity = MessageCriticity.Information };
                MessagesNotifier.Instance.Notify(MessageBehavior.Default, message);
            }
            Window window = Window.GetWindow(this);
            // Dropping Topmost lets the Excel window appear above this dialog.
            window.Topmost = false;
        }

        /// <summary>
        /// Determines whether the specified excel file can be opened for reading.
        /// </summary>
        /// <param name="excelPath">The excel path.</param>
        /// <returns>
        ///   <c>true</c> if the specified excel file can be opened; otherwise, <c>false</c>.
        /// </returns>
        private bool FileIsBeingUsed(string excelPath)
        {
            try
            {
                // Splitting on the URI prefix and taking element 1 needs the prefix to be present.
                // Without it this throws IndexOutOfRangeException, which is not caught here and
                // reaches the caller's catch. The stream is opened only to probe access and is
                // disposed at once.
                FileStream file = File.Open(Regex.Split(excelPath, "file:\\\\")[1], FileMode.Open, FileAccess.Read);
                file.Dispose();
                return true;
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            catch (DirectoryNotFoundException)
            {
                throw;
            }
            catch (IOException)
            {
                // Only IOException, such as a sharing violation while Excel holds the file, maps
                // to false.
                return false;
            }
        }

        /// <summary>
        /// Uploads excel file and updates all curve points.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/>.</param>
        private void Upload_Template(object sender, RoutedEventArgs e)
        {
            try
            {
                // Keys 0, 1 and 2 hold the utility, damage and inrush points, read from the first,
                // second and third sheets.
                var readExcel = this.ExcelReader();
                var utilityCurvePoints = readExcel[0];
                var damageCurvePoints = readExcel[1];
                var inrushCurvePoints = readExcel[2];

                // The points are stored before the success message. Any exception from reading or
                // storing skips both the message and the reselection.
                if (this._mvCurve)
                {
                    UpdateMvCurvePointsDictionary(utilityCurvePoints, damageCurvePoints, inrushCurvePoints);
                }
                else
                {
                    UpdateLvCurvePointsDictionary(utilityCurvePoints, damageCurvePoints, inrushCurvePoints);
                }

                IMessageLocalizer localizer = ElectricalTopologyResources.Instance.Dictionary;
                LocalizedMessage message = new LocalizedMessage(
                    "Message.UploadSuccesful.Information",
                    localizer)
                    { Criticity = MessageCriticity.Information };
                MessagesNotifier.Instance.Notify(MessageBehavior.Default, message);

                // Only the first component whose Id matches the current transformer is selected.
                // If none matches, an empty collection is passed.
                var currentDevice = new Collection<Guid>();
                foreach (ElectricalNetworkComponent isCorrectLv in GUIController.CurrentElectricalNetwork.OrderedElectricalNetworkComponents)
                {
                    if (isCorrectLv.Id == SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid)
                    {
                        currentDevice.Add(isCorrectLv.ElectricalComponent.Id);
                        break;
                    }
                }               
                // The component is reselected after the dictionaries change, presumably so the
                // view reads the new curves.
                Session.GuiController.SelectObjects(currentDevice, null, null);
            }
            catch (Exception)
            {
                IMessageLocalizer localizer = ElectricalTopologyResources.Instance.Dictionary;
                LocalizedMessage message = new LocalizedMessage(
                    "Message.WrongInputFile.Error",
                    localizer)
                    { Criticity = MessageCriticity.Error };
                MessagesNotifier.Instance.Notify(MessageBehavior.Default, message);
            }
            // The dialog closes whether the upload succeeded or failed.
            Window window = Window.GetWindow(this);

            if (window != null)
            {
                window.Close();
            }
        }

        #endregion

        #region Private functions
         /// <summary>
        /// Updates the LV curve points.
        /// </summary>
        /// <param name="utilityCurvePoints">The utility curve points.</param>
        /// <param name="damageCurvePoints">The damage curve points.</param>
        /// /// <param name="inrushCurvePoints">The inrush curve points.</param>
        private static void UpdateLvCurvePointsDictionary(Collection<Point> utilityCurvePoints, Collection<Point> damageCurvePoints, Collection<Point> inrushCurvePoints)
        {
            // Only the utility dictionary is tested for the key, so the three dictionaries must
            // hold the same keys. If damage or inrush already has the key when utility does not,
            // Add throws.
            if (SE_WPF_ModuleProtectionCurvePresenter.UtilityCurvePointsDictionary.ContainsKey(SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid))
            {
                // The collections are stored by reference and replace any earlier curves for this
                // transformer.
                SE_WPF_ModuleProtectionCurvePresenter.UtilityCurvePointsDictionary[SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid] = utilityCurvePoints;
                SE_WPF_ModuleProtectionCurvePresenter.DamageCurvePointsDictionary[SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid] = damageCurvePoints;
                SE_WPF_ModuleProtectionCurvePresenter.InrushCurvePointsDictionary[SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid] = inrushCurvePoints;
            }
            else
            {
                SE_WPF_ModuleProtectionCurvePresenter.UtilityCurvePointsDictionary.Add(SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid, utilityCurvePoints);
                SE_WPF_ModuleProtectionCurvePresenter.DamageCurvePointsDictionary.Add(SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid, damageCurvePoints);
                SE_WPF_ModuleProtectionCurvePresenter.InrushCurvePointsDictionary.Add(SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid, inrushCurvePoints);
            }
        }

        /// <summary>
        /// Updates the MV curve points.
        /// </summary>
        /// <param name="utilityCurvePoints">The utility curve points.</param>
        /// <param name="damageCurvePoints">The damage curve points.</param>
        /// /// <param name="inrushCurvePoints">The inrush curve points.</param>
        private static void UpdateMvCurvePointsDictionary(Collection<Point> utilityCurvePoints, Collection<Point> damageCurvePoints, Collection<Point> inrushCurvePoints)
        {
            // The same key rule applies to the three MV dictionaries: only the utility one is
            // tested.
            if (SE_WPF_ModuleProtectionCurvePresenter.MvUtilityCurvePointsDictionary.ContainsKey(SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid))
            {
                SE_WPF_ModuleProtectionCurvePresenter.MvUtilityCurvePointsDictionary[SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid] = utilityCurvePoints;
                SE_WPF_ModuleProtectionCurvePresenter.MvDamageCurvePointsDictionary[SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid] = damageCurvePoints;
                SE_WPF_ModuleProtectionCurvePresenter.MvInrushCurvePointsDictionary[SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid] = inrushCurvePoints;
            }
            else
            {
                SE_WPF_ModuleProtectionCurvePresenter.MvUtilityCurvePointsDictionary.Add(SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid, utilityCurvePoints);
                SE_WPF_ModuleProtectionCurvePresenter.MvDamageCurvePointsDictionary.Add(SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid, damageCurvePoints);
                SE_WPF_ModuleProtectionCurvePresenter.MvInrushCurvePointsDictionary.Add(SE_WPF_ModuleProtectionCurvePresenter.CurrentTransformerGuid, inrushCurvePoints);
            }
        }

        /// <summary>
        /// Reads the data of the specified excel file.
        /// </summary>
        /// <returns>A list of point.</returns>
        private Dictionary<int, Collection<Point>> ExcelReader()
        {
            // Returns all three collections. A sheet with no valid rows yields an empty collection
            // rather than a missing key.
            var returndictionary = new Dictionary<int, Collection<Point>>();
            var utilitypointscollection = new Collection<Point>();
            var damagepointscollection = new Collection<Point>();
            var inrushpointscollection = new Collection<Point>();

            Microsoft.Office.Interop.Excel.Application excelApp = null;
            Workbook workbook = null;
            Worksheet worksheet = null;
            Worksheet worksheet2 = null;
            Worksheet worksheet3 = null;
            Range range = null;
            Range range2 = null;
            Range range3 = null;

            try
            {
                // The path comes straight from the text box, so a typed path works as well as a
                // browsed one. An empty or wrong path makes Open throw.
                string path = this.FileNameTextBox.Text;
                excelApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                workbook = excelApp.Workbooks.Open(path, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value);

                // Sheets is 1-based. A workbook with fewer than three sheets throws here and the
                // upload reports a wrong input file.
                worksheet = (Worksheet)workbook.Sheets[1];
                range = worksheet.UsedRange;

                worksheet2 = (Worksheet)workbook.Sheets[2];
                range2 = worksheet2.UsedRange;

                worksheet3 = (Worksheet)workbook.Sheets[3];
                range3 = worksheet3.UsedRange;
                
                // Row 1 is a header. Cells indexes are relative to UsedRange, so data must start
                // in column A for columns 1 and 2 to be the X and Y values. For example, a used
                // range B1:C5 would read columns B and C.
                for (var rCnt = 2; rCnt <= range.Rows.Count; rCnt++)
                {
                    var col2 = range.Cells[rCnt, 1] as Range;
                    // Rows with an empty X or Y cell are skipped. A text cell makes the double
                    // cast throw and fails the whole upload.
                    if (col2 != null && col2.Value2 != null)
                    {
                        var col3 = range.Cells[rCnt, 2] as Range;
                        if (col3 != null && col3.Value2 != null)
                        {
                            // Points keep sheet row order; nothing sorts them or removes
                            // duplicates.
                            Point upointToAdd = new Point((double)col2.Value2, (double)col3.Value2);
                            utilitypointscollection.Add(upointToAdd);
                        }
                    }
                }

                for (var rCnt2 = 2; rCnt2 <= range2.Rows.Count; rCnt2++)
                {
                    var col2 = range2.Cells[rCnt2, 1] as Range;
                    if (col2 != null && col2.Value2 != null)
                    {
                        var col3 = range2.Cells[rCnt2, 2] as Range;
                        if (col3 != null && col3.Value2 != null)
                        {
                            Point dpointToAdd = new Point((double)col2.Value2, (double)col3.Value2);
                            damagepointscollection.Add(dpointToAdd);
                        }
                    }
                }

                for (var rCnt3 = 2; rCnt3 <= range3.Rows.Count; rCnt3++)
                {
                    var col2 = range3.Cells[rCnt3, 1] as Range;
                    if (col2 != null && col2.Value2 != null)
                    {
                        var col3 = range3.Cells[rCnt3, 2] as Range;
                        if (col3 != null && col3.Value2 != null)
                        {
                            Point dpointToAdd = new Point((double)col2.Value2, (double)col3.Value2);
                            inrushpointscollection.Add(dpointToAdd);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Collecting first lets finalizers release stray runtime callable wrappers, such
                // as intermediate Cells ranges, before the explicit releases below.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                // Everything is released and set to null before rethrowing. When the finally block
                // runs next, it then finds only nulls and does not release or quit twice.
                if (range != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                    range = null;
                }

                if (worksheet != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                    worksheet = null;
                }

                if (range2 != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range2);
                    range2 = null;
                }

                if (worksheet2 != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet2);
                    worksheet2 = null;
                }

                if (range3 != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range3);
                    range3 = null;
                }

                if (worksheet3 != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet3);
                    worksheet3 = null;
                }

                // The workbook is closed before the application quits so Excel does not linger.
                // The Close arguments are left missing, so saving follows Excel's defaults.
                if (workbook != null)
                {
                    ((_Workbook)workbook).Close(Missing.Value, Missing.Value, Missing.Value);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                    workbook = null;
                }

                if (excelApp != null)
                {
                    excelApp.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
                    excelApp = null;
                }

                // The rethrow keeps the original exception for Upload_Template, which turns it
                // into the wrong-input-file message.
                throw;
            }
            finally
            {
                // On success this is the only cleanup path. It must end with Quit and a release of
                // the application, or an EXCEL process stays alive.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                if (range != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                    range = null;
                }

                if (worksheet != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                    worksheet = null;
                }

                if (range2 != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range2);
                    range2 = null;
                }

                if (worksheet2 != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet2);
                    worksheet2 = null;
                }

                if (range3 != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range3);
                    range3 = null;
                }

                if (worksheet3 != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet3);
                    worksheet3 = null;
                }

                if (workbook != null)
                {
                    ((_Workbook)workbook).Close(Missing.Value, Missing.Value, Missing.Value);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                    workbook = null;
                }

                if (excelApp != null)
                {
                    excelApp.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
                    excelApp = null;
                }
            }

            // The collections are filled before cleanup and only packaged here, after Excel has
            // been released.
            returndictionary.Add(0, utilitypointscollection);
            returndictionary.Add(1, damagepointscollection);
            returndictionary.Add(2, inrushpointscollection);

            return returndictionary;
        }
     
        /// <summary>
        /// Browse file.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The System.Windows.RoutedEventArgs.</param>
        private void BrowseButton_OnClick(object sender, RoutedEventArgs e)
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = ".xls";
            // Both .xls and .xlsx are offered. The reader relies only on sheet order and columns,
            // not the format.
            dlg.Filter = "Excel documents (.xls)|*.xls|(.xlsx)|*.xlsx"; // Filter files by extension
            var result = dlg.ShowDialog();
            if (result == true)
            {
              var nameFile = dlg.FileName;
              this.FileNameTextBox.Text = nameFile;
            }
        }
        #endregion

    }
}
