// Stand-in for System.Windows.Interactivity (Blend SDK) Behavior<T>: a behavior for controls of type T.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
