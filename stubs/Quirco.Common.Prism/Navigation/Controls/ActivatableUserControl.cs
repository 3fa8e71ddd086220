// Stand-in for the Quirco Prism extensions: user control that passes Prism activation on to its
// data context, also to one set while the control is active.
using System;
using System.Windows.Controls;
using Prism;

namespace Quirco.Common.Prism.Navigation.Controls
{
    public class ActivatableUserControl : UserControl, IActiveAware
    {
        private bool _isActive;

        public ActivatableUserControl()
        {
            // A view model that replaces the data context of an active view is activated in place
            // of the one it replaces.
            DataContextChanged += (sender, e) =>
            {
                if (!_isActive)
                    return;
                if (e.OldValue is IActiveAware oldModel)
                    oldModel.IsActive = false;
                if (e.NewValue is IActiveAware newModel)
                    newModel.IsActive = true;
            };
        }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive == value)
                    return;
                _isActive = value;
                if (DataContext is IActiveAware activeAware)
                    activeAware.IsActive = value;
                IsActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler IsActiveChanged;
    }
}
