using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{
    /// <summary>
    /// Representation of a single mandatory question.
    /// </summary>
    [Serializable]
    public class RequiredStringQuestion : Question<string>
    {
        /// <summary>
        /// Initializes a new instance of the RequiredQuestion class by specifying its id.
        /// </summary>
        /// <param name="id">The question identifier, should be unique amongst all questions.</param>
        /// <exception cref="ArgumentNullException">id is null.</exception>
        public RequiredStringQuestion(string id)
            : base(id)
        {
        }

        ///<summary>
        /// Initializes a new instance of the <see cref="RequiredStringQuestion"/> class
        /// with serialized data.
        ///</summary>
        ///<param name="info">object which contains the information required to serialize the <see cref="RequiredStringQuestion"/></param>
        ///<param name="context">Container for a Stream</param>
        protected RequiredStringQuestion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="RequiredStringQuestion"/> is required.
        /// Not editable
        /// </summary>
        /// <value><c>true</c> if required; otherwise, <c>false</c>.</value>
        public override bool IsRequired
        {
            // This always returns true, whatever the stored flag holds. GetObjectData writes the
            // base field, which this setter never changes, so serialized data can carry false
            // while this getter still returns true.
            get { return true; }
            // Assignments are ignored and raise no PropertyChanged.
            set { }
        }
    }
}
