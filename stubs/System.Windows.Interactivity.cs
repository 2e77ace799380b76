// Stand-in for System.Windows.Interactivity's Behavior<T>, which the package registry here does
// not serve. It holds only what DragMoveBehavior and a host program use.
namespace System.Windows.Interactivity
{
    /// <summary>
    /// A behaviour that a host program attaches to one object of type T.
    /// </summary>
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        /// <summary>
        /// The object this behaviour is attached to, or null while it is detached.
        /// </summary>
        protected T AssociatedObject { get; private set; }

        /// <summary>
        /// Attaches this behaviour to the object.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        /// <summary>
        /// Detaches this behaviour from its object.
        /// </summary>
        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
