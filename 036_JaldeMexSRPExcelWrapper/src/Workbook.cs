using System;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace JaldeMex.SRP.ExcelWrapper
{
	/// <summary>
	/// Owns a hidden Excel instance, its current workbook and one Worksheet wrapper per sheet,
	/// keyed by sheet name.
	/// </summary>
	public class Workbook : WrapperBase, IDisposable
	{
		private Object __application;
		private Object __workbook;
		private Object __workbooks;
		private Object __worksheets;
		/// <summary>
		/// Mirrors the workbook's sheets by name. It must stay in step with Excel on every add,
		/// rename, delete and copy.
		/// </summary>
		private readonly Dictionary<string, Worksheet> _workSheets;
		
		public Workbook()
		{
			Type type = Type.GetTypeFromProgID("Excel.Application");
			__application = Activator.CreateInstance(type);
			_workSheets = new Dictionary<string, Worksheet>();

			// Alerts are off so that Close, Delete and SaveAs never stop on a modal prompt in a
			// hidden instance.
			__application.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, __application, new object[] { false }, new CultureInfo("en-US", false));
			__application.GetType().InvokeMember("DisplayAlerts", BindingFlags.SetProperty, null, __application, new object[] { false }, new CultureInfo("en-US", false));
		}

		/// <summary>
		/// Runs the hidden setup first, then overrides visibility.
		/// </summary>
		public Workbook(bool visible): this()
		{
			__application.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, __application, new object[] { visible }, new CultureInfo("en-US", false));
		}

		public Dictionary<string, Worksheet> Worksheets {get {return _workSheets;} }

		/// <summary>
		/// Re-reads the Worksheets collection on each access. It returns 0 before Create or Open.
		/// </summary>
		private int TabCount
		{
			get
			{
				GetTabs();
				if (__worksheets == null)
				{
					return 0;
				}

				return (int)__worksheets.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, __worksheets, null, new CultureInfo("en-US", false));
			}
		}

		private Object GetTabs()
		{
			if (__workbook == null)
			{
				return null;
			}

			if (__worksheets != null)
			{
				Marshal.ReleaseComObject(__worksheets);
			}
			__worksheets = __workbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, __workbook, null, new CultureInfo("en-US", false));

			return __worksheets;
		}

		/// <summary>
		/// Throws when no workbook is loaded, or when the name is already tracked in the
		/// dictionary.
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
			Object before;
			// The sheet at position Worksheets.Count is passed as the Before argument, so the new
			// sheet lands before the current last one. This assumes the dictionary count matches
			// Excel's sheet count.
			before = __workbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, __workbook, new object[] { Worksheets.Count }, new CultureInfo("en-US", false));
			Object __worksheet = __worksheets.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, __worksheets, new object[] { Type.Missing, before, Type.Missing, Type.Missing }, new CultureInfo("en-US", false));
			Marshal.ReleaseComObject(before);

			__worksheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, __worksheet, new object[] { name }, new CultureInfo("en-US", false));

			Worksheet worksheet = new Worksheet(__worksheet);
			_workSheets.Add(name, worksheet);

			return worksheet;
		}

		public void DeleteWorksheet(string name)
		{
			// Returns silently with nothing tracked. It refuses to delete the last remaining
			// sheet, because Excel requires at least one.
			if (_workSheets == null || _workSheets.Count == 0)
			{
				return;
			}
			if (!_workSheets.ContainsKey(name))
			{
				throw new WorksheetNotExistsException(string.Format(new CultureInfo("en-US", false), "No Worksheet named {0} found in the workbook", name));
			}
			if (_workSheets.Count == 1)
			{
				throw new UniqueWorksheetDeletionException("You cannot delete the only worksheet in the workbook");
			}

			// Worksheet.Delete also disposes the wrapper, so the entry is removed right after it.
			_workSheets[name].Delete();
			_workSheets.Remove(name);
		}

		public void RenameWorksheet(string oldName, string newName)
		{
			if (oldName == newName)
			{
				return;
			}
			if (_workSheets == null || _workSheets.Count == 0)
			{
				return;
			}
			if (!_workSheets.ContainsKey(oldName))
			{
				throw new WorksheetNotExistsException(string.Format(new CultureInfo("en-US", false), "No Worksheet named {0} found in the workbook", oldName));
			}
			if (_workSheets.ContainsKey(newName))
			{
				throw new DuplicateWorksheetException();
			}

			// Excel is renamed first. The dictionary key moves only if that call succeeds, and the
			// entry is added before the old key is removed so the wrapper is never untracked.
			_workSheets[oldName].Rename(newName);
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
				// Closes without saving. With DisplayAlerts off, no save prompt appears.
				__workbook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, __workbook, new object[] { false, Type.Missing, Type.Missing }, new CultureInfo("en-US", false));
			}
			// UserControl is set back to true before Quit so that the Excel instance is allowed to
			// exit.
			__application.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, __application, new object[] { true }, new CultureInfo("en-US", false));
			__application.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, __application, null, new CultureInfo("en-US", false));
		}

		public void Save()
		{
			if (IsDisposed)
			{
				throw new ObjectDisposedException(ToString(), "Object has been disposed");
			}

			// An empty Path means the workbook has never been saved to disk, and Save would have
			// no target.
			Object value = __workbook.GetType().InvokeMember("Path", BindingFlags.GetProperty, null, __workbook, null, new CultureInfo("en-US", false));

			if (value == null || string.IsNullOrEmpty(value.ToString()))
			{
				throw new WorkbookNotExistsException("The file is not existing on the disk. Use SaveAs(fileName) to save the file to the disk.");
			}

			__workbook.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, __workbook, null, new CultureInfo("en-US", false));
		}

		public void SaveAs(string fileName)
		{
			if (IsDisposed)
			{
				throw new ObjectDisposedException(ToString(), "Object has been disposed");
			}

			// The 1 sits in the seventh argument position. Every other SaveAs option is left at
			// its default.
			__workbook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, __workbook, new object[] { fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 1, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing }, new CultureInfo("en-US", false));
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
			// A loaded workbook is closed first, without quitting the application, and its sheet
			// wrappers are disposed and untracked.
			if (__workbook != null)
			{
				CloseWorkbook();
			}

			__workbooks = __application.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, __application, null, new CultureInfo("en-US", false));
			__workbook = __workbooks.GetType().InvokeMember("Open", BindingFlags.InvokeMethod, null, __workbooks, new object[] { fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing }, new CultureInfo("en-US", false));

			int tabCount = TabCount;
			// Excel sheet indexes are 1-based, so the loop runs from 1 through Count inclusive.
			for (int i = 1; i <= tabCount; i++)
			{
				Object __worksheet = __workbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, __workbook, new object[] { i }, new CultureInfo("en-US", false));
				Object name = __worksheet.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, __worksheet, null, new CultureInfo("en-US", false));
				_workSheets.Add(name.ToString(), new Worksheet(__worksheet));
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
				CloseWorkbook();
			}

			__workbooks = __application.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, __application, null, new CultureInfo("en-US", false));
			// -4167 is passed as the template argument to Workbooks.Add.
			__workbook = __workbooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, __workbooks, new object[] { -4167 }, new CultureInfo("en-US", false));
			// Renames the first sheet of the new workbook to name and registers it.
			Object __worksheet = __workbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, __workbook, new object[] { 1 }, new CultureInfo("en-US", false));
			__worksheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, __worksheet, new object[] { name }, new CultureInfo("en-US", false));

			Worksheet worksheet = new Worksheet(__worksheet);
			_workSheets.Add(name, worksheet);
		}

		private void CloseWorkbook()
		{
			foreach (KeyValuePair<string, Worksheet> keyValue in _workSheets)
			{
				IDisposable disposable = keyValue.Value;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			_workSheets.Clear();
			__workbook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, __workbook, new object[] { false, Type.Missing, Type.Missing }, new CultureInfo("en-US", false));
		}

		~Workbook()
		{
			Dispose(false);
		}

		#region IDisposable methods
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes the sheet wrappers before releasing the collections, the workbook and the
		/// application, from the innermost object outward.
		/// </summary>
		protected virtual void Dispose(bool isDisposing)
		{
			if (!IsDisposed)
			{
				try
				{
					if (isDisposing)
					{
						foreach (KeyValuePair<string, Worksheet> keyValue in Worksheets)
						{
							IDisposable disposable = keyValue.Value;
							if (disposable != null)
							{
								disposable.Dispose();
							}
						}
						_workSheets.Clear();

						ReleaseObject(__worksheets);
						ReleaseObject(__workbooks);
						ReleaseObject(__workbook);
						ReleaseObject(__application);
					}
				}
				catch (Exception)
				{
					IsDisposed = false;
					throw;
				}

				IsDisposed = true;
			}
		}
		#endregion

		/// <summary>
		/// Copies beforeOf to a position before itself, then wraps the sheet just before beforeOf
		/// as the new copy.
		/// The new name is not checked against existing keys before Add.
		/// </summary>
		public Worksheet CopyAndMoveWorkSheet(string theNaame, Worksheet beforeOf)
		{
			// Ceate a new worksheet
			object[] arguments = new object[] { beforeOf.__worksheet, Type.Missing };
			beforeOf.__worksheet.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod, null, beforeOf.__worksheet, arguments, new CultureInfo("en-US", false));
			int sourceIndex = (int)beforeOf.__worksheet.GetType().InvokeMember("Index", BindingFlags.GetProperty, null, beforeOf.__worksheet, null, new CultureInfo("en-US", false));
			object newWorkSheet = __workbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, __workbook, new object[] { sourceIndex - 1 }, new CultureInfo("en-US", false));
			Worksheet worksheet = new Worksheet(newWorkSheet);
			worksheet.Rename(theNaame);
			_workSheets.Add(theNaame, worksheet);
			return worksheet;
		}
	}
}
