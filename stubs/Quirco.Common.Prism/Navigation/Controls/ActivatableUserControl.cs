// Stand-in for the Quirco Prism extensions: user control that passes Prism activation on to its
// data context.
using System;
using System.Windows.Controls;
using Prism;

namespace Quirco.Common.Prism.Navigation.Controls
{
    public class ActivatableUserControl : UserControl, IActiveAware
    {
        private bool _isActive;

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
