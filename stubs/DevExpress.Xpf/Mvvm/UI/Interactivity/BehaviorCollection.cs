// Stand-in for the DevExpress MVVM BehaviorCollection (commercial library): the behaviors of one
// control; a behavior added is attached to it, one removed is detached.
using System.Collections.Specialized;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly DependencyObject _owner;

        public BehaviorCollection(DependencyObject owner)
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
