namespace JaldeMex.CustomerSoftware.Pace.QuestionForms
{
    using System;
    using System.Runtime.Serialization;

    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;

    /// <summary>
    /// Defines the value a <see cref="Question{T}"/>.
    /// The generic type have to be serializable.
    /// </summary>
    /// <typeparam name="T">Generic type of the value.</typeparam>
    [Serializable]
    public sealed class QuestionValue<T> : QuestionValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionValue{T}"/> class.
        /// </summary>
        /// <param name="id">Question identifier.</param>
        /// <param name="value">Value.</param>
        public QuestionValue(string id, T value)
            : base(id, value)
        {
            // The check runs after the base constructor, so a null value fails first with
            // ArgumentNullException. Only the declared type T is tested, not the runtime type of
            // the value.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException(ExceptionResource.ErrorMessageArgumentNotSerializable, "value");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionValue{T}"/> class. Constructor.
        /// </summary>
        /// <param name="info">
        /// serialization info.
        /// </param>
        /// <param name="context">
        /// serialization context.
        /// </param>
        private QuestionValue(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public new T Value
        {
            get
            {
                // The cast is made through object, so generic value types unbox correctly. A
                // stored value that is not a T throws InvalidCastException here.
                return (T)(object)base.Value;
            }
        }

        /// <summary>
        /// Gets the value type.
        /// </summary>
        public override Type ValueType
        {
            get
            {
                // This type takes part in Equals, so a QuestionValue<string> and a
                // QuestionValue<Person> with the same id are not equal.
                return typeof(T);
            }
        }
    }
}
