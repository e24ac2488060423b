using System;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;

namespace JaldeMex.SRP.ExcelWrapper
{
	/// <summary>
	/// Wraps one Excel sheet and tracks every Range handed out, so disposing the sheet also
	/// disposes them.
	/// </summary>
	public class Worksheet : WrapperBase, IDisposable
	{
		internal Object __worksheet;
		private List<Range> _ranges;

		public Worksheet(Object worksheet)
		{
			__worksheet = worksheet;
			_ranges = new List<Range>();
		}

		/// <summary>
		/// Deletes the sheet in Excel and then disposes this wrapper. The wrapper must not be used
		/// afterwards.
		/// </summary>
		internal void Delete()
		{
			__worksheet.GetType().InvokeMember("Delete", BindingFlags.InvokeMethod, null, __worksheet, null, new CultureInfo("en-US", false));

			Dispose();
		}

		public void Rename(string name)
		{
			__worksheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, __worksheet, new object[] {name}, new CultureInfo("en-US", false));
		}

		/// <summary>
		/// Row and column indexes are 1-based. For example, start (2,3) with 4 rows and 2 columns
		/// spans cells (2,3) to (5,4). A count of 0 makes the end cell fall before the start cell.
		/// </summary>
		public Range SelectRange(int startRowIndex, int numberOfRows, int startColumnIndex, int numberOfColumns)
		{
			Object rangeObject1 = null;
			Object rangeObject2 = null;
			Object selectedRange;
			try
			{
				// Range object (start position)
				rangeObject1 = __worksheet.GetType().InvokeMember("Cells", BindingFlags.GetProperty, null, __worksheet, new object[] { startRowIndex, startColumnIndex }, new CultureInfo("en-US", false));

				// Range object (end position)
				rangeObject2 = __worksheet.GetType().InvokeMember("Cells", BindingFlags.GetProperty, null, __worksheet, new object[] { startRowIndex + numberOfRows - 1, startColumnIndex + numberOfColumns - 1 }, new CultureInfo("en-US", false));


				selectedRange = __worksheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, __worksheet, new Object[] { rangeObject1, rangeObject2 }, new CultureInfo("en-US", false));
			}
			finally
			{
				// The corner cells are only needed to build the range, so they are released
				// immediately.
				ReleaseObject(rangeObject1);
				ReleaseObject(rangeObject2);
			}

			Range range = new Range(selectedRange);
			_ranges.Add(range);
			
			return range;
		}

		public Range SelectCell(int rowIndex, int columnIndex)
		{
			Object rangeObject = __worksheet.GetType().InvokeMember("Cells", BindingFlags.GetProperty, null, __worksheet, new object[] { rowIndex, columnIndex }, new CultureInfo("en-US", false));

			Range range = new Range(rangeObject);
			_ranges.Add(range);

			return range;
		}

		public Range SelectAllCells()
		{
			// This fixed address covers the 256-column by 65536-row grid, not larger sheets.
			Object __selectedCells = __worksheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, __worksheet, new object[] { "A1:IV65536" }, new CultureInfo("en-US", false));

			Range range = new Range(__selectedCells);
			_ranges.Add(range);

			return range;
		}

		~Worksheet()
		{
			Dispose(false);
		}

		#region IDisposable Methods
		public void Dispose()
		{
			Dispose(true);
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
						// Ranges already disposed by the caller are skipped, so none is released
						// twice.
						foreach (Range range in _ranges)
						{
							if (!range.IsDisposed)
							{
								IDisposable disposable = range;
								if (disposable != null)
								{
									disposable.Dispose();
								}
							}
						}

						ReleaseObject(__worksheet);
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
	}
}
