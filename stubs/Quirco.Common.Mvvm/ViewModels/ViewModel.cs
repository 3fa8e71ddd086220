// Stand-in for the Quirco MVVM framework: base view model with property change notification,
// [AffectsProperty]/[AffectedByProperties] propagation, errors and change tracking.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Quirco.Common.Mvvm.ViewModels
{
    public abstract class ViewModel : INotifyPropertyChanged, INotifyDataErrorInfo, IChangesAware, IErrorsAware, IDisposable
    {
        private static readonly ConcurrentDictionary<Type, Dictionary<string, string[]>> DependentsCache =
            new ConcurrentDictionary<Type, Dictionary<string, string[]>>();

        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> CleanedChildrenCache =
            new ConcurrentDictionary<Type, PropertyInfo[]>();

        private readonly Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();
        private ChangesAndErrorsTracker _changesAndErrorsTracker;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public event EventHandler HasChangesChanged;

        /// <summary>
        /// Tracks this view model and its [ChildViewModel] properties; built on first use.
        /// </summary>
        [UiAspect]
        public ChangesAndErrorsTracker ChangesAndErrorsTracker
        {
            get
            {
                if (_changesAndErrorsTracker == null)
                {
                    _changesAndErrorsTracker = new ChangesAndErrorsTracker(false, false) { Owner = this };
                    _changesAndErrorsTracker.AddObjects(this);
                    foreach (var child in GetTrackedChildren())
                        _changesAndErrorsTracker.AddObjects(child);
                    _changesAndErrorsTracker.HasChangesChanged += (s, e) => OnHasChangesChanged();
                    _changesAndErrorsTracker.ErrorsChanged += (s, e) => OnPropertyChanged(nameof(HasErrors));
                }
                return _changesAndErrorsTracker;
            }
        }

        [UiAspect]
        public virtual bool HasChanges
        {
            get { return ChangesAndErrorsTracker.HasChanges; }
            set { ChangesAndErrorsTracker.HasChanges = value; }
        }

        [UiAspect]
        public virtual bool HasErrors => _errors.Count > 0 || (_changesAndErrorsTracker != null && _changesAndErrorsTracker.HasErrors);

        [UiAspect]
        public virtual IEnumerable<string> AllErrors => _errors.Values.SelectMany(e => e).Concat(_changesAndErrorsTracker?.AllErrors ?? Enumerable.Empty<string>()).Distinct();

        public IEnumerable GetErrors(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return _errors.Values.SelectMany(e => e).ToList();
            List<string> errors;
            return _errors.TryGetValue(propertyName, out errors) ? errors : Enumerable.Empty<string>();
        }

        /// <summary>
        /// Sets (or with a null error clears) the error of a property.
        /// </summary>
        public void SetError(string error, [CallerMemberName] string propertyName = null)
        {
            propertyName = propertyName ?? string.Empty;
            if (string.IsNullOrEmpty(error))
            {
                if (!_errors.Remove(propertyName))
                    return;
            }
            else
            {
                _errors[propertyName] = new List<string> { error };
            }
            OnErrorsChanged(propertyName);
        }

        protected virtual void OnErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            OnPropertyChanged(nameof(HasErrors));
        }

        /// <summary>
        /// Passes on the errors change of a part of this view model (an error container).
        /// </summary>
        protected void OnErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            ErrorsChanged?.Invoke(sender, e);
            OnPropertyChanged(nameof(HasErrors));
        }

        /// <summary>
        /// The objects whose errors are shown as this view model's: itself, and what derived view
        /// models add.
        /// </summary>
        protected virtual IEnumerable<INotifyDataErrorInfo> GetErrorContainers()
        {
            yield return this;
        }

        protected virtual void OnHasChangesChanged()
        {
            HasChangesChanged?.Invoke(this, EventArgs.Empty);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasChanges)));
        }

        /// <summary>
        /// Raises the property and every property that depends on it ([AffectsProperty] on the
        /// changed one, [AffectedByProperties] on the dependents).
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The tracker starts listening before the first change is raised, so that change
            // counts too.
            if (propertyName != null && _changesAndErrorsTracker == null)
                _ = ChangesAndErrorsTracker;
            RaisePropertyChanged(propertyName, new HashSet<string>());
        }

        /// <summary>
        /// Raises every property, for when the model was changed behind the setters.
        /// </summary>
        public void RaiseAllPropertiesChanged()
        {
            OnPropertyChanged((string)null);
        }

        public void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(GetPropertyName(property));
        }

        protected static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            var body = property.Body as MemberExpression ?? (property.Body as UnaryExpression)?.Operand as MemberExpression;
            return body?.Member.Name;
        }

        private void RaisePropertyChanged(string propertyName, HashSet<string> raised)
        {
            if (propertyName != null && !raised.Add(propertyName))
                return;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (propertyName == null)
                return;
            string[] dependents;
            if (GetDependents(GetType()).TryGetValue(propertyName, out dependents))
            {
                foreach (var dependent in dependents)
                    RaisePropertyChanged(dependent, raised);
            }
        }

        private static Dictionary<string, string[]> GetDependents(Type type)
        {
            return DependentsCache.GetOrAdd(type, t =>
            {
                var map = new Dictionary<string, HashSet<string>>();
                Action<string, string> add = (source, target) =>
                {
                    HashSet<string> set;
                    if (!map.TryGetValue(source, out set))
                        map[source] = set = new HashSet<string>();
                    set.Add(target);
                };
                foreach (var property in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    foreach (var affects in property.GetCustomAttributes<AffectsPropertyAttribute>(true))
                        foreach (var target in affects.Properties)
                            add(property.Name, target);
                    foreach (var affectedBy in property.GetCustomAttributes<AffectedByPropertiesAttribute>(true))
                        foreach (var source in affectedBy.Properties)
                            add(source, property.Name);
                }
                return map.ToDictionary(p => p.Key, p => p.Value.ToArray());
            });
        }

        /// <summary>
        /// Values of the [ChildViewModel] properties that take part in change tracking.
        /// </summary>
        protected IEnumerable<object> GetTrackedChildren()
        {
            foreach (var property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                var attribute = property.GetCustomAttribute<ChildViewModelAttribute>(true);
                if (attribute == null || !attribute.TrackInChangesAndErrorTracker || property.GetIndexParameters().Length > 0)
                    continue;
                object value;
                try
                {
                    value = property.GetValue(this);
                }
                catch (TargetInvocationException)
                {
                    continue;
                }
                if (value != null)
                    yield return value;
            }
        }

        /// <summary>
        /// Sets the settable [ChildViewModel(CleaningType = All)] properties of every level of the
        /// type to null, so they are built again from a new model; that counts as no change.
        /// </summary>
        protected void ResetChildViewModels()
        {
            var hadChanges = _changesAndErrorsTracker?.HasChanges == true;
            var properties = CleanedChildrenCache.GetOrAdd(GetType(), t =>
            {
                var found = new List<PropertyInfo>();
                for (var type = t; type != null; type = type.BaseType)
                    found.AddRange(type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(p => p.GetCustomAttribute<ChildViewModelAttribute>(false)?.CleaningType == ViewModelCleaningType.All && p.GetSetMethod(true) != null));
                return found.ToArray();
            });
            foreach (var property in properties)
                property.SetValue(this, null);
            if (!hadChanges && _changesAndErrorsTracker != null)
                _changesAndErrorsTracker.HasChanges = false;
        }

        /// <summary>
        /// Localized text of the key, looked up for the assembly of the calling view model; static,
        /// so it can be used in constructor initializers too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static string Loc(string key)
        {
            return SimpleLocalizer.SimpleLocalizer.Instance.GetLocalizedValue(key, Assembly.GetCallingAssembly());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static string LocFormat(string format, params object[] args)
        {
            return string.Format(SimpleLocalizer.SimpleLocalizer.Instance.GetLocalizedValue(format, Assembly.GetCallingAssembly()), args);
        }

        /// <summary>
        /// Asks WPF to query CanExecute of all commands again.
        /// </summary>
        public virtual void InvalidateCommands()
        {
            CommandManager.InvalidateRequerySuggested();
        }

        public virtual void Dispose()
        {
            _changesAndErrorsTracker?.Dispose();
        }
    }
}
