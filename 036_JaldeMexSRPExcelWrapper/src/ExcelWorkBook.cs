using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace JaldeMex.SRP.ExcelWrapper
{
    /// <summary>
    /// Wraps one workbook and keeps a name-keyed map of its sheets, which must stay in step with
    /// the real tabs.
    /// </summary>
    public class ExcelWorkBook : WrapperBase, IDisposable
    {
        private const int XlNoChange = 1;
        /// <summary>
        /// Passed to Workbooks.Add so the new workbook starts with one worksheet.
        /// </summary>
        private const int XlWBATWorksheet = -4167;

        private ExcelApplication _application;

        private object __workbook;
        private object __worksheets;

        private readonly Dictionary<string, Worksheet> _workSheets;

        public ExcelWorkBook(ExcelApplication application)
        {
            _application = application;
            _workSheets = new Dictionary<string, Worksheet>();
        }

        public Dictionary<string, Worksheet> Worksheets
        {
            get { return _workSheets; }
        }

        /// <summary>
        /// Fetches the Worksheets collection again on every call and stores it for AddWorksheet and
        /// Dispose.
        /// </summary>
        private object GetTabs()
        {
            if (__workbook == null)
            {
                return null;
            }
            if (__worksheets != null)
            {
                Marshal.ReleaseComObject(__worksheets);
            }
            __worksheets = __workbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null,
                                                             __workbook, null, CultureInfo.GetCultureInfo("en-US"));
            return __worksheets;
        }

        private int TabCount
        {
            get
            {
                GetTabs();
                if (__worksheets == null)
                {
                    return 0;
                }
                return (int)__worksheets.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, __worksheets,
                                                                null, CultureInfo.GetCultureInfo("en-US"));
            }
        }

        /// <summary>
        /// Throws if no workbook is open or if the name is already in the map.
        /// </summary>
        public Worksheet AddWorksheet(string name)
        {
            if (__workbook == null)
            {
                throw new NoWorkbookException();
            }

            if (_workSheets.ContainsKey(name))
            {
                throw new DuplicateWorksheetException();
            }

            GetTabs();

            // Uses the map's count as the tab index, so the new sheet goes after the last tab
            // while the map matches the tabs.
            object wsRef = __workbook.GetType().InvokeMember(
                        "Worksheets", BindingFlags.GetProperty, null,
                        __workbook, new object[] { Worksheets.Count }, CultureInfo.GetCultureInfo("en-US"));



            // Positional arguments are Before, After, Count and Type; only After is given.
            object workSheet = __worksheets.GetType().InvokeMember("Add", BindingFlags.InvokeMethod,
                                           null, __worksheets, new object[] { Type.Missing, wsRef, Type.Missing, Type.Missing }, CultureInfo.GetCultureInfo("en-US"));
            Marshal.ReleaseComObject(wsRef);

            workSheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, workSheet,
                             new object[] { name }, CultureInfo.GetCultureInfo("en-US"));

            Worksheet worksheet=new Worksheet(workSheet);

            _workSheets.Add(name, worksheet);

            return worksheet;
        }

        public void DeleteWorksheet(string name)
        {
            if (_workSheets==null || _workSheets.Count==0)
            {
                return;
            }

            if (!_workSheets.ContainsKey(name))
            {
                throw new WorksheetNotExistsException(string.Format(CultureInfo.InvariantCulture, "No Worksheet named {0} found in the workbook", new object[] { name }));
            }

            // The workbook must keep at least one sheet, so deleting the last one in the map is
            // refused.
            if (_workSheets.Count==1)
            {
                throw new UniqueWorksheetDeletionException("You cannot delete the only worksheet in the workbook");
            }
            _workSheets[name].Delete();
            _workSheets.Remove(name);

        }

        public void RenameWorksheet(string oldName, string newName)
        {
            if(oldName==newName)
            {
                return;
            }

            if (_workSheets == null || _workSheets.Count == 0)
            {
                return;
            }

            if (!_workSheets.ContainsKey(oldName))
            {
                throw new WorksheetNotExistsException(string.Format(CultureInfo.InvariantCulture, "No Worksheet named {0} found in the workbook", new object[] { oldName }));
            }

            if (_workSheets.ContainsKey(newName))
            {
                throw new DuplicateWorksheetException();
            }

            _workSheets[oldName].Rename(newName);

            // The wrapper is added under the new key before the old key is removed, so it stays
            // reachable throughout.
            _workSheets.Add(newName, _workSheets[oldName]);
            _workSheets.Remove(oldName);
        }

        public void Close()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(ToString(), "Object has been disposed");
            }
            if (__workbook != null)
            {
                // Closes with SaveChanges false, so unsaved edits are discarded.
                __workbook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod,
                                                              null, __workbook, new object[] { false, Type.Missing, Type.Missing }, CultureInfo.GetCultureInfo("en-US"));
                foreach (var worksheet in _workSheets)
                {
                    IDisposable typedWrapper = worksheet.Value;
                    if (typedWrapper != null)
                    {
                        typedWrapper.Dispose();
                    }
                }
                _workSheets.Clear();
                ReleaseObject(__worksheets);
                ReleaseObject(__workbook);
                __worksheets = null;
                __workbook = null;
            }
        }

        public void Save()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(ToString(), "Object has been disposed");
            }
            object path = __workbook.GetType().InvokeMember("Path", BindingFlags.GetProperty, null, __workbook, null, CultureInfo.GetCultureInfo("en-US"));
            // A workbook never saved has an empty Path, so Save is refused and SaveAs is required.
            if (path == null || string.IsNullOrEmpty(path.ToString()))
            {
                throw new WorkbookNotExistsException("The file is not existing on the disk. Use SaveAs(fileName) to save the file to the disk.");
            }

            __workbook.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, __workbook, null, CultureInfo.GetCultureInfo("en-US"));

        }

        public void SaveAs(string fileName)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(ToString(), "Object has been disposed");
            }

            // XlNoChange is in the AccessMode position; the remaining options keep Excel's
            // defaults.
            __workbook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod,
                                              null, __workbook, new object[] { fileName, Type.Missing, Type.Missing,
                                                 Type.Missing, Type.Missing,Type.Missing,XlNoChange, 
                                                Type.Missing,Type.Missing, Type.Missing,Type.Missing,Type.Missing}, CultureInfo.GetCultureInfo("en-US"));
        }

        public void Open(string fileName)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(ToString(), "Object has been disposed");
            }

            if (!File.Exists(fileName))
            {
                throw new WorkbookNotExistsException();
            }

            // An open workbook is closed before another is opened, which also empties the map.
            if (__workbook != null)
            {
                this.Close();
            }
            __workbook = _application.COMWorkBooks.GetType().InvokeMember("Open", BindingFlags.InvokeMethod,
                                    null, _application.COMWorkBooks, new object[] { fileName, Type.Missing, Type.Missing, Type.Missing,
                                            Type.Missing,Type.Missing,Type.Missing, Type.Missing,Type.Missing, Type.Missing,Type.Missing,
                                                Type.Missing,Type.Missing, Type.Missing,Type.Missing }, CultureInfo.GetCultureInfo("en-US"));


            var count = TabCount;
            // Worksheets in COM are numbered from 1, so the loop runs from 1 to Count inclusive.
            for (int i = 1; i <= count; i++)
            {
                object workSheet = __workbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, __workbook,
                        new object[] { i }, CultureInfo.GetCultureInfo("en-US"));

                object name = workSheet.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, workSheet,
                                                                null, CultureInfo.GetCultureInfo("en-US"));
                // Sheets are keyed by their tab names; the map must be empty beforehand or a
                // shared name throws.
                _workSheets.Add(name.ToString(), new Worksheet(workSheet));

            }
        }

        public void Create(string name)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(ToString(), "Object has been disposed");
            }

            if (__workbook != null)
            {
                this.Close();
            }
            __workbook = _application.COMWorkBooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod,
                                                                                 null, _application.COMWorkBooks,
                                                                                 new object[] { XlWBATWorksheet }, CultureInfo.GetCultureInfo("en-US"));

            object workSheet = __workbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null,
                                                                        __workbook, new object[] { 1 }, CultureInfo.GetCultureInfo("en-US"));
            // Name the worksheet :)
            workSheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, workSheet,
                                             new object[] { name }, CultureInfo.GetCultureInfo("en-US"));

            Worksheet work=new Worksheet(workSheet);
            _workSheets.Add(name,work);


        }

        public void Copy(Worksheet sourceSheet)
        {


            // Copies the source sheet after the tab at the map's count, which is the last tab only
            // while the map and tabs agree.
            object lastSheet = __workbook.GetType().InvokeMember(
                        "Worksheets", BindingFlags.GetProperty, null,
                        __workbook, new object[] { Worksheets.Count }, CultureInfo.GetCultureInfo("en-US"));


            object sheetToCopy = sourceSheet.__worksheet;
            sheetToCopy.GetType().InvokeMember(
                        "Copy", BindingFlags.InvokeMethod,
                        null, sheetToCopy, new object[] { Type.Missing, lastSheet }, CultureInfo.GetCultureInfo("en-US"));

            object copiedSheet = __workbook.GetType().InvokeMember(
                        "Worksheets", BindingFlags.GetProperty, null,
                        __workbook, new object[] { Worksheets.Count + 1 }, CultureInfo.GetCultureInfo("en-US"));
            object copiedName = copiedSheet.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, copiedSheet,
                                                                   null, CultureInfo.GetCultureInfo("en-US"));
            _workSheets.Add(copiedName.ToString(), new Worksheet(copiedSheet));
        }

        ~ExcelWorkBook()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            
                if (!IsDisposed)
                {
                    try
                    {
                        if (isDisposing)
                        {
                            // free managed ressources
                            IDisposable typedWrapper = null;
                            // Every sheet wrapper is disposed before the collection and workbook
                            // are released, so no sheet outlives its workbook.
                            foreach (var worksheet in Worksheets)
                            {
                                typedWrapper = worksheet.Value;
                                if (typedWrapper != null)
                                {
                                    typedWrapper.Dispose();
                                }
                            }
                            this._workSheets.Clear();

                            ReleaseObject(__worksheets);
                            ReleaseObject(__workbook);
                        }
                    }
                    catch (Exception)
                    {
                        // The flag stays false on failure, so a later Dispose call tries the
                        // release again.
                        IsDisposed = false;
                        throw;
                    }

                    IsDisposed = true;
                }
            
        }



    }
}
