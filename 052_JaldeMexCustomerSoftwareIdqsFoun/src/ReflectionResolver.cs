using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor
{
	/// <summary>
	/// Walks a path over an object graph by reflection, one segment per recursion step, handing off
	/// to any IDataReferenceResolver met on the way.
	/// </summary>
	public class ReflectionResolver : IDataReferenceResolver
	{
		/// <remarks>
		/// Invariant.
		/// </remarks>
		private readonly object content;
		/// <remarks>
		/// Invariant.
		/// </remarks>
		private readonly bool isLeaf;

		/// <exception cref="ArgumentNullException">
		/// rootContent is null.
		/// </exception>
		public ReflectionResolver(object rootContent)
		{
			if (rootContent == null) {
				throw new ArgumentNullException("rootContent");
			}
			content = rootContent;

			if (content != null) {
				// A type with no public properties counts as a leaf; the null branch below cannot
				// run because the constructor rejects null.
				isLeaf = (content.GetType().GetProperties().Length == 0);
			} else {
				isLeaf = true;
			}
		}

		public bool IsLeaf
		{
			get {
				return isLeaf;
			}
		}

		public object Content
		{
			get {
				return content;
			}
		}

		/// <exception cref="ArgumentNullException">
		/// path is null -or- culture is null.
		/// </exception>
		/// <exception cref="UndefinedReferenceException">
		/// The member with the specified path could not be resolved.
		/// </exception>
		public IDataReferenceResolver Resolve(DataReference path, CultureInfo culture)
		{
			if (path == null) {
				throw new ArgumentNullException("path");
			}
			if (culture == null) {
				throw new ArgumentNullException("culture");
			}
			// If the content resolves paths itself, it takes over from the very first segment.
			if (typeof(IDataReferenceResolver).IsInstanceOfType(content)) {
				return ((IDataReferenceResolver)content).Resolve(path, culture);
			}
			return Resolved(path, content, culture);
		}

		/// <exception cref="UndefinedReferenceException">
		/// An object in the specified path could not be resolved.
		/// </exception>
		private IDataReferenceResolver Resolved(DataReference path, object root, CultureInfo culture)
		{
			object newRoot = null;
			Type rootType;
			PropertyInfo propInfo;
			PropertyDescriptorCollection propDescrs;
			int index;
			MethodInfo indexerMethod;

			if (root == null) {
				throw new UndefinedReferenceException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.NullRootResolve, path.ToString()));
			}

			rootType = root.GetType();

			propInfo = rootType.GetProperty(path.Current);

			if (propInfo == null) {
				propDescrs = TypeDescriptor.GetProperties(root);
				foreach (PropertyDescriptor currentDescriptor in propDescrs) {
					if (string.Equals(currentDescriptor.Name, path.Current, StringComparison.OrdinalIgnoreCase)) {
						newRoot = currentDescriptor.GetValue(root);
						// The first descriptor whose name matches without regard to case wins.
						break;
					}
				}
				// A descriptor that exists but returns null also falls through to the indexer
				// attempt.
				if (newRoot == null) {
					try {
						// The segment is parsed with the caller's culture; a non-numeric or empty
						// segment reaches the FormatException handler.
						index = int.Parse(path.Current, culture);
						indexerMethod = rootType.GetMethod("get_Item");
						if (indexerMethod == null) {
							throw new UndefinedReferenceException(NonLocalizedResources.IndexerNotFound);
						}
						newRoot = indexerMethod.Invoke(root, new object[] { index });
					} catch (FormatException) {
						throw new UndefinedReferenceException(
							string.Format(
							CultureInfo.InvariantCulture,
							string.IsNullOrEmpty(path.Current) ? NonLocalizedResources.UnableToResolveNull : NonLocalizedResources.PropertyNotAvailable,
							path.Current,
							rootType.Name
							)
							);
					} catch (OverflowException) {
						throw new UndefinedReferenceException(
							string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.PropertyNotAvailable, path.Current, rootType.Name)
							);
					} catch (AmbiguousMatchException) {
						throw new UndefinedReferenceException(NonLocalizedResources.IndexerInvokeBadMethod);
					} catch (TargetException ex) {
						throw new UndefinedReferenceException(
							string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.IndexerNotFound, ex)
							);
					} catch (ArgumentException) {
						throw new UndefinedReferenceException(NonLocalizedResources.IndexerInvokeUnable);
					} catch (TargetInvocationException) {
						throw new UndefinedReferenceException(NonLocalizedResources.IndexerInvokeError);
					} catch (TargetParameterCountException) {
						throw new UndefinedReferenceException(NonLocalizedResources.IndexerInvokeBadMethod);
	}
					catch (MethodAccessException ex) {
						throw new UndefinedReferenceException(
							string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.PropertyUnaccessible, "get_Index"),
							ex
							);
					}
				}
			} else {
				try {
					newRoot = propInfo.GetValue(root, null);
				} catch (ArgumentException ex) {
					throw new UndefinedReferenceException(
						string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.PropertyNotAvailable, path.Current, rootType.FullName),
						ex
						);
				} catch (TargetException ex) {
					throw new UndefinedReferenceException(NonLocalizedResources.IndexerNotFound, ex);
				} catch (MethodAccessException ex) {
					throw new UndefinedReferenceException(
						string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.PropertyUnaccessible, path.Current),
						ex
						);
				}
			}

			// A null value always ends resolution, even when it is the last segment.
			if (newRoot == null) {
				throw new UndefinedReferenceException(
					string.Format(
					CultureInfo.InvariantCulture,
					NonLocalizedResources.PropertNullValue,
					path.Current,
					rootType.Name
					)
					);
			}

			// Advanced only after success, so on failure path.Current still names the failing
			// segment.
			path.Consume();

			// A null Current means every segment has been consumed; the final value is wrapped as
			// the result.
			if (path.Current == null) {
				return new ReflectionResolver(newRoot);
			}
			// Nested resolvers receive the remaining path with its position already advanced.
			if (typeof(IDataReferenceResolver).IsInstanceOfType(newRoot)) {
				return ((IDataReferenceResolver)newRoot).Resolve(path, culture);
			}
			return Resolved(path, newRoot, culture);
		}
	}
}
