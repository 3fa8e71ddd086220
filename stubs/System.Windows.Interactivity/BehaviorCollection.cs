// Stand-in for System.Windows.Interactivity (Blend SDK) BehaviorCollection: the behaviors of one
// control; a behavior added is attached to it, one removed is detached.
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly DependencyObject _owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            _owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Behavior behavior in e.OldItems)
                    behavior.Detach();
            }
            if (e.NewItems != null)
            {
                foreach (Behavior behavior in e.NewItems)
                    behavior.Attach(_owner);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection(_owner);
        }
    }
}
