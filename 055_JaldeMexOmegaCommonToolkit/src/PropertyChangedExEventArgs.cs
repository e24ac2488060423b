using System;
using System.ComponentModel;

namespace JaldeMex.Omega.Common.Toolkit
{
    /// <summary>
    /// Carries the changed property's type alongside its name, so listeners can react by type.
    /// </summary>
    public class PropertyChangedExEventArgs : PropertyChangedEventArgs
    {
        public Type PropertyType { get; set; }

        public PropertyChangedExEventArgs(String propertyName, Type propertyType)
            : base(propertyName)
        {
            PropertyType = propertyType;
        }
    }
}
