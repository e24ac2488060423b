namespace JaldeMex.CustomerSoftware.Pace.Shell.Tools.ViewModel
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;

    /// <summary>
    /// An extended resource binding used to glue an XML data object to a ResourceDictionary.
    /// </summary>
    [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "This class depends on being overridden with a more specific class.")]
    public class DataResource : Freezable
    {
        /// <summary>
        /// The binding target.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Object", Justification = "It matches well what it handles.")]
        public static readonly DependencyProperty BindingTargetProperty = DependencyProperty.Register("BindingTarget", typeof(object), typeof(DataResource), new UIPropertyMetadata());

        /// <summary>
        /// Gets or sets the binding target.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Object", Justification = "It matches well what it handles.")]
        public object BindingTarget
        {
            get
            {
                return this.GetValue(BindingTargetProperty);
            }

            set
            {
                this.SetValue(BindingTargetProperty, value);
            }
        }

        /// <summary>
        /// When implemented in a derived class, creates a new instance of the <see cref="T:System.Windows.Freezable"/> derived class.
        /// </summary>
        /// <returns>
        /// The new instance.
        /// </returns>
        protected override System.Windows.Freezable CreateInstanceCore()
        {
            // Creates the runtime type, so cloning a derived resource yields the derived class. A
            // derived class needs a public parameterless constructor, or Activator throws
            // MissingMethodException.
            return (Freezable)Activator.CreateInstance(this.GetType());
        }

        /// <summary>
        /// When overridden in a derived class, copies the value of all properties and events on the current instance to a specified <see cref="T:System.Windows.Freezable"/>.
        /// </summary>
        /// <param name="sourceFreezable">The <see cref="T:System.Windows.Freezable"/> instance. The property and event values of the current instance are copied to the value of the <paramref name="sourceFreezable"/> parameter.</param>
        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "The base method cannot be sealed.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "No arguments to check.")]
        protected sealed override void CloneCore(Freezable sourceFreezable)
        {
            // Sealed so derived classes cannot change cloning. The base copy carries dependency
            // property values such as BindingTarget into the clone.
            base.CloneCore(sourceFreezable);
        }
    }
}
