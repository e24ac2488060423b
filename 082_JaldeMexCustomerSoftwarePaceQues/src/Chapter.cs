/*
 * Keeps an ordered, observable list of sections with unique Ids and passes their changes up as the
 * chapter's own. Insert, Remove and Move check their input, then call the protected virtual
 * InsertSection, RemoveSection and MoveSection, which change the backing list. When one of these
 * succeeds, the public method attaches or detaches the section's PropertyChanged and
 * SelectedValuesChanged handlers. Changes to the backing list come out as
 * SectionsCollectionChanged. Resolve reads the current path element, answers "Name" or
 * "Description" with localized text, and otherwise hands the rest of the path to the section with
 * that Id.
 */
namespace JaldeMex.CustomerSoftware.Pace.QuestionForms
{
	#region Using Directives

	using System.Collections.Specialized;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using System.Linq;
	using System.Security.Permissions;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System;
	using System.Globalization;

	using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
	using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

	#endregion

	/// <summary>
	/// This class describes a QuestionForm Chapter.
	/// A Chapter contains a list of section and is unique inside a questionnaire
	/// </summary>
	[Serializable]
	public class Chapter : INotifyPropertyChanged, IDataReferenceResolver, ISerializable, IEquatable<Chapter>, IDeserializationCallback
	{
		#region Properties

		#region Public

		#region Methods

		/// <summary>
		/// Insert a <see cref="Section" />
		/// </summary>
		/// <param name="index">Insert Location. If index is less than zero or greater than <see cref="Sections" /> length, section is simply appended at the end</param>
		/// <param name="section">Section to be inserted</param>
		public void Insert(int index, Section section)
		{
			if (section == null)
				throw new ArgumentNullException("section");
			// Ids are compared with string ==, which is ordinal and case-sensitive. If a section
			// with the same Id is already present, the insert is rejected before the list changes.
			if (sections.Where(sect => (sect.Id == section.Id)).Count() > 0)
			    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Properties.ExceptionResource.SectionAlreadyExists, section.Id));
			// An out-of-range index becomes an append. With 3 sections, an index of -1 or 7
			// becomes 3, so InsertSection's own range check does not throw on this path.
			if (index < 0 || index > Sections.Count)
			    index = Sections.Count;

