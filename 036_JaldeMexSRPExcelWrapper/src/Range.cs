using System;
using System.Globalization;
using System.Reflection;
using System.Drawing;

namespace JaldeMex.SRP.ExcelWrapper
{
	/// <summary>
	/// Wraps one Excel Range COM object, reached only through late binding, so no interop assembly
	/// is referenced.
	/// </summary>
	public class Range : WrapperBase, IDisposable
	{
		/// <summary>
		/// Raw COM Range. It is released in Dispose(true) and never released by the finalizer.
		/// </summary>
		private Object __range;

		/// <summary>
		/// Takes ownership of the given COM object. The caller must not release it separately.
		/// </summary>
		public Range(Object range)
		{
			__range = range;
		}

		public void SetValue(Object value)
		{
			// Every late-bound call passes an invariant en-US culture so that number and date
			// conversion does not depend on the machine locale.
			__range.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, __range, new object[] { value }, new CultureInfo("en-US", false));
		}

		public Object GetValue()
		{
			return __range.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, __range, null, new CultureInfo("en-US", false));
		}

		public void SetAlignment(HAlign horizontalAlignment, VAlign verticalAlignment)
		{
			__range.GetType().InvokeMember("HorizontalAlignment", BindingFlags.SetProperty, null, __range, new object[] { horizontalAlignment }, new CultureInfo("en-US", false));
			__range.GetType().InvokeMember("VerticalAlignment", BindingFlags.SetProperty, null, __range, new object[] { verticalAlignment }, new CultureInfo("en-US", false));
		}

		public void SetRotation(int angle)
		{
			// Accepts only -90 to 90. Values outside that range throw before any COM call is made.
			if (angle < -90 || angle > 90)
			{
				throw new ArgumentException("Angle should be between -90 and 90 degrees");
			}

			__range.GetType().InvokeMember("Orientation", BindingFlags.SetProperty, null, __range, new object[] {angle}, new CultureInfo("en-US", false));
		}

		/// <summary>
		/// The colorCode argument is not read. The interior colour is always Gainsboro's ARGB
		/// value.
		/// </summary>
		public void SetBackground(int colorCode)
		{
			// Interior is a separate COM object that holds its own reference, so it is released
			// right after use.
			Object interior = __range.GetType().InvokeMember("Interior", BindingFlags.GetProperty, null, __range, null, new CultureInfo("en-US", false));
			interior.GetType().InvokeMember("Color", BindingFlags.SetProperty, null, interior, new object[] { Color.Gainsboro.ToArgb() }, new CultureInfo("en-US", false));

			ReleaseObject(interior);
		}

		public void SetFont(int size)
		{
			SetFont(size, "Arial", 1, FontStyle.Regular);
		}

		public void SetFont(int size, string fontName)
		{
			SetFont(size, fontName, 1, FontStyle.Regular);
		}

		public void SetFont(int size, string fontName, int colorCode)
		{
			SetFont(size, fontName, colorCode, FontStyle.Regular);
		}

		/// <summary>
		/// Sets size, name, colour and style on the Font in one pass. Each style flag is true only
		/// when fontStyle equals that single value, so a combined value such as Bold|Italic sets
		/// none of them.
		/// </summary>
		public void SetFont(int size, string fontName, int colorCode, FontStyle fontStyle)
		{
			Object font = __range.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, __range, null, new CultureInfo("en-US", false));
			font.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, font, new object[] { size }, new CultureInfo("en-US", false));
			font.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, font, new object[] { fontName }, new CultureInfo("en-US", false));
			// The colour is passed as the raw int colorCode.
			font.GetType().InvokeMember("Color", BindingFlags.SetProperty, null, font, new object[] { colorCode }, new CultureInfo("en-US", false));
			font.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, font, new object[] { fontStyle.Equals(FontStyle.Bold) }, new CultureInfo("en-US", false));
			font.GetType().InvokeMember("Italic", BindingFlags.SetProperty, null, font, new object[] { fontStyle.Equals(FontStyle.Italic) }, new CultureInfo("en-US", false));
			font.GetType().InvokeMember("Strikethrough", BindingFlags.SetProperty, null, font, new object[] { fontStyle.Equals(FontStyle.Strikeout) }, new CultureInfo("en-US", false));
			// Underline receives a bool here, like the other style flags.
			font.GetType().InvokeMember("Underline", BindingFlags.SetProperty, null, font, new object[] { fontStyle.Equals(FontStyle.Underline) }, new CultureInfo("en-US", false));

			ReleaseObject(font);
		}

		public void Merge()
		{
			// Type.Missing leaves Merge's optional argument at its default.
			__range.GetType().InvokeMember("Merge", BindingFlags.InvokeMethod, null, __range, new object[] { Type.Missing }, new CultureInfo("en-US", false));
		}

		/// <summary>
		/// Defaults to a thin border and passes 1 as the colour code.
		/// </summary>
		public void SetBorder(Borders border)
		{
			SetBorder(border, BorderThickness.Thin, 1);
		}

		public void SetBorder(Borders border, BorderThickness thickness)
		{
			SetBorder(border, thickness, 1);
		}

		/// <summary>
		/// Only the single edge equal to border is styled, and the colour is always black whatever
		/// colorCode is. Each Border object is released as soon as it has been set.
		/// </summary>
		public void SetBorder(Borders border, BorderThickness thickness, int colorCode)
		{
			Object borders;
			if (border.Equals(Borders.Left))
			{
				borders = __range.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, __range, new object[] { BordersIndex.EdgeLeft }, new CultureInfo("en-US", false));
				borders.GetType().InvokeMember("Weight", BindingFlags.SetProperty, null, borders, new object[] { thickness }, new CultureInfo("en-US", false));
				borders.GetType().InvokeMember("Color", BindingFlags.SetProperty, null, borders, new object[] { Color.Black.ToArgb() }, new CultureInfo("en-US", false));

				ReleaseObject(borders);
			}
			if (border.Equals(Borders.Right))
			{
				borders = __range.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, __range, new object[] { BordersIndex.EdgeRight }, new CultureInfo("en-US", false));
				borders.GetType().InvokeMember("Weight", BindingFlags.SetProperty, null, borders, new object[] { thickness }, new CultureInfo("en-US", false));
				borders.GetType().InvokeMember("Color", BindingFlags.SetProperty, null, borders, new object[] { Color.Black.ToArgb() }, new CultureInfo("en-US", false));

				ReleaseObject(borders);
			}
			if (border.Equals(Borders.Top))
			{
				borders = __range.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, __range, new object[] { BordersIndex.EdgeTop }, new CultureInfo("en-US", false));
				borders.GetType().InvokeMember("Weight", BindingFlags.SetProperty, null, borders, new object[] { thickness }, new CultureInfo("en-US", false));
				borders.GetType().InvokeMember("Color", BindingFlags.SetProperty, null, borders, new object[] { Color.Black.ToArgb() }, new CultureInfo("en-US", false));

				ReleaseObject(borders);
			}
			if (border.Equals(Borders.Bottom))
			{
				borders = __range.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, __range, new object[] { BordersIndex.EdgeBottom }, new CultureInfo("en-US", false));
				borders.GetType().InvokeMember("Weight", BindingFlags.SetProperty, null, borders, new object[] { thickness }, new CultureInfo("en-US", false));
				borders.GetType().InvokeMember("Color", BindingFlags.SetProperty, null, borders, new object[] { Color.Black.ToArgb() }, new CultureInfo("en-US", false));

				ReleaseObject(borders);
			}
		}

		/// <summary>
		/// The finalizer passes false, so COM objects are released only through an explicit
		/// Dispose.
		/// </summary>
		~Range()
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
		/// If releasing the COM object throws, IsDisposed stays false so that a later Dispose can
		/// retry.
		/// </summary>
		protected virtual void Dispose(bool isDisposing)
		{
			if (!IsDisposed)
			{
				try
				{
					if (isDisposing)
					{
						ReleaseObject(__range);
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
