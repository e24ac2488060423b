using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Markup;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization.Markup
{
	/// <summary>
	/// Flag values combine bitwise, so a mode can hold several of CodeBehind, Markup and Handled at
	/// once.
	/// </summary>
	[Flags]
	public enum TranslationRecordModes
	{
		None = 0,
		CodeBehind = 1,
		Markup = 2,
		Handled = 4,
		All = 65535
	}

	[MarkupExtensionReturnType(typeof(object))]
	public abstract class LocalizableExtension : MarkupExtension
	{
		private static EventHandler<TranslationEventArgs> queryTranslation;

		private static TranslationRecordModes translationRecordMode = TranslationRecordModes.None;

		[ConstructorArgument("resource")]
		public string Resource
		{
			get;
			set;
		}

		public string Key
		{
			get;
			set;
		}

		public static TranslationRecordModes TranslationRecordMode
		{
			get
			{
				return translationRecordMode;
			}
			set
			{
				translationRecordMode = value;
			}
		}

		public static event EventHandler<TranslationEventArgs> QueryTranslation
		{
			add
			{
				// Lock-free subscribe: the combined delegate is published only if no other thread
				// changed the field meanwhile, otherwise the loop retries with the newer value.
				EventHandler<TranslationEventArgs> current = queryTranslation;
				EventHandler<TranslationEventArgs> expected;
				do
				{
					expected = current;
					EventHandler<TranslationEventArgs> updated = (EventHandler<TranslationEventArgs>)Delegate.Combine(expected, value);
					current = System.Threading.Interlocked.CompareExchange(ref queryTranslation, updated, expected);
				}
				while ((object)current != expected);
			}
			remove
			{
				EventHandler<TranslationEventArgs> current = queryTranslation;
				EventHandler<TranslationEventArgs> expected;
				do
				{
					expected = current;
					EventHandler<TranslationEventArgs> updated = (EventHandler<TranslationEventArgs>)Delegate.Remove(expected, value);
					current = System.Threading.Interlocked.CompareExchange(ref queryTranslation, updated, expected);
				}
				while ((object)current != expected);
			}
		}

		protected LocalizableExtension()
		{
		}

		protected LocalizableExtension(string resource)
		{
			if (string.IsNullOrEmpty(resource))
			{
				throw new System.ArgumentNullException("resource");
			}
			Resource = resource;
		}

		public static string OnQueryTranslation(TranslationEventArgs e)
		{
			// With no subscriber the text passed in is returned unchanged.
			if (queryTranslation != null)
			{
				// The sender is always null because the event is static.
				queryTranslation(null, e);
			}
			return e.Translation;
		}

		protected static string OnQueryTranslation(string context, string key, string translation, CultureInfo cultureInfo)
		{
			return OnQueryTranslation(new TranslationEventArgs(context, key, translation, cultureInfo));
		}

		protected static string OnQueryTranslation(string context, string key, string translation)
		{
			// Uses the calling thread's UI culture, so results depend on which thread performs the
			// lookup.
			return OnQueryTranslation(context, key, translation, System.Threading.Thread.CurrentThread.CurrentUICulture);
		}

		public override object ProvideValue(System.IServiceProvider serviceProvider)
		{
			// Resource is checked here rather than in the constructor, since markup can set it
			// through the property after the parameterless constructor.
			if (string.IsNullOrEmpty(Resource))
			{
				throw new System.InvalidOperationException("Resource");
			}
			return ProvideValueInternal(serviceProvider);
		}

		protected abstract object ProvideValueInternal(System.IServiceProvider serviceProvider);
	}
	[MarkupExtensionReturnType(typeof(string))]
	public class LocalizableStringExtension : LocalizableExtension
	{
		private const string SharedDpTypeFullName = "System.Windows.SharedDp";

		private IUriContext contextUri;

		/// <summary>
		/// Keys ignore case, while assemblyResources keys compare case-sensitively, so two
		/// spellings of one name share a type list but not a text cache.
		/// </summary>
		private static IDictionary<string, Type[]> types;

		private static IDictionary<string, IDictionary<string, IDictionary<string, string>>> assemblyResources;

		public string Default
		{
			get;
			set;
		}

		static LocalizableStringExtension()
		{
			types = new Dictionary<string, Type[]>(StringComparer.OrdinalIgnoreCase);
			assemblyResources = new Dictionary<string, IDictionary<string, IDictionary<string, string>>>();
		}

		public LocalizableStringExtension()
		{
		}

		public LocalizableStringExtension(string resource)
			: base(resource)
		{
		}

		private static Type[] GetTypes(string assemblyName)
		{
			Type[] types = null;
			// Matches only the simple name, the part before the first comma, so version and
			// culture are ignored.
			Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault((Assembly a) => string.Equals(assemblyName, a.FullName.Split(',')[0], StringComparison.OrdinalIgnoreCase));
			if (assembly == null)
			{
				return null;
			}
			// Assemblies whose manifest module name lacks the JaldeMex prefix are never searched.
			if (!assembly.ManifestModule.Name.StartsWith("JaldeMex", StringComparison.OrdinalIgnoreCase))
			{
				return null;
			}
			try
			{
				types = assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException ex)
			{
				// When some types fail to load, the ones that did load are still used; null
				// entries are dropped.
				if (ex.Types != null)
				{
					types = ex.Types.Where((Type t) => t != null).ToArray();
				}
			}
			return types;
		}

		protected override object ProvideValueInternal(System.IServiceProvider serviceProvider)
		{
			IProvideValueTarget provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
			IUriContext uriContext = serviceProvider.GetService(typeof(IUriContext)) as IUriContext;
			string assemblyName = string.Empty;
			// Remembers whether this call supplied its own URI context before the last seen one is
			// reused.
			bool reusesLastUriContext = uriContext == null;
			if (uriContext != null)
			{
				contextUri = uriContext;
			}
			else
			{
				uriContext = contextUri;
			}
			// Inside shared templates or styles the extension returns itself, so the value is
			// resolved again later per target.
			if (provideValueTarget == null || SharedDpTypeFullName.Equals(provideValueTarget.TargetObject.GetType().FullName))
			{
				return this;
			}
			if (uriContext != null)
			{
				try
				{
					// For a pack URI such as "/MyLib;component/View.xaml", segment 1 gives the
					// assembly name "MyLib"; other URIs use the entry assembly.
					if (uriContext.BaseUri.Segments[1].ToLower().Contains(";component"))
					{
						assemblyName = uriContext.BaseUri.Segments[1].Split(';')[0];
						if (!reusesLastUriContext)
						{
							string pathSegment = uriContext.BaseUri.Segments[2];
						}
					}
					else
					{
						assemblyName = Assembly.GetEntryAssembly().GetName().Name;
					}
				}
				catch
				{
					// An unusual URI falls back to an empty assembly name rather than failing.
					assemblyName = string.Empty;
				}
			}
			Type resourceType = null;
			if (Key != null && assemblyResources.ContainsKey(assemblyName) && assemblyResources[assemblyName].ContainsKey(Resource) && assemblyResources[assemblyName][Resource].ContainsKey(Key))
			{
				return assemblyResources[assemblyName][Resource][Key];
			}
			if (!types.ContainsKey(assemblyName))
			{
				// A null result is cached too, so an assembly that is missing or filtered out is
				// not searched again.
				types[assemblyName] = GetTypes(assemblyName);
			}
			Type[] assemblyTypes = types[assemblyName];
			if (assemblyTypes != null)
			{
				foreach (Type type in assemblyTypes)
				{
					// Resource may be given as either a short or a full type name; the first match
					// wins.
					if (string.Equals(type.Name, Resource, StringComparison.OrdinalIgnoreCase) || string.Equals(type.FullName, Resource, StringComparison.OrdinalIgnoreCase))
					{
						resourceType = type;
						break;
					}
				}
			}
			if (resourceType != null)
			{
				try
				{
					ResourceManager resourceManager = new ResourceManager(resourceType);
					// Without a Key, the target's x:Name is used as the key.
					if (string.IsNullOrEmpty(Key) && provideValueTarget != null && provideValueTarget.TargetObject is DependencyObject)
					{
						object value = (provideValueTarget.TargetObject as DependencyObject).GetValue(FrameworkElement.NameProperty);
						if (value != null)
						{
							Key = value.ToString();
						}
					}
					string translation = string.Empty;
					if (!string.IsNullOrEmpty(Key) && !string.IsNullOrEmpty(resourceManager.GetString(Key)))
					{
						// Resource texts that are missing or empty are cached as an empty string
						// and never reach the hook.
						translation = OnQueryTranslation(resourceType.FullName, Key, resourceManager.GetString(Key), Thread.CurrentThread.CurrentUICulture);
					}
					if (!assemblyResources.ContainsKey(assemblyName))
					{
						assemblyResources[assemblyName] = new Dictionary<string, IDictionary<string, string>>();
					}
					if (!assemblyResources[assemblyName].ContainsKey(Resource))
					{
						assemblyResources[assemblyName][Resource] = new Dictionary<string, string>();
					}
					// Only this path fills the cache; Default and not-found results are recomputed
					// each time.
					if (Key != null)
						assemblyResources[assemblyName][Resource][Key] = translation;
					return translation;
				}
				catch (MissingManifestResourceException)
				{
				}
			}
			// Default is used only when the resource type exists but its manifest resource is
			// missing.
			if (!string.IsNullOrEmpty(Default) && resourceType != null)
			{
				return OnQueryTranslation(resourceType.FullName, Key, Default, Thread.CurrentThread.CurrentUICulture);
			}
			return "Not Found !!";
		}
	}
}
