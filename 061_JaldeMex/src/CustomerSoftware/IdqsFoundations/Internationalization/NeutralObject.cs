/*
 * Wraps one value that Default and every culture lookup return unchanged; no per-culture entries
 * exist. GetObjectData writes the value under "value" with its static type T, and the protected
 * constructor reads it back with the same name and type, so the two must change together.
 */
namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// Wraps a single value that is returned for every culture. AvailableCultures is empty, which
    /// means no specific culture is listed.
    /// </summary>
    [Serializable]
    public class NeutralObject<T> : IGlobalObject<T>, ISerializable, IComparable
    {
        private readonly T value;

        #region Constructors
        public NeutralObject(T value) 
        {
            // When T is a value type, the boxed value is never null, so only a reference type can
            // make this check fire.
            if (value == null)
                throw new ArgumentNullException("value");

            this.value = value;
        }
        #endregion

        #region serialization support
        protected NeutralObject(SerializationInfo info, StreamingContext context)
        {
            // The stored value is restored as-is, without the null check that the constructor
            // applies.
            value = (T)info.GetValue("value", typeof(T));
        }

        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand, 
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("value", value, typeof(T));       
        }
        #endregion

        /// <summary>
        /// The culture argument is never read, so even a null culture returns the value.
        /// </summary>
        public T this[CultureInfo culture]
        {
            get
            {
                return value;
            }
        }

        public IEnumerable<CultureInfo> AvailableCultures
        {
            get
            {
                // Builds a new list on each call, so a caller may change the returned list without
                // affecting this object or later calls.
                return new List<CultureInfo>();
            }
        }

        public T Default
        {
            get 
            {
                return value; 
            }
        }


        public override string ToString()
        {
            // Throws NullReferenceException when value is null, which the deserializing
            // constructor can leave in place.
            return value.ToString();
        }

        public int CompareTo(object obj)
        {
            // Only a NeutralObject with the same T is compared. Any other argument, including
            // null, returns 1.
            var other = obj as NeutralObject<T>;
            if (other == null)
                return 1;

            if (this.value == null)
            {
                if (other.value == null)
                    return 0;
                else
                    return -1;
            }
            else
            {
                // If T is comparable, values are compared directly; otherwise their ToString
                // results are compared.
                if (typeof(IComparable).IsAssignableFrom(typeof(T)))
                {
                    var comparable = this.value as IComparable;
                    // For NeutralObject<int> values 3 and 5, int is IComparable, so 3.CompareTo(5)
                    // gives a negative number. With T as object, the string branch runs even when
                    // the runtime values are comparable.
                    return comparable.CompareTo(other.value);
                }
                else
                {
                    return this.ToString().CompareTo(other.ToString());
                }
            }
        }

        #region explicit interface implementation
        object IGlobalObject.this[CultureInfo culture]
        {
            get
            {
                return this[culture];
            }
        }

        IEnumerable IGlobalObject.AvailableCultures
        {
            get
            {
                return AvailableCultures;
            }
        }

        object IGlobalObject.Default
        {
            get
            {
                return Default;
            }
        }
        #endregion
    }
}
