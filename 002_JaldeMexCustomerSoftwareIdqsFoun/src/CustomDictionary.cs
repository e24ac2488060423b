using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Linq;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement
{
	/// <summary>
	/// Provides an implementation of a Dictionary with event for modification.
	/// </summary>
	/// <typeparam name="U">The type of the keys in the dictionary.</typeparam>
	/// <typeparam name="V">The type of the values in the dictionary.</typeparam>
	[Serializable()]
	internal class CustomDictionary<U, V> : IDictionary<U, V>, ISerializable, IDeserializationCallback
	{
		/// <summary>
		/// Every operation delegates to this dictionary. Events are raised only after it has
		/// changed.
		/// </summary>
		private Dictionary<U, V> dic = new Dictionary<U, V>();

		/// <summary>
		/// Initializes a new instance of the CustomDictionary class.
		/// </summary>
		public CustomDictionary()
		{
		}

		#region ISerializable Members

		/// <summary>Gets the object data needed to serialize the current instance.</summary>
		/// <remarks>This routine can only be invoked by the .Net serialization mechanism.</remarks>
		/// <param name="info">An implementation of .Net's Serialization.SerializationInfo (not null)</param>
		/// <param name="context">A streaming context.</param>
		/// <exception cref="System.ArgumentNullException">info is null.</exception>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new ArgumentNullException("info");

			info.AddValue("dictionary", dic, typeof(Dictionary<U, V>));
		}

		#endregion

		/// <summary>Initializes a new instance of the CustomDictionary class.</summary>
		/// <remarks>This constructor is used by .Net deserialization and is protected for security.</remarks>
		/// <param name="info">An implementation of .Net's Serialization.SerializationInfo (not null)</param>
		/// <param name="context">A streaming context.</param>
		/// <exception cref="System.ArgumentNullException">info is null.</exception>
		protected CustomDictionary(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new System.ArgumentNullException("info");

			// The restored dictionary is only fully usable after OnDeserialization has run on it.
			dic = info.GetValue("dictionary", typeof(Dictionary<U, V>)) as Dictionary<U, V>;
		}

		/// <summary>
		/// Initializes a new instance of the CustomDictionary class using a pre-existing dictionary.
		/// </summary>
		/// <param name="dictionary">The dictionary to copy keys and values from.</param>
		public CustomDictionary(IDictionary<U, V> dictionary)
		{
			// Copy the entries into a new dictionary
			dic = new Dictionary<U, V>(dictionary);
		}

		/// <summary>
		/// Event triggered when a new key is added to the dictionary.
		/// </summary>
		public event EventHandler<EventArgs<U>> ItemAdded;
		protected void OnItemAdded(EventArgs<U> e)
		{
			if (e == null)
				throw new ArgumentNullException("e");
			// With no subscribers, raising the event does nothing.
			if (ItemAdded != null)
				ItemAdded(this, e);
		}

		/// <summary>
		/// Event triggered when a key is removed from the dictionary.
		/// </summary>
		public event EventHandler<EventArgs<V>> ItemRemoved;
		protected void OnItemRemoved(EventArgs<V> e)
		{
			if (e == null)
				throw new ArgumentNullException("e");
			if (ItemRemoved != null)
				ItemRemoved(this, e);
		}
		public void Add(U key, V value)
		{
			// A duplicate key throws here, before the event, so no ItemAdded is raised for a
			// failed add.
			dic.Add(key, value);
			// Triger the event
			OnItemAdded(new EventArgs<U>(key));
		}

		public bool ContainsKey(U key)
		{
			return dic.ContainsKey(key);
		}

		public ICollection<U> Keys
		{
			get { return dic.Keys; }
		}

		public bool Remove(U key)
		{
			// The value is captured first because the removed event carries the value, not the
			// key, and it is gone after Remove.
			V value = default(V);
			// Keep the value for the event.
			if (dic.ContainsKey(key))
				value = dic[key];
			bool result = dic.Remove(key);
			// Triger the event if succeded
			if (result)
				OnItemRemoved(new EventArgs<V>(value));
			return result;
		}

		public bool TryGetValue(U key, out V value)
		{
			return dic.TryGetValue(key, out value);
		}

		public ICollection<V> Values
		{
			get { return dic.Values; }
		}

		public V this[U key]
		{
			get
			{
				return dic[key];
			}
			set
			{
				// Replacing an existing key raises ItemRemoved with the old value and then
				// ItemAdded. A new key raises only ItemAdded.
				if (dic.ContainsKey(key))
				{
					// Delete the old value and send remove event.
					V oldValue = dic[key];
					if (dic.Remove(key))
						// Triger the event.
						OnItemRemoved(new EventArgs<V>(oldValue));
				}

				dic[key] = value;
				OnItemAdded(new EventArgs<U>(key));
			}
		}

		public void Add(KeyValuePair<U, V> item)
		{
			dic.Add(item.Key, item.Value);
			OnItemAdded(new EventArgs<U>(item.Key));
		}

		public void Clear()
		{
			// To have the event we must make a copy.
			ICollection<V> values = new List<V>(dic.Values);

			// Events fire after clearing, so handlers see an already empty dictionary. They get
			// one ItemRemoved per former value, for example 3 events for 3 entries.
			dic.Clear();

			// Triger the event
			foreach (V value in values)
				OnItemRemoved(new EventArgs<V>(value));
		}

		public bool Contains(KeyValuePair<U, V> item)
		{
			return dic.Contains(item);
		}

		public void CopyTo(KeyValuePair<U, V>[] array, int arrayIndex)
		{
		}

		public int Count
		{
			get { return dic.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(KeyValuePair<U, V> item)
		{
			V value = default(V);
			// Keep the value for the event.
			if (dic.ContainsKey(item.Key))
				value = dic[item.Key];
			bool result = dic.Remove(item.Key);
			// Triger the event if succeded
			if (result)
				OnItemRemoved(new EventArgs<V>(value));
			return result;
		}

		public IEnumerator<KeyValuePair<U, V>> GetEnumerator()
		{
			// This is the inner dictionary's enumerator, so changing the dictionary while
			// enumerating throws InvalidOperationException.
			return dic.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void OnDeserialization(Object sender)
		{
			// The inner dictionary must finish rebuilding before the events fire, so handlers can
			// read it. GetObjectData stores only the dictionary, so no handlers are attached at
			// this point.
			dic.OnDeserialization(this);
			// Probaly not needed but to mimic Add behavior we implement it.
			foreach (U key in dic.Keys)
			{
				OnItemAdded(new EventArgs<U>(key));
			}
		}


	}
}
