/*
 * Exposes a guest address's Address and Description for binding, reading and writing the wrapped
 * GuestAddress directly.
 */
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
    public sealed class GuestAddressViewModel : ViewModel<GuestAddress>
    {
        public GuestAddressViewModel(GuestAddress model)
        {
            UpdateModel(model);
        }

        public string Address
        {
            get { return Model.Address; }
            set
            {
                // Equal values return early, so no change notification fires when nothing changed.
                if (Model.Address == value) return;
                Model.Address = value;
                OnPropertyChanged("Address");
            }
        }

        public string Description
        {
            get { return Model.Description; }
            set
            {
                if (Model.Description == value) return;
                Model.Description = value;
                OnPropertyChanged("Description");
            }
        }
    }
}
