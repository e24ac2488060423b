// Stand-in for the Blend SDK's System.Windows.Interactivity.TriggerAction (not served by any registry):
// only the members that the project's code calls.
namespace System.Windows.Interactivity
{
    /// <summary>
    /// An action that a trigger runs; derived classes do their work in <see cref="Invoke"/>.
    /// </summary>
    public abstract class TriggerAction : DependencyObject
    {
        protected abstract void Invoke(object parameter);
    }

    /// <summary>
    /// A trigger action meant for elements of type <typeparamref name="T"/>.
    /// </summary>
    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
    }
}