			// Handlers are attached only if the overridable InsertSection reports success. If an
			// override returns false, the section stays unsubscribed.
			if (InsertSection(index, section))
			{
			    section.PropertyChanged+=new PropertyChangedEventHandler(section_PropertyChanged);
			    section.SelectedValuesChanged+=section_SelectedValuesChanged;
			}
		}

		/// <summary>
		/// Raises the event again with the chapter as sender and a new EventArgs, so listeners do
		/// not see which section changed.
		/// </summary>
		private void section_SelectedValuesChanged(object sender, EventArgs e)
		{
			if (SelectedValuesChanged != null)
				SelectedValuesChanged(this, new EventArgs());
		}

		/// <summary>
		/// Move a <see cref="Section" /> to a new location
		/// </summary>
		/// <param name="oldIndex">Section to be moved</param>
		/// <param name="newIndex">New location</param>
		public void Move(int oldIndex, int newIndex)
		{
			// This does no index check, changes no handlers and ignores the result.
			// ObservableCollection.Move throws ArgumentOutOfRangeException for an invalid index.
			MoveSection(oldIndex, newIndex);

		}

		/// <summary>
		/// Remove a Section
		/// </summary>
		/// <param name="section">Section to be removed</param>
		public bool Remove(Section section)
		{
			if (section == null)
				throw new ArgumentNullException("section");

			// IndexOf uses Section's IEquatable equality, which compares Ids ignoring case. A
			// different instance with Id "INTRO" therefore finds a stored section with Id "intro".
			int index = sections.IndexOf(section);
			if (index >= 0)
			{
				// Returns false both when the section is not found and when an override of
				// RemoveSection refuses. Handlers are detached only on success.
				if (RemoveSection(index))
				{
					section.PropertyChanged -= new PropertyChangedEventHandler(section_PropertyChanged);
					section.SelectedValuesChanged -= section_SelectedValuesChanged;
					return true;
				}
				else
					return false;
			}
			else
				return false;
			

		}


		/// <summary>
		/// The base version always removes and returns true, or throws for an index outside
		/// 0..Count-1.
		/// </summary>
		protected virtual bool RemoveSection(int index)
		{
			if (index < 0 || index >= sections.Count)
				throw new ArgumentOutOfRangeException("index");
			sections.RemoveAt(index);
			return true;
		}

		/// <summary>
		/// The valid range is 0..Count inclusive, where Count means append.
		/// </summary>
		protected virtual bool InsertSection(int index, Section section)
		{
			if (section == null)
				throw new ArgumentNullException("section");
			if (index < 0 || index > Sections.Count)
				throw new ArgumentOutOfRangeException("index");
			sections.Insert(index, section);
			return true;
		}

		protected virtual bool MoveSection(int oldIndex, int newIndex)
		{
			sections.Move(oldIndex, newIndex);
			return true;
		}


		#endregion

		#region Properties
		/// <summary>
		/// The setter is private and only the constructor uses it. At that point there are no
		/// subscribers, so the event it raises reaches no one.
		/// </summary>
		public string Id
		{
			get { return id; }
			private set
			{
				if (id != value)
				{
					id = value;
					OnPropertyChanged(new PropertyChangedEventArgs("Id"));
				}
			}
		}

		/// <summary>
		/// For an interface type, != compares references. Assigning a different object with the
		/// same text still raises PropertyChanged.
		/// </summary>
		public IGlobalObject<string> Name
		{
			get { return name; }
			set
			{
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

		public IList<Section> Sections
		{
			// Each call wraps the live list in a new read-only view. The view shows later changes
			// but rejects Add and Remove, so all changes go through Insert, Remove and Move.
			get { return new ReadOnlyObservableCollection<Section>(sections); }
		}

		/// <summary>
		/// Access to a Section by its Id
		/// </summary>
		/// <param name="sectionId">Section Id</param>
		/// <returns>the Section or null if there is no section</returns>
		public Section this[string sectionId]
		{
			get
			{
				// The match is ordinal and case-sensitive, unlike Equals. The first match is
				// returned, or null if there is none.
				IEnumerable<Section> section = sections.Where(sect => (sect.Id == sectionId));
				if (section.Count() > 0)
					return section.First();
				else
					return null;
			}
		}
		
		#endregion

		#endregion

		#region Protected

		protected void OnSectionsCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (e == null)
				throw new ArgumentNullException("e");
			if (SectionsCollectionChanged != null)
				SectionsCollectionChanged(this, e);
		}

		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (e == null)
				throw new ArgumentNullException("e");
			if (PropertyChanged != null)
				PropertyChanged(this, e);
		}

		#endregion

		#region Events

		/// <summary>
		/// This event is triggered when a section is added or removed
		/// </summary>
		public event NotifyCollectionChangedEventHandler SectionsCollectionChanged;
		/// <summary>
		/// Raised whenever any section attached through Insert reports that its selected values
		/// changed.
		/// </summary>
		public event EventHandler SelectedValuesChanged;
		#endregion

		#endregion

		#region Constructors

		/// <summary>
		/// Create a new Chapter
		/// </summary>
		/// <param name="id">Chapter Id</param>
		public Chapter(string id)
		{
			if (id == null)
				throw new ArgumentNullException("id");
			Id = id;
			sections = new ObservableCollection<Section>();
			// Forwards every change to the backing list, including Move, through
			// SectionsCollectionChanged.
			sections.CollectionChanged += new NotifyCollectionChangedEventHandler(sections_CollectionChanged);
		}

		/// <summary>
		/// Sets the fields directly, so no PropertyChanged is raised. The collection handler is
		/// attached afterwards in OnDeserialization.
		/// </summary>
		protected Chapter(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new ArgumentNullException("info");
			id = info.GetString("Chapter.Id");
			name = info.GetValue("Chapter.Name", typeof(IGlobalObject<string>)) as IGlobalObject<string>;
			description = info.GetValue("Chapter.Description", typeof(IGlobalObject<string>)) as IGlobalObject<string>;
			isReadOnly = info.GetBoolean("Chapter.IsReadOnly");
			isVisible = info.GetBoolean("Chapter.IsVisible");
			// The as cast yields null if the stored value is not an ObservableCollection<Section>.
			sections = info.GetValue("Chapter.Sections", typeof(ObservableCollection<Section>)) as ObservableCollection<Section>;
		}

		void sections_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			OnSectionsCollectionChanged(e);
		}
		#endregion

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		private void section_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Keeps the section's property name but uses the chapter as sender. A section's "Name"
			// change therefore looks like the chapter's own "Name" change.
			OnPropertyChanged(new PropertyChangedEventArgs(e.PropertyName));
		}

		#endregion
		#region IDataReferenceResolver Members

		public object Content
		{
			get { return this; }
		}

		/// <summary>
		/// Returns false so callers treat the chapter as an inner node whose path can continue into
		/// its sections.
		/// </summary>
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
				// CultureInfo has no == overload, so this is a reference check against the
				// InvariantCulture instance. If neither branch matches, "Name" falls through and
				// is looked up as a section Id.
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
			if (this[next] != null)
			{
				// The section Id element is consumed before delegating, so the section sees the
				// next element, for example "Name" after section Id "S1". An unknown Id throws
				// UndefinedReferenceException.
				path.Consume();
				return this[next].Resolve(path, culture);
			}
			else
				throw new UndefinedReferenceException();
		}

		#endregion

		#region IEquatable<Chapter> Members

		public bool Equals(Chapter other)
		{
			// object.Equals is used for the null test instead of the == operator. Ids then compare
			// ignoring case, so "Intro" equals "INTRO".
			if (object.Equals(other, null))
				return false;
			return string.Equals(Id, other.Id, StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		#region ISerializable Members
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new ArgumentNullException("info");
			// These keys must match the ones read by the serialization constructor.
			info.AddValue("Chapter.Id", id, typeof(string));
			info.AddValue("Chapter.Name", name, typeof(IGlobalObject<string>));
			info.AddValue("Chapter.Description", description, typeof(IGlobalObject<string>));
			info.AddValue("Chapter.IsReadOnly", isReadOnly, typeof(bool));
			info.AddValue("Chapter.IsVisible", isVisible, typeof(bool));
			info.AddValue("Chapter.Sections", sections, typeof(ObservableCollection<Section>));
		}
		#endregion

		#region IDeserializationCallback Members

		public void OnDeserialization(object sender)
		{
			// Re-attaches the list handler that the serialization constructor did not attach.
			sections.CollectionChanged += new NotifyCollectionChangedEventHandler(sections_CollectionChanged);
		}

		#endregion


		#region Fields
		private string id;
		private IGlobalObject<string> name;
		private IGlobalObject<string> description;
		private bool isReadOnly;
		/// <summary>
		/// A new chapter is visible unless set otherwise, while IsReadOnly starts false.
		/// </summary>
		private bool isVisible = true;
		private ObservableCollection<Section> sections;
		

		#endregion
	}
}
