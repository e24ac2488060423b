using System;
using System.Collections;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor
{
	/// <summary>
	/// Routes the first segment of a path to the resolver registered under that exact,
	/// case-sensitive key.
	/// </summary>
	public class SwitchResolver : IDataReferenceResolver
	{
		/// <remarks>
		/// Invariant.
		/// </remarks>
		private readonly IDictionary pathToDataReferenceResolver = new Hashtable();

		public SwitchResolver()
		{
		}

		public bool IsLeaf
		{
			get {
				return false;
			}
		}

		public object Content
		{
			get {
				return null;
			}
		}

		/// <exception cref="ArgumentNullException">
		/// path is null -or- culture is null.
		/// </exception>
		/// <exception cref="UndefinedReferenceException">
		/// The reference could not be resolved.
		/// </exception>
		public IDataReferenceResolver Resolve(DataReference path, CultureInfo culture)
		{
			string currentPath;

			if (path == null) {
				throw new ArgumentNullException("path");
			}
			if (culture == null) {
				throw new ArgumentNullException("culture");
			}

			// A null Current, meaning an exhausted path, is also rejected here.
			if (path.Current == null || !pathToDataReferenceResolver.Contains(path.Current)) {
				throw new UndefinedReferenceException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.UnableToResolveNull, path.Current));
			}

			currentPath = path.Current;
			// Consumed before delegating, so the sub-resolver sees the path from the following
			// segment onward.
			path.Consume();
			return ((IDataReferenceResolver)pathToDataReferenceResolver[currentPath]).Resolve(path, culture);
		}

		/// <exception cref="ArgumentNullException">
		/// key is null. -or- value is null.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// The specified key already exists in this switch.
		/// </exception>
		public void Add(string key, IDataReferenceResolver value)
		{
			if (key == null) {
				throw new ArgumentNullException("key");
			}
			if (value == null) {
				throw new ArgumentNullException("value");
			}
			// Checked first so that a duplicate raises the localized message.
			if (pathToDataReferenceResolver.Contains(key)) {
				throw new ArgumentException(NonLocalizedResources.PresentKey);
			}

			pathToDataReferenceResolver.Add(key, value);
		}

		/// <exception cref="ArgumentNullException">
		/// key is null.
		/// </exception>
		public void Remove(string key)
		{
			if (key == null) {
				throw new ArgumentNullException("key");
			}

			// Removing a key that is absent does nothing.
			pathToDataReferenceResolver.Remove(key);
		}
	}
}
