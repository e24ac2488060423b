using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms
{
    /// <summary>
    /// Represents the <see cref="Question"/> object.
    /// </summary>
    /// <typeparam name="T">Type of values defined by this question</typeparam>
    [Serializable]
    public class Question<T> : Question
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Question{T}"/> class with its id.
        /// </summary>
        /// <param name="id">the Id</param>
        public Question(string id)
            : base(id)
        {
            // The base constructor has already run at this point. A type T that is not marked
            // serializable is refused, so the question's values can go through GetObjectData.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException(ExceptionResource.ErrorMessageTypeNotSerializable);
            }
        }

        ///<summary>
        /// Initializes a new instance of the <see cref="Question{T}"/> class
        /// with serialized data.
        ///</summary>
        ///<param name="info">object which contains the information required to serialize the <see cref="Question{T}"/></param>
        ///<param name="context">Container for a Stream</param>
        protected Question(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Question{T}"/> class with its id and available values.
        /// </summary>
        /// <param name="id">The Id</param>
        /// <param name="values">Available Values</param>
        /// <exception cref="System.ArgumentNullException">values</exception>
        public Question(string id, IEnumerable<QuestionValue<T>> values)
            : base(id, values.Cast<QuestionValue>())
        {
            // This is the same check as in the id-only constructor, made after the base has stored
            // the values.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException(ExceptionResource.ErrorMessageTypeNotSerializable);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Question{T}"/> class with its id and available values.
        /// </summary>
        /// <param name="id">the Id</param>
        /// <param name="values">Available values</param>
        /// <exception cref="System.ArgumentNullException">values</exception>
        /// <exception cref="System.ArgumentException">value type isn't The one of this Question</exception>
        public Question(string id, IEnumerable<QuestionValue> values)
            : this(id)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            // Every value's ValueType must equal typeof(T). Values before the first mismatch are
            // already added, but the throw discards the new instance. Each Add raises
            // AvailableValuesCollectionChanged.
            foreach (QuestionValue val in values)
            {
                if (val.ValueType != ValueType)
                {
                    throw new ArgumentException("Type is not correct");
                }

                AvailableValuesCollection.Add(val);
            }
        }

        /// <summary>
        /// Gets a read-only list representing the values defined by the designer.
        /// </summary>
        public ObservableCollection<QuestionValue<T>> DefaultValues
        {
            get
            {
                // A fresh copy is made on each call, so changes to it never reach the question. An
                // entry that is not a QuestionValue<T> appears as null. This property hides the
                // base one, so callers holding a Question reference get the read-only view
                // instead.
                ObservableCollection<QuestionValue<T>> collection = new ObservableCollection<QuestionValue<T>>();
                {
                    foreach (QuestionValue value in DefaultValuesCollection)
                    {
                        collection.Add(value as QuestionValue<T>);
                    }

                    return collection;
                }
            }
        }

        /// <summary>
        /// Gets a read-only list representing the values defined by the designer.
        /// </summary>
        public ObservableCollection<QuestionValue<T>> AvailableValues
        {
            get
            {
                // This follows the same copying rule as DefaultValues.
                ObservableCollection<QuestionValue<T>> collection = new ObservableCollection<QuestionValue<T>>();
                {
                    foreach (QuestionValue value in AvailableValuesCollection)
                    {
                        collection.Add(value as QuestionValue<T>);
                    }

                    return collection;
                }
            }
        }

        /// <summary>
        /// Gets a read-only list representing the values selected by the user.
        /// If not have user value, the list will be empty.
        /// </summary>
        public ObservableCollection<QuestionValue<T>> SelectedValues
        {
            get
            {
                // This follows the same copying rule as DefaultValues.
                ObservableCollection<QuestionValue<T>> collection = new ObservableCollection<QuestionValue<T>>();
                {
                    foreach (QuestionValue value in SelectedValuesCollection)
                    {
                        collection.Add(value as QuestionValue<T>);
                    }

                    return collection;
                }
            }
        }

        /// <summary>
        /// Adds the value to the end of this <see cref="Question{T}"/>.
        /// </summary>
        /// <param name="value">The <see cref="QuestionValue&lt;T&gt;"/> object that contains defined value.</param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="value"/> is null
        /// </exception>
        /// <exception cref="ArgumentException">
        /// If <paramref name="value"/> already exists in the values collection
        /// </exception>
        public void Add(QuestionValue<T> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Duplicates are detected by Id using default string equality, so Ids differing only
            // in case are both accepted.
            if (AvailableValuesCollection.Select(val => val.Id).Contains(value.Id))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ExceptionResource.ValueAlreadyExists, value.Id));
            }

            // AvailableValues.Count is the end position, so the value is appended. PropertyChanged
            // fires only when InsertValue reports success.
            if (InsertValue(AvailableValues.Count, value))
            {
                OnPropertyChanged(new PropertyChangedEventArgs("AvailableValues"));
            }
        }

        /// <summary>
        /// Move the value.
        /// </summary>
        /// <param name="oldIndex">Index of old place.</param>
        /// <param name="newIndex">Index of new place.</param>
        public void Move(int oldIndex, int newIndex)
        {
            if (MoveValue(oldIndex, newIndex))
            {
                OnPropertyChanged(new PropertyChangedEventArgs("AvailableValues"));
            }
        }

        /// <summary>
        /// Removes the value from this <see cref="Question{T}"/>.
        /// </summary>
        /// <param name="value">The <see cref="QuestionValue&lt;T&gt;"/> object that contains defined value.</param>
        /// <returns><c>true</c> if success; otherwise false.</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="value"/> is null</exception>
        /// <exception cref="ArgumentException">If this question is restricted and value is selected</exception>
        public bool Remove(QuestionValue<T> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // A restricted question refuses to drop a value that is currently selected. The check
            // runs before anything is removed.
            if (IsRestricted && SelectedValuesCollection.Contains(value))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Question is restricted. Value {0} is selected, so can not be removed", value.Id));
            }

            // IndexOf relies on QuestionValue equality. A value that is not found makes the method
            // return false without raising any event.
            int index = AvailableValuesCollection.IndexOf(value);

            if (index != -1 && RemoveValue(index))
            {
                // AvailableValues is announced before the value is taken out of the defaults and
                // the selection, so handlers of this first event still see it there.
                OnPropertyChanged(new PropertyChangedEventArgs("AvailableValues"));

                if (DefaultValuesCollection.Contains(value))
                {
                    DefaultValuesCollection.Remove(value);
                    OnPropertyChanged(new PropertyChangedEventArgs("DefaultValues"));
                }

                if (SelectedValuesCollection.Contains(value))
                {
                    SelectedValuesCollection.Remove(value);
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedValues"));
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Inserts an item to this <see cref="Question{T}"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which value should be inserted</param>
        /// <param name="value">The object to insert.</param>
        /// <returns><c>true</c> if success; otherwise false.</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="value"/> is null</exception>
        /// <exception cref="ArgumentOutOfRangeException">If index is out of range</exception>
        protected virtual bool InsertValue(int index, QuestionValue<T> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // The index may equal Count, which appends the value.
            if (index < 0 || index > AvailableValues.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            AvailableValuesCollection.Insert(index, value);
            return true;
        }

        /// <summary>
        /// Removes an item to this <see cref="Question{T}"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which value should be removed</param>
        /// <returns><c>true</c> if success; otherwise false.</returns>
        /// <exception cref="ArgumentOutOfRangeException">If index is out of range</exception>
        protected virtual bool RemoveValue(int index)
        {
            if (index < 0 || index >= AvailableValues.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            AvailableValuesCollection.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Move value in this question. This function moves an item, currently at index <paramref name="oldIndex"/> to a new index <paramref name="newIndex"/>.
        /// </summary>
        /// <param name="oldIndex"> The index of the item to move.</param>
        /// <param name="newIndex">The index indicating where to move the item.</param>
        /// <returns><c>true</c> if success; otherwise false.</returns>
        protected virtual bool MoveValue(int oldIndex, int newIndex)
        {
            // ObservableCollection.Move throws ArgumentOutOfRangeException for an invalid index,
            // so Move raises no PropertyChanged in that case.
            AvailableValuesCollection.Move(oldIndex, newIndex);
            return true;
        }

        /// <summary>
        /// Ges the specified value id.
        /// This method implements a indexer.
        /// </summary>
        /// <param name="valueId">The value id.</param>
        /// <returns>the value with the value id <paramref name="valueId"/>; null if not found</returns>
        public new QuestionValue<T> this[string valueId]
        {
            get
            {
                // Unlike the base indexer, Ids are compared here with ==, which is case-sensitive.
                // A call made through a Question reference uses the base indexer instead.
                foreach (QuestionValue val in AvailableValuesCollection)
                {
                    if (val.Id == valueId)
                    {
                        return val as QuestionValue<T>;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the type for values of this <see cref="Question{T}"/>.
        /// </summary>
        /// <value>The type for values of this <see cref="Question{T}"/>.</value>
        public override Type ValueType
        {
            // Equals and the type check in the constructor taking QuestionValue items both rely on
            // this value.
            get { return typeof(T); }
        }
    }
}
