using System;
using System.Collections;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Provides constraints on the fields a decoder must decode.
    /// </summary>
    public sealed class DecoderConstraints
    {

        /// <summary>
        /// There are two shared instances. An empty read-only list means no field is required; a
        /// null list means every field is required.
        /// </summary>
        private static DecoderConstraints noObjectFields = new DecoderConstraints(true);
        private static DecoderConstraints allObjectFields = new DecoderConstraints(false);
        private readonly IList<string> requiredFieldNames;

        private DecoderConstraints(bool isEmpty)
        {
            // Null is the all-fields marker that HasRequiredFields, RequireAllFields and Contains
            // test for.
            requiredFieldNames = isEmpty ? new List<string>().AsReadOnly() : null;
        }

        /// <summary>Gets an instance providing no constraints.</summary>
        /// <value>The unused.</value>
        public static DecoderConstraints Unused
        {
            get
            {
                // Returns null, not an instance, so code that receives Unused cannot call members
                // on it.
                return null;
            }
        }
        /// <summary>
        /// Provides constraints requiring no field.
        /// </summary>
        /// <value>An instance with no requirements.</value>
        public static DecoderConstraints NoObjectFields
        {
            get
            {
                return noObjectFields;
            }
        }

        /// <summary>
        /// Provides constraints requiring all fields.
        /// </summary>
        /// <value>An instance with requirements on all fields.</value>
        public static DecoderConstraints AllObjectFields
        {
            get
            {
                return allObjectFields;
            }
        }

        /// <summary>
        /// Gets the required field names.
        /// </summary>
        /// <value>
        /// The requirements to apply, <c>null</c> or empty meaning all fields.
        /// </value>
        public IList<string> RequiredFieldNames
        {
            get
            {
                return requiredFieldNames;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has required binary fields.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has required fields; otherwise, <c>false</c>.
        /// </value>
        public bool HasRequiredFields
        {
            get
            {
                // True for the null list (all fields) or any non-empty list. False only for an
                // empty list, such as NoObjectFields.
                return requiredFieldNames == null || requiredFieldNames.Count > 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance requires all fields.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance requires all fields; otherwise, <c>false</c>.
        /// </value>
        public bool RequireAllFields
        {
            get
            {
                return requiredFieldNames == null;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DecoderConstraints"/> class.
        /// </summary>
        /// <param name="dataFieldNames">The required field names.</param>
        public DecoderConstraints(IEnumerable<string> dataFieldNames)
        {
            if (dataFieldNames == null)
            {
                throw new ArgumentNullException("dataFieldNames");
            }
            // Copied into a read-only list, so later changes to the source have no effect. An
            // empty sequence behaves like NoObjectFields.
            requiredFieldNames = new List<string>(dataFieldNames).AsReadOnly();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DecoderConstraints"/> with the fields of the specified format.
        /// </summary>
        /// <param name="dataFields">The fields to convert into constraints.</param>
        public DecoderConstraints(IEnumerable<DataField> dataFields)
        {
            if (dataFields == null)
            {
                throw new ArgumentNullException("dataFields");
            }
            List<string> names = new List<string>();
            foreach (DataField f in dataFields)
            {
                // Null fields are skipped. Duplicate names are kept.
                if (f != null)
                {
                    names.Add(f.Name);
                }
            }
            requiredFieldNames = names.AsReadOnly();
        }

        /// <summary>
        /// Returns a <see cref="T:System.Boolean"/> telling whether such a required field is present in the list
        /// of <see cref="RequiredFieldNames"/>
        /// </summary>
        /// <param name="fieldName">Field.</param>
        /// <returns>
        /// A <c>Bool</c> indicating whether such a field is forced thru.
        /// </returns>
        /// <exception cref="ArgumentNullException">If fieldName is <c>null</c>.</exception>
        public bool Contains(string fieldName)
        {
            if (fieldName == null)
            {
                throw new ArgumentNullException("fieldName");
            }
            // With the null list every name matches. Otherwise List.Contains is used, which
            // compares names ordinally and with case sensitivity, unlike DataFieldGroup.
            return (requiredFieldNames == null || requiredFieldNames.Contains(fieldName));
        }
    }
}
