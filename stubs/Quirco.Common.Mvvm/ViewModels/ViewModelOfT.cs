// Stand-in for the Quirco MVVM framework: view model that wraps a model object.
using System;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Quirco.Common.Mvvm.ViewModels
{
    public abstract class ViewModel<T> : TrackedViewModel, IHasModel<T>
    {
        private T _model;

        [UiAspect]
        public virtual T Model
        {
            get { return _model; }
            protected set { _model = value; }
        }

        /// <summary>
        /// Replaces the model and raises every property, since all of them read through it; the
        /// child view models marked to be cleaned are built again from the new model.
        /// </summary>
        public virtual void UpdateModel(T model)
        {
            _model = model;
            ResetChildViewModels();
            OnModelUpdated();
            OnPropertyChanged((string)null);
        }

        protected virtual void OnModelUpdated()
        {
            ModelUpdated?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ModelUpdated;

        /// <summary>
        /// View models of one type built apart around equal models are equal. A view model of a
        /// plain value (a number often left at 0, as in the hall rows and the folio dialogs)
        /// equals only itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || !typeof(T).IsValueType && obj?.GetType() == GetType() && Model != null && Model.Equals(((ViewModel<T>)obj).Model);
        }

        public override int GetHashCode()
        {
            return typeof(T).IsValueType ? base.GetHashCode() : Model?.GetHashCode() ?? 0;
        }
    }
}
