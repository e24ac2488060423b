using System;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    /// <summary>
    /// A raw annotation value and its declared type, formatted with the invariant culture.
    /// </summary>
    public class AnnotationValue
    {
        #region Fields

        private object value;
        private AnnotationValueType type;

        #endregion

        #region Constructeurs

        public AnnotationValue(object value, AnnotationValueType type)
        {
            this.value = value;
            this.type = type;
        }

        #endregion

        #region Properties

        public object Value
        {
            get { return value; }
        }

        public AnnotationValueType AnnotationType
        {
            get { return type; }
        }

        public string DisplayValue
        {
            get
            {
                string result = "";
                // The value must match the declared type, or the cast throws InvalidCastException;
                // a null String value throws NullReferenceException, and any other type yields "".
                switch( type)
                {
                    case AnnotationValueType.Float:
                        result = ((double)value).ToString(CultureInfo.InvariantCulture);
                        break;
                    case AnnotationValueType.Int:
                        result = ((int)value).ToString(CultureInfo.InvariantCulture);
                        break;

                    case AnnotationValueType.String:
                        result = (value as string).ToString(CultureInfo.InvariantCulture);
                        break;
                }
                return result;
            }
        }

        #endregion
    }
}
