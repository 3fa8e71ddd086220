// Stand-in for the Quirco MVVM framework: watches objects (view models, collections and their
// items) and reports whether anything changed and which validation errors they hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Quirco.Common.Mvvm.Collections
{
    public class ChangesAndErrorsTracker : IDisposable
    {
        private readonly List<object> _tracked = new List<object>();
        private bool _hasChanges;
        private bool _hasErrors;

        public ChangesAndErrorsTracker(bool hasChanges, bool hasErrors)
        {
            _hasChanges = hasChanges;
            _hasErrors = hasErrors;
        }

        /// <summary>
        /// The view model that owns this tracker: its own property changes count, its own errors
        /// it reports itself.
        /// </summary>
        internal object Owner { get; set; }

        public event EventHandler HasChangesChanged;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasChanges
        {
            get { return _hasChanges; }
            set
            {
                if (_hasChanges == value)
                    return;
                _hasChanges = value;
                if (!value)
                {
                    foreach (var changesAware in _tracked.OfType<IChangesAware>().Where(c => c.HasChanges).ToList())
                        changesAware.HasChanges = false;
                }
                HasChangesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool HasErrors => _hasErrors || _tracked.OfType<INotifyDataErrorInfo>().Any(e => e != Owner && e.HasErrors);

        public IEnumerable<string> AllErrors =>
            _tracked.OfType<INotifyDataErrorInfo>().Where(e => e != Owner)
                .SelectMany(e => e is IErrorsAware aware ? aware.AllErrors : e.GetErrors(null)?.Cast<object>().Select(o => o?.ToString()) ?? Enumerable.Empty<string>())
                .Where(e => !string.IsNullOrEmpty(e))
                .Distinct()
                .ToList();

        public void AddObjects(params object[] objects)
        {
            foreach (var o in objects)
                Attach(o);
        }

        public void RemoveObjects(params object[] objects)
        {
            foreach (var o in objects)
                Detach(o);
        }

        private void Attach(object o)
        {
            // By reference: view models of equal models are watched each on its own.
            if (o == null || _tracked.Any(t => ReferenceEquals(t, o)))
                return;
            _tracked.Add(o);
            if (o is INotifyPropertyChanged npc)
                npc.PropertyChanged += OnTrackedPropertyChanged;
            if (o is IChangesAware changesAware && o != Owner)
                changesAware.HasChangesChanged += OnTrackedHasChangesChanged;
            if (o is INotifyDataErrorInfo errorInfo && o != Owner)
                errorInfo.ErrorsChanged += OnTrackedErrorsChanged;
            if (o is INotifyCollectionChanged ncc)
            {
                ncc.CollectionChanged += OnTrackedCollectionChanged;
                foreach (var item in ((IEnumerable)o).Cast<object>().ToList())
                    Attach(item);
            }
        }

        private void Detach(object o)
        {
            var index = _tracked.FindIndex(t => ReferenceEquals(t, o));
            if (o == null || index < 0)
                return;
            _tracked.RemoveAt(index);
            if (o is INotifyPropertyChanged npc)
                npc.PropertyChanged -= OnTrackedPropertyChanged;
            if (o is IChangesAware changesAware)
                changesAware.HasChangesChanged -= OnTrackedHasChangesChanged;
            if (o is INotifyDataErrorInfo errorInfo)
                errorInfo.ErrorsChanged -= OnTrackedErrorsChanged;
            if (o is INotifyCollectionChanged ncc)
            {
                ncc.CollectionChanged -= OnTrackedCollectionChanged;
                foreach (var item in ((IEnumerable)o).Cast<object>().ToList())
                    Detach(item);
            }
        }

        /// <summary>
        /// A change of a tracked property counts unless the property only serves the UI
        /// ([UiAspect]), is computed from others, or is itself a tracking flag.
        /// </summary>
        private void OnTrackedPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(HasChanges) || e.PropertyName == nameof(HasErrors))
                return;
            var property = sender.GetType().GetProperty(e.PropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (property == null || !property.CanWrite
                || property.IsDefined(typeof(UiAspectAttribute), true)
                || property.IsDefined(typeof(AffectedByPropertiesAttribute), true))
                return;
            HasChanges = true;
        }

        private void OnTrackedHasChangesChanged(object sender, EventArgs e)
        {
            if (((IChangesAware)sender).HasChanges)
                HasChanges = true;
        }

        private void OnTrackedCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (var item in e.OldItems)
                    Detach(item);
            if (e.NewItems != null)
                foreach (var item in e.NewItems)
                    Attach(item);
            HasChanges = true;
        }

        private void OnTrackedErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            ErrorsChanged?.Invoke(sender, e);
        }

        public void Dispose()
        {
            foreach (var o in _tracked.ToList())
                Detach(o);
        }
    }
}
