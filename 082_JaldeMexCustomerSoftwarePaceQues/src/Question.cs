using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms
{
    /// <summary>
    /// Represents the base representation of the <see cref="Question"/>.
    /// </summary>
    [Serializable]
    public abstract class Question : INotifyPropertyChanged, IDataReferenceResolver, ISerializable, IEquatable<Question>, IDeserializationCallback
    {
        /// <summary>
        /// raised when the selected values of the question changed
        /// </summary>
        public event EventHandler SelectedValuesChanged;

        /// <summary>
        /// Occurs when available values collection was changed
        /// </summary>
        public event NotifyCollectionChangedEventHandler AvailableValuesCollectionChanged;

        /// <summary>
        /// Raises the <see cref="AvailableValuesCollectionChanged"/> event.
        /// </summary>
        /// <param name="e">Event Arguments</param>
        /// <exception cref="ArgumentNullException">e</exception>
        protected void OnAvailableValuesCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (AvailableValuesCollectionChanged != null)
            {
                // Handlers receive the question as sender, not the inner collection.
                AvailableValuesCollectionChanged(this, e);
            }
        }

        /// <summary>
        /// Occurs when selected values collection was changed
        /// </summary>
        public event NotifyCollectionChangedEventHandler SelectedValuesCollectionChanged;

        /// <summary>
        /// Raises the <see cref="SelectedValuesCollectionChanged"/> event.
        /// </summary>
        /// <param name="e">Event Arguments</param>
        /// <exception cref="ArgumentNullException">e</exception>
        protected void OnSelectedValuesCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (SelectedValuesCollectionChanged != null)
            {
                SelectedValuesCollectionChanged(this, e);
            }
        }

        /// <summary>
        /// Occurs when default values collection was changed
        /// </summary>
        public event NotifyCollectionChangedEventHandler DefaultValuesCollectionChanged;

        /// <summary>
        /// Raises the <see cref="DefaultValuesCollectionChanged"/> event.
        /// </summary>
        /// <param name="e">Notify Collection Changed Event Argument</param>
        /// <exception cref="ArgumentNullException">e</exception>
        protected void OnDefaultValuesCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (DefaultValuesCollectionChanged != null)
            {
                DefaultValuesCollectionChanged(this, e);
            }
        }

        /// <summary>
        /// The question id
        /// </summary>
        private readonly string id;

        /// <summary>
        /// Is this Question required or optional?
        /// </summary>
        private bool isRequired;

        /// <summary>
        /// Is this Question is visible 
        /// </summary>
        private bool isVisible = true;

        /// <summary>
        /// Is this Question is read only ?
        /// </summary>
        private bool isReadOnly;

        /// <summary>
        /// Gets or sets a value indicating whether this Question is multivalued or not.
        /// </summary>
        private bool isMultiValued;

        /// <summary>
        /// Gets or sets a value indicating whether this Question is restricted, so that its available value could not be changed or not
        /// </summary>
        private bool isRestricted;
        /// <summary>
        /// Name and Description stay null until set. Resolve reads Name for the Name path, so
        /// it must be set before that path is resolved; an unset Description is undefined.
        /// </summary>
        private IGlobalObject<string> name;
        private IGlobalObject<string> description;

        /// <summary>
        /// Default value collection
        /// </summary>
        private ObservableCollection<QuestionValue> defaultValuesCollection;

        /// <summary>
        /// Value collection
        /// </summary>
        private ObservableCollection<QuestionValue> selectedValuesCollection;

        /// <summary>
        /// Possible custom values
        /// </summary>
        private ObservableCollection<QuestionValue> availableValuesCollection;

        /// <summary>
        /// Read-only wrappers, made once on first use
        /// </summary>
        private ReadOnlyObservableCollection<QuestionValue> defaultValuesReadOnly;
        private ReadOnlyObservableCollection<QuestionValue> availableValuesReadOnly;
        private ReadOnlyObservableCollection<QuestionValue> selectedValuesReadOnly;

        /// <summary>
        /// Initializes a new instance of the <see cref="Question"/> class with its id.
        /// </summary>
        protected Question(string id)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            this.id = id;

            // Each inner collection is wired so that its changes are raised again through the
            // question's own events, with the question as sender.
            defaultValuesCollection = new ObservableCollection<QuestionValue>();
            defaultValuesCollection.CollectionChanged += defaultValues_CollectionChanged;

            availableValuesCollection = new ObservableCollection<QuestionValue>();
            availableValuesCollection.CollectionChanged += availableValues_CollectionChanged;

            selectedValuesCollection = new ObservableCollection<QuestionValue>();
            selectedValuesCollection.CollectionChanged += selectedValues_CollectionChanged;
        }

        ///<summary>
        ///Initializes a new instance of the <see cref="Question"/> class
        /// with serialized data.
        ///</summary>
        ///<param name="info">object which contains the information required to serialize the <see cref="Question"/></param>
        ///<param name="context">Container for a Stream</param>
        protected Question(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Only the keys written by GetObjectData are read. Event subscribers are never stored,
            // so a deserialized question starts with no handlers.
            id = info.GetString("Question.Id");
            name = info.GetValue("Question.Name", typeof(IGlobalObject<string>)) as IGlobalObject<string>;
            description = info.GetValue("Question.Description", typeof(IGlobalObject<string>)) as IGlobalObject<string>;
            availableValuesCollection = info.GetValue("Question.AvailableValues", typeof(ObservableCollection<QuestionValue>)) as ObservableCollection<QuestionValue>;
            defaultValuesCollection = info.GetValue("Question.DefaultValues", typeof(ObservableCollection<QuestionValue>)) as ObservableCollection<QuestionValue>;
            isMultiValued = info.GetBoolean("Question.IsMultiValued");
            isReadOnly = info.GetBoolean("Question.IsReadOnly");
            isRequired = info.GetBoolean("Question.IsRequired");
            isRestricted = info.GetBoolean("Question.IsRestricted");
            isVisible = info.GetBoolean("Question.IsVisible");

            // Selected values are not part of the serialized data, so the selection always starts
            // empty after deserialization. No handlers are attached here; OnDeserialization
            // attaches them once the whole graph is rebuilt.
            selectedValuesCollection = new ObservableCollection<QuestionValue>();
        }

        /// <summary>
        /// Function on collection changed
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Notify Collection Changed Event Argument</param>
        private void defaultValues_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnDefaultValuesCollectionChanged(e);
        }

        /// <summary>
        /// Function on collection changed
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Notify Collection Changed Event Argument</param>
        private void availableValues_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnAvailableValuesCollectionChanged(e);
        }

        /// <summary>
        /// Function on collection changed
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Notify Collection Changed Event Argument</param>
        private void selectedValues_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnSelectedValuesCollectionChanged(e);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Question"/> class with its id and available values.
        /// </summary>
        /// <param name="id">the Id</param>
        /// <param name="values">Available Values</param>
        /// <exception cref="System.ArgumentNullException">values</exception>
        protected Question(string id, IEnumerable<QuestionValue> values)
            : this(id)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            // This replaces the empty collection made by this(id). The new instance has no handler
            // yet, so it is attached again. The items are copied once, so later changes to the
            // values sequence do not reach the question.
            availableValuesCollection = new ObservableCollection<QuestionValue>(values);
            availableValuesCollection.CollectionChanged += availableValues_CollectionChanged;
        }

        /// <summary>
        /// Gets a unique identifier amongst all questions that pertains to the form
        /// </summary>
        /// <value>The id.</value>
        public string Id
        {
            get { return id; }
        }

        /// <summary>
        /// Gets or sets a value indicating the question's name. This element is mandatory.
        /// </summary>
        /// <value>The name or tittle of this Question</value>
        public IGlobalObject<string> Name
        {
            get { return name; }
            set
            {
                // This is a reference comparison. Assigning the same instance raises nothing,
                // while a different instance with equal texts still raises PropertyChanged.
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Name"));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the question's description. This element is optional.
        /// </summary>
        /// <value>The description of this Question.</value>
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

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Question"/> is required (not null).
        /// </summary>
        /// <value><c>true</c> if required; otherwise, <c>false</c>.</value>
        public virtual bool IsRequired
        {
            get { return isRequired; }
            set
            {
                if (isRequired != value)
                {
                    isRequired = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsRequired"));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Question"/> is is visible or not.
        /// </summary>
        /// <value><c>true</c> if is visible; otherwise, <c>false</c>.</value>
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

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Question"/> is read only or not.
        /// </summary>
        /// <value><c>true</c> if is read only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }

            set
            {
                if (isReadOnly != value)
                {
                    isReadOnly = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsReadOnly"));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Question"/> is multivalued or not.
        /// </summary>
        /// <value><c>true</c> if is multi valued; otherwise, <c>false</c>.</value>
        public bool IsMultiValued
        {
            get
            {
                return isMultiValued;
            }

            set
            {
                if (isMultiValued != value)
                {
                    isMultiValued = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsMultiValued"));
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is restricted.
        /// </summary>
        public bool IsRestricted
        {
            get { return isRestricted; }
            set
            {
                if (isRestricted != value)
                {
                    isRestricted = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsRestricted"));
                }
            }
        }

        /// <summary>
        /// Gets a read-only list representing the values defined by the designer.
        /// </summary>
        public IList<QuestionValue> DefaultValues
        {
            get
            {
                // A read-only wrapper is made on first call and reused. It follows later changes of the
                // inner collection.
                return defaultValuesReadOnly ?? (defaultValuesReadOnly = new ReadOnlyObservableCollection<QuestionValue>(defaultValuesCollection));
            }
        }

        /// <summary>
        /// Gets a read-only list representing the values defined by the designer.
        /// </summary>
        public IList<QuestionValue> AvailableValues
        {
            get
            {
                return availableValuesReadOnly ?? (availableValuesReadOnly = new ReadOnlyObservableCollection<QuestionValue>(availableValuesCollection));
            }
        }

        /// <summary>
        /// Gets a read-only list representing the values selected by the user.
        /// If not have user value, the list will be empty.
        /// </summary>
        public IList<QuestionValue> SelectedValues
        {
            get
            {
                return selectedValuesReadOnly ?? (selectedValuesReadOnly = new ReadOnlyObservableCollection<QuestionValue>(selectedValuesCollection));
            }
        }

        /// <summary>
        /// Gets a read-only list representing the values defined by the designer.
        /// </summary>
        protected ObservableCollection<QuestionValue> DefaultValuesCollection
        {
            // Changes made through these protected collections raise the CollectionChanged events
            // but not PropertyChanged. Callers raise PropertyChanged themselves, as Add and Remove
            // in Question<T> do.
            get
            {
                return defaultValuesCollection;
            }
        }

        /// <summary>
        /// Gets a read-only list representing the values defined by the designer.
        /// </summary>
        protected ObservableCollection<QuestionValue> AvailableValuesCollection
        {
            get { return availableValuesCollection; }
        }

        /// <summary>
        /// Gets a read-only list representing the values selected by the user.
        /// If not have user value, the list will be empty.
        /// </summary>
        protected ObservableCollection<QuestionValue> SelectedValuesCollection
        {
            get { return selectedValuesCollection; }
        }

        /// <summary>
        /// Gets the type for values of this <see cref="Question"/>.
        /// </summary>
        /// <value>The type for values of this <see cref="Question"/>.</value>
        public virtual Type ValueType
        {
            // Equals compares this type, so a derived type must override it to tell questions of
            // different value types apart.
            get { return typeof(Object); }
        }

        /// <summary>
        /// Sets the selected values of this <see cref="Question"/> that may be used by 3rd party.
        /// </summary>
        /// <param name="values">The <see cref="IEnumerable&lt;QuestionValue&gt;"/> object that contains defined values.</param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="values"/> is null
        /// </exception>
        /// <exception cref="ArgumentException">
        /// If <paramref name="values"/> contains unavailable values
        /// </exception>
        /// <exception cref="ArgumentException">
        /// If the question is not multiValued though there is more than one available value in collection <paramref name="values"/>
        /// </exception>
        public void SetAsActive(IEnumerable<QuestionValue> values)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            // In a restricted question every value must match an available one by Id. Unrestricted
            // questions accept any value, even one absent from the available values.
            if (IsRestricted)
            {
                foreach (QuestionValue value in values)
                {
                    if (!availableValuesCollection.Select(val => val.Id).Contains(value.Id))
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ExceptionResource.UnavailableValue, value.Id));
                    }
                }
            }

            // The values sequence is walked up to three times (check, count, copy), so it should
            // yield the same items each time.
            if (!IsMultiValued && values.ToList().Count > 1)
            {
                throw new ArgumentException(ExceptionResource.NonMultivaluedQuestion);
            }

            // All checks run before Clear, so a rejected call leaves the previous selection
            // untouched. Clear raises a Reset change and each Add raises its own.
            // SelectedValuesChanged and PropertyChanged then fire once.
            selectedValuesCollection.Clear();
            foreach (QuestionValue item in values)
            {
                selectedValuesCollection.Add(item);
            }

            if (SelectedValuesChanged != null)
            {
                SelectedValuesChanged(this, new EventArgs());
            }

            OnPropertyChanged(new PropertyChangedEventArgs("SelectedValues"));
        }

        /// <summary>
        /// Sets the default values of this <see cref="Question{T}"/>.
        /// </summary>
        /// <param name="values">The <see cref="IEnumerable&lt;QuestionValue&gt;"/> object that contains defined values.</param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="values"/> is null
        /// </exception>
        /// <exception cref="ArgumentException">
        /// If <paramref name="values"/> contains unavailable values
        /// </exception>
        /// <exception cref="ArgumentException">
        /// If the question is not multiValued though there is more than one available value in collection <paramref name="values"/>
        /// </exception>
        public void SetAsDefault(IEnumerable<QuestionValue> values)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            if (IsRestricted)
            {
                foreach (QuestionValue value in values)
                {
                    // Unlike SetAsActive, membership here relies on the collection's Contains, so
                    // it rests on QuestionValue equality rather than on Id alone.
                    if (!availableValuesCollection.Contains(value))
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Question is restricted. Value {0} is not in available values", value.Id));
                    }
                }
            }

            if (!IsMultiValued && values.ToList().Count > 1)
            {
                throw new ArgumentException(ExceptionResource.NonMultivaluedQuestion);
            }

            // As in SetAsActive, nothing is cleared until every check has passed. Only the
            // collection events and one PropertyChanged are raised; there is no counterpart to
            // SelectedValuesChanged.
            defaultValuesCollection.Clear();
            foreach (QuestionValue item in values)
            {
                defaultValuesCollection.Add(item);
            }

            OnPropertyChanged(new PropertyChangedEventArgs("DefaultValues"));
        }

        /// <summary>
        /// Ges the specified value id.
        /// This method implements a indexer.
        /// </summary>
        /// <param name="valueId">The value id.</param>
        /// <returns>the value with the value id <paramref name="valueId"/>; null if not found</returns>
        public QuestionValue this[string valueId]
        {
            get
            {
                // The lookup ignores case and returns the first match. A null id gives null
                // instead of throwing.
                return (valueId == null) ? null : availableValuesCollection.FirstOrDefault(v => string.Equals(v.Id, valueId, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged" /> event.
        /// </summary>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        public object Content
        {
            get { return SelectedValues; }
        }

        public bool IsLeaf
        {
            get { return false; }
        }

        /// <summary>
        /// This method used to specify a specific culture in references path (Myscript/CulturalInfos/Label[en-US]), currently it will be by default CurrentCulture.
        /// </summary>
        /// <param name="path">Path of the reference to resolve</param>
        /// <param name="culture">The culture to use to retrieve the value</param>
        /// <returns>The resolved reference</returns>
        /// <exception cref="UndefinedReferenceException">If path is malformed or if reference does not exists</exception>
        public IDataReferenceResolver Resolve(DataReference path, CultureInfo culture)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            string current = path.Current;

            if (current == "Name")
            {
                // The invariant culture is compared by reference and mapped to the default text.
                if (culture == CultureInfo.InvariantCulture)
                {
                    return new ReflectionResolver(Name.Default);
                }

                // A culture missing from AvailableCultures is not an error at this point. The
                // segment "Name" then fails every later test and ends in
                // UndefinedReferenceException.
                if (Name.AvailableCultures.Contains(culture))
                {
                    return new ReflectionResolver(Name[culture]);
                }
            }

            if (current == "Description" && Description != null)
            {
                if (culture == CultureInfo.InvariantCulture)
                {
                    return new ReflectionResolver(Description.Default);
                }

                if (Description.AvailableCultures.Contains(culture))
                {
                    return new ReflectionResolver(Description[culture]);
                }
            }

            if (current == "IsAvailable")
            {
                // This is true when either a selection or a default exists, even if the other list
                // is empty.
                return new ReflectionResolver(SelectedValues.Count > 0 || DefaultValues.Count > 0);
            }

            if (current == "DefaultValuesList")
            {
                return new ReflectionResolver(DefaultValues);
            }

            if (current == "AvailableValuesList")
            {
                return new ReflectionResolver(AvailableValues);
            }

            if (current == "SelectedValuesList")
            {
                return new ReflectionResolver(SelectedValues);
            }

            // A numeric segment is parsed with the given culture and picks an entry, preferring
            // selected values over defaults. Example: with 2 selected and 3 default values, "1"
            // resolves SelectedValues[1], "2" resolves DefaultValues[2] and "3" throws.
            int index = -1;

            if (int.TryParse(path.Current, NumberStyles.Any, culture, out index) && index >= 0)
            {
                if (SelectedValues.Count > index)
                {
                    // The index segment is consumed only when a matching value exists; that value
                    // then resolves the rest of the path.
                    path.Consume();
                    return SelectedValues[index].Resolve(path, culture);
                }
                else if (DefaultValues.Count > index)
                {
                    path.Consume();
                    return DefaultValues[index].Resolve(path, culture);
                }
                else
                {
                    throw new UndefinedReferenceException();
                }
            }

            throw new UndefinedReferenceException();
        }

        /// <summary>
        /// Compares values of the Question
        /// </summary>
        /// <param name="other">The object with which to compare the current object</param>
        /// <returns>True if equals</returns>
        public bool Equals(Question other)
        {
            // The static object.Equals is used here, so this is a plain null test and does not
            // recurse into this method.
            if (Equals(other, null))
            {
                return false;
            }

            // Two questions are equal when their value types match and their Ids match ignoring
            // case. Names, flags and values are not compared.
            return ValueType == other.ValueType && string.Equals(Id, other.Id, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:SerializationInfo"/>
        /// with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:StreamingContext"/> that contains contextual information about the source or destination.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // These keys must match those read by the serialization constructor. Derived types
            // that store more data should call this method first.
            info.AddValue("Question.Id", id);
            info.AddValue("Question.Name", name);
            info.AddValue("Question.Description", description);
            info.AddValue("Question.AvailableValues", availableValuesCollection);
            info.AddValue("Question.DefaultValues", defaultValuesCollection);
            info.AddValue("Question.IsMultiValued", isMultiValued);
            info.AddValue("Question.IsReadOnly", isReadOnly);
            info.AddValue("Question.IsRequired", isRequired);
            info.AddValue("Question.IsRestricted", isRestricted);
            info.AddValue("Question.IsVisible", isVisible);
        }

        /// <summary>
        /// Runs when the entire object graph has been deserialized.
        /// </summary>
        /// <param name="sender">The object that initiated the callback. The functionality for this parameter is not currently implemented.</param>
        public void OnDeserialization(object sender)
        {
            // The serialization constructor attaches no handlers. Without these lines, the inner
            // collections would change without raising the question's events after
            // deserialization.
            defaultValuesCollection.CollectionChanged += defaultValues_CollectionChanged;
            availableValuesCollection.CollectionChanged += availableValues_CollectionChanged;
            selectedValuesCollection.CollectionChanged += selectedValues_CollectionChanged;
        }
    }
}
