/*
 * Keeps one QuestionCollection per region for a section and passes its questions' selection
 * changes up. Add and Remove check their input, then call the protected virtual AddRegion and
 * RemoveRegion, which change the dictionary. When one of these succeeds, the public method also
 * updates a separate observable list of regions, attaches or detaches question handlers, and
 * raises PropertyChanged for "Questions". Changes to that region list come out as
 * RegionsCollectionChanged. Resolve answers "Name" or "Description" with localized text; any other
 * element is looked up as a question in the collection for the culture's region. Only the
 * dictionary is serialized, and the region list is rebuilt from its keys after deserialization.
 */
namespace JaldeMex.CustomerSoftware.Pace.QuestionForms
{
	#region Using Directives

	using System;
	using System.Collections.Specialized;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
	using System.Collections.ObjectModel;

	using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
	using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

	#endregion

	/// <summary>
	/// Describes a Section. A section is a collection of questions.
	/// A section can be defined for one or more regions.
	/// </summary>
	[Serializable]
	public class Section: INotifyPropertyChanged, IDataReferenceResolver, ISerializable, IEquatable<Section>, IDeserializationCallback
	{
		#region Properties

		#region Public

		#region Public methods

		/// <summary>
		/// Add a Question collection related to a region. 
		/// </summary>
		/// <param name="questionCollection">Related Question collection</param>
		/// <param name="region">Related Region</param>
		public void Add(QuestionCollection questionCollection, RegionInfo region)
		{
			if (questionCollection == null)
				throw new ArgumentNullException("questionCollection");
			if (region == null)
				throw new ArgumentNullException("region");
			// Dictionary keys use RegionInfo's own equality. Adding a second collection for an
			// existing region throws instead of replacing the first one.
			if (questions != null && questions.ContainsKey(region))
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Properties.ExceptionResource.RegionAlreadyExists, region.Name));

