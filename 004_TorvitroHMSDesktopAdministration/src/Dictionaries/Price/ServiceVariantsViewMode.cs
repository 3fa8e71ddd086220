/*
 * Describes one display option, either Filled or All, with an icon and a name. Only Name can
 * change after construction, and its setter raises PropertyChanged on every assignment, even when
 * the value is the same.
 */
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries.Price
{
    public class ServiceVariantsViewMode : ViewModel
    {
        public ServiceVariantsViewMode(ViewMode mode, string icon, string name)
        {
            Mode = mode;
            Icon = icon;
            Name = name;
        }

        public enum ViewMode
        {
            Filled,
            All
        }

        public ViewMode Mode { get; }

        public string Icon { get; }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
    }

}
