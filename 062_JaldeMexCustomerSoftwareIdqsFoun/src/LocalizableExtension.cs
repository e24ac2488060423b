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
				EventHandler<TranslationEventArgs> eventHandler = queryTranslation;
				EventHandler<TranslationEventArgs> eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler<TranslationEventArgs> value2 = (EventHandler<TranslationEventArgs>)Delegate.Combine(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref queryTranslation, value2, eventHandler2);
				}
				while ((object)eventHandler != eventHandler2);
			}
			remove
			{
				EventHandler<TranslationEventArgs> eventHandler = queryTranslation;
				EventHandler<TranslationEventArgs> eventHandler2;
				do
				{
					eventHandler2 = eventHandler;
					EventHandler<TranslationEventArgs> value2 = (EventHandler<TranslationEventArgs>)Delegate.Remove(eventHandler2, value);
					eventHandler = System.Threading.Interlocked.CompareExchange(ref queryTranslation, value2, eventHandler2);
				}
				while ((object)eventHandler != eventHandler2);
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
			string empty = string.Empty;
			// Remembers whether this call supplied its own URI context before the last seen one is
			// reused.
			bool flag = uriContext == null;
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
			if (provideValueTarget == null || "System.Windows.SharedDp".Equals(provideValueTarget.TargetObject.GetType().FullName))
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
						empty = uriContext.BaseUri.Segments[1].Split(';')[0];
						if (!flag)
						{
							string text2 = uriContext.BaseUri.Segments[2];
						}
					}
					else
					{
						empty = Assembly.GetEntryAssembly().GetName().Name;
					}
				}
				catch
				{
					// An unusual URI falls back to an empty assembly name rather than failing.
					empty = string.Empty;
				}
			}
			Type type2 = null;
			if (Key != null && assemblyResources.ContainsKey(empty) && assemblyResources[empty].ContainsKey(Resource) && assemblyResources[empty][Resource].ContainsKey(Key))
			{
				return assemblyResources[empty][Resource][Key];
			}
			if (!types.ContainsKey(empty))
			{
				// A null result is cached too, so an assembly that is missing or filtered out is
				// not searched again.
				types[empty] = GetTypes(empty);
			}
			Type[] array = types[empty];
			if (array != null)
			{
				Type[] array2 = array;
				foreach (Type type3 in array2)
				{
					// Resource may be given as either a short or a full type name; the first match
					// wins.
					if (string.Equals(type3.Name, Resource, StringComparison.OrdinalIgnoreCase) || string.Equals(type3.FullName, Resource, StringComparison.OrdinalIgnoreCase))
					{
						type2 = type3;
						break;
					}
				}
			}
			if (type2 != null)
			{
				try
				{
					ResourceManager resourceManager = new ResourceManager(type2);
					// Without a Key, the target's x:Name is used as the key.
					if (string.IsNullOrEmpty(Key) && provideValueTarget != null && provideValueTarget.TargetObject is DependencyObject)
					{
						object value = (provideValueTarget.TargetObject as DependencyObject).GetValue(FrameworkElement.NameProperty);
						if (value != null)
						{
							Key = value.ToString();
						}
					}
					string text3 = string.Empty;
					if (!string.IsNullOrEmpty(Key) && !string.IsNullOrEmpty(resourceManager.GetString(Key)))
					{
						// Resource texts that are missing or empty are cached as an empty string
						// and never reach the hook.
						text3 = OnQueryTranslation(type2.FullName, Key, resourceManager.GetString(Key), Thread.CurrentThread.CurrentUICulture);
					}
					if (!assemblyResources.ContainsKey(empty))
					{
						assemblyResources[empty] = new Dictionary<string, IDictionary<string, string>>();
					}
					if (!assemblyResources[empty].ContainsKey(Resource))
					{
						assemblyResources[empty][Resource] = new Dictionary<string, string>();
					}
					// Only this path fills the cache; Default and not-found results are recomputed
					// each time.
					if (Key != null)
						assemblyResources[empty][Resource][Key] = text3;
					return text3;
				}
				catch (MissingManifestResourceException)
				{
				}
			}
			// Default is used only when the resource type exists but its manifest resource is
			// missing.
			if (!string.IsNullOrEmpty(Default) && type2 != null)
			{
				return OnQueryTranslation(type2.FullName, Key, Default, Thread.CurrentThread.CurrentUICulture);
			}
			return "Not Found !!";
		}
	}
}
