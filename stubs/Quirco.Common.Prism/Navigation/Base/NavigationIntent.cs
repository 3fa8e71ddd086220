// Stand-in for the Quirco Prism extensions: an entry of a module's navigation (a section or a
// group of them).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Quirco.Common.Mvvm.ViewModels;

namespace Quirco.Common.Prism.Navigation.Base
{
    public class NavigationIntent : ViewModel
    {
        private string _title;

        public NavigationIntent(string title)
        {
            _title = title;
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Free value the module uses to find the intent again (for example a dictionary name).
        /// </summary>
        public object Tag { get; set; }

        public bool VisibleInDashboard { get; set; } = true;

        public ObservableCollection<NavigationIntent> Children { get; } = new ObservableCollection<NavigationIntent>();

        /// <summary>
        /// This intent and all intents below it.
        /// </summary>
        public IEnumerable<NavigationIntent> EnumerateAll()
        {
            yield return this;
            foreach (var child in Children)
                foreach (var intent in child.EnumerateAll())
                    yield return intent;
        }

        public virtual void Navigate()
        {
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