			// The region list, handlers and notification are updated only if the overridable
			// AddRegion reports success.
			if (AddRegion(region, questionCollection))
			{
				regions.Add(region);
				// Subscribes only to the questions the collection holds right now. Questions added
				// to it later are not relayed.
				foreach (Question question in questionCollection)
				{
					question.SelectedValuesChanged+=new EventHandler(question_SelectedValuesChanged);					
				}
				// The dictionary itself raises nothing, so this "Questions" notification is the
				// only sign of the change.
				OnPropertyChanged(new PropertyChangedEventArgs("Questions"));
			}
		}

		/// <summary>
		/// Remove a question collection for a given region. 
		/// </summary>
		/// <param name="region">Region for which the collection should be removed</param>
		public bool Remove(RegionInfo region)
		{
			if (region == null)
				throw new ArgumentNullException("region");

			if (questions.ContainsKey(region))
			{
				// The collection is captured before removal, so its questions can still be
				// unsubscribed afterwards.
				QuestionCollection collection = questions[region];
				if (RemoveRegion(region))
				{
					foreach (Question question in collection)
						question.SelectedValuesChanged -= new EventHandler(question_SelectedValuesChanged);
					// Removing from the region list raises RegionsCollectionChanged with a Remove
					// action.
					regions.Remove(region);
					OnPropertyChanged(new PropertyChangedEventArgs("Questions"));
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// The base version removes the entry if present and returns false if it is absent.
		/// </summary>
		protected virtual bool RemoveRegion(RegionInfo region)
		{
			if (region == null)
				throw new ArgumentNullException("region");

			if (Questions.ContainsKey(region))
			{
				questions.Remove(region);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The base version returns false for an existing region instead of throwing.
		/// </summary>
		protected virtual bool AddRegion(RegionInfo region, QuestionCollection collection)
		{
			if (region == null)
				throw new ArgumentNullException("region");
			if (collection == null)
				throw new ArgumentNullException("collection");

			if (questions.ContainsKey(region))
			{
				return false;
			}
			questions.Add(region, collection);
			return true;
		}
		#endregion

		#region Public properties
		public string Id
		{
			get { return id; }
			// Only the constructor calls this private setter.
			private set
			{
				if (id != value)
				{
					id = value;
					OnPropertyChanged(new PropertyChangedEventArgs("Id"));
				}
			}
		}

		public IGlobalObject<string> Name
		{
			get { return name; }
			set
			{
				// The interface values are compared by reference, so a new object with equal text
				// still raises PropertyChanged.
				if (name != value)
				{
					name = value;
					OnPropertyChanged(new PropertyChangedEventArgs("Name"));
				}
			}
		}

		public IGlobalObject<string> Description
		{
			get { return description; }
			set
			{
				if (description != value)
				{
					description = value;
					OnPropertyChanged(new PropertyChangedEventArgs("Description"));
				}
			}
		}

		public bool IsVisible
		{
			get { return isVisible; }
			set
			{
				if (isVisible != value)
				{
					isVisible = value;
					OnPropertyChanged(new PropertyChangedEventArgs("IsVisible"));
				}
			}
		}

		public bool IsReadOnly
		{
			get { return isReadOnly; }
			set
			{
				if (isReadOnly != value)
				{
					isReadOnly = value;
					OnPropertyChanged(new PropertyChangedEventArgs("IsReadOnly"));
				}
			}
		}

		public IDictionary<RegionInfo, QuestionCollection> Questions
		{
			// Returns the live dictionary. Changes made through it skip the region list, the
			// question handlers and the "Questions" notification.
			get { return questions; }
		}

		/// <summary>
		/// Questions collection getter
		/// </summary>
		/// <param name="region">Region information</param>
		/// <result>Returns a <see cref="QuestionCollection" /> corresponding to a Region or null if it does not exist.</result>
		public QuestionCollection this[RegionInfo region]
		{
			get
			{
				// A null region makes Dictionary.ContainsKey throw ArgumentNullException. A
				// missing region returns null.
				if (questions != null && questions.ContainsKey(region))
					return questions[region];
				return null;
			}
		}

		#endregion

		#endregion

		#region Protected

		protected void OnRegionsCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (e == null)
				throw new ArgumentNullException("e");
			if (RegionsCollectionChanged!=null)
				RegionsCollectionChanged(this, e);
		}

		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (e == null) 
				throw new ArgumentNullException("e");
			if (PropertyChanged!=null)
				PropertyChanged(this, e);
		}

		#endregion

		#region Fields


		/// <summary>
		/// This event is triggered when a region is added/removed into regions collection
		/// </summary>
		public event System.Collections.Specialized.NotifyCollectionChangedEventHandler RegionsCollectionChanged;
		/// <summary>
		/// Raised whenever any subscribed question reports that its selected values changed.
		/// </summary>
		public event EventHandler SelectedValuesChanged;		
		#endregion

		#endregion

		#region Constructors

		/// <summary>
		/// Create a new Section
		/// </summary>
		/// <param name="id">Section id, must be unique inside a chapter</param>
		public Section(string id)
		{
			if (id == null)
				throw new ArgumentNullException("id");
			Id = id;
			// questions and regions must hold the same regions: Add and Remove update both, and
			// the region list is what drives RegionsCollectionChanged.
			questions = new Dictionary<RegionInfo, QuestionCollection>();
			regions = new ObservableCollection<RegionInfo>();
			regions.CollectionChanged+= new NotifyCollectionChangedEventHandler(regions_CollectionChanged);
		}

		protected Section(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new ArgumentNullException("info");
			// Sets the fields directly, so no PropertyChanged is raised.
			id = info.GetString("Section.Id");
			name = info.GetValue("Section.Name", typeof(IGlobalObject<string>)) as IGlobalObject<string>;
			description = info.GetValue("Section.Description", typeof(IGlobalObject<string>)) as IGlobalObject<string>;
			isReadOnly = info.GetBoolean("Section.IsReadOnly");
			isVisible = info.GetBoolean("Section.IsVisible");
			questions = info.GetValue("Section.Questions", typeof(Dictionary<RegionInfo, QuestionCollection>)) as Dictionary<RegionInfo, QuestionCollection>;
			// The region list starts empty here and is filled from the dictionary keys in
			// OnDeserialization.
			regions = new ObservableCollection<RegionInfo>();
		}

		private void regions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			OnRegionsCollectionChanged(e);
		}
		#endregion

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region IDataReferenceResolver Members

		public object Content
		{
			get { return this; }
		}

		public bool IsLeaf
		{
			get { return false; }
		}

		public IDataReferenceResolver Resolve(DataReference path, System.Globalization.CultureInfo culture)
		{
			if (path == null)
				throw new ArgumentNullException("path");
			if (culture == null)
				throw new ArgumentNullException("culture");

			string pathElement = path.Current;
			if (pathElement == "Name")
			{
				if (culture == CultureInfo.InvariantCulture)
					return new ReflectionResolver(Name.Default);
				else if (Name.AvailableCultures.Contains(culture))
					return new ReflectionResolver(Name[culture]);
			}
			if (pathElement == "Description")
			{
				if (culture == CultureInfo.InvariantCulture)
					return new ReflectionResolver(Description.Default);
				else if (Description.AvailableCultures.Contains(culture))
					return new ReflectionResolver(Description[culture]);
			}
			string next = pathElement;
			// The region comes from the culture's LCID, so en-US gives the US region. A neutral
			// culture or the invariant culture makes the RegionInfo constructor throw
			// ArgumentException.
			RegionInfo region = new RegionInfo(culture.LCID);
			if (Questions.ContainsKey(region))
			{
				// The path element is used as the key into that region's QuestionCollection. A
				// missing region or a missing question both throw UndefinedReferenceException.
				if (this[region][next] != null)
				{
					// Consumed before delegating, so the question resolves the element that
					// follows.
					path.Consume();
					return this[region][next].Resolve(path, culture);
				}
				else
					throw new UndefinedReferenceException();
			}
			else
				throw new UndefinedReferenceException();
		}

		#endregion

		#region IEquatable<Section> Members

		public bool Equals(Section other)
		{
			if (object.Equals(other, null))
				return false;
			// Ids compare ignoring case, matching Chapter's equality. Chapter.Remove relies on
			// this when it looks a section up with IndexOf.
			return string.Equals(Id, other.Id, StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		#region ISerializable Members
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new ArgumentNullException("info");
			info.AddValue("Section.Id", id, typeof(string));
			info.AddValue("Section.Name", name, typeof(IGlobalObject<string>));
			info.AddValue("Section.Description", description, typeof(IGlobalObject<string>));
			info.AddValue("Section.IsReadOnly", isReadOnly, typeof(bool));
			info.AddValue("Section.IsVisible", isVisible, typeof(bool));
			// The region list is not written, because it can be rebuilt from the dictionary keys.
			info.AddValue("Section.Questions", questions, typeof(Dictionary<RegionInfo, QuestionCollection>));
		}
		#endregion

		#region IDeserializationCallback Members
		public void OnDeserialization(object sender)
		{
			// The list is filled before the handler is attached, so rebuilding it raises no
			// RegionsCollectionChanged.
			foreach (RegionInfo region in questions.Keys)
			{
				regions.Add(region);
			}
			regions.CollectionChanged +=new NotifyCollectionChangedEventHandler(regions_CollectionChanged);
		}
		#endregion

		#region Private

		private void question_SelectedValuesChanged(object sender, EventArgs e)
		{
			// Raises the event again with the section as sender and a new EventArgs, so listeners
			// do not see which question changed.
			if (SelectedValuesChanged != null)
				SelectedValuesChanged(this, new EventArgs());
		}

		private void question_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(e.PropertyName));
		}
		#endregion

		#region Fields

		private string id;
		private IGlobalObject<string> name;
		private IGlobalObject<string> description;
		private bool isReadOnly;
		/// <summary>
		/// A new section is visible by default, while IsReadOnly starts false.
		/// </summary>
		private bool isVisible = true;
		private Dictionary<RegionInfo, QuestionCollection> questions;
		/// <summary>
		/// Holds the same regions as the keys of questions, and is the list whose changes are
		/// reported as RegionsCollectionChanged.
		/// </summary>
		private ObservableCollection<RegionInfo> regions;

		#endregion
	}
}
