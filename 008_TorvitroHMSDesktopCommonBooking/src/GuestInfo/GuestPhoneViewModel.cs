/*
 * Edits one guest phone entry by writing type and number into the wrapped GuestPhone. After each
 * real change it calls UpdateCommands on the owner passed in, so that owner's command availability
 * follows the phone data.
 */
using Torvitro.HMS.Entities;

using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Booking.GuestInfo
{
    public sealed class GuestPhoneViewModel : ViewModel<GuestPhone>
    {
        private readonly IUpdateCommands _iUpdateCommands;

        public GuestPhoneViewModel(IUpdateCommands iUpdateCommands, GuestPhone model)
        {
            // Used without a null check in both setters, so a null owner makes the first real edit
            // throw NullReferenceException.
            _iUpdateCommands = iUpdateCommands;
            UpdateModel(model);
        }

        public string PhoneType
        {
            get { return Model.PhoneType; }
            set
            {
                if (Model.PhoneType == value) return;
                Model.PhoneType = value;
                OnPropertyChanged();
                _iUpdateCommands.UpdateCommands();
            }
        }

        public string PhoneNumber
        {
            get { return Model.PhoneNumber; }
            set
            {
                if (Model.PhoneNumber == value) return;

                Model.PhoneNumber = value;
                OnPropertyChanged();
                _iUpdateCommands.UpdateCommands();
            }
        }
    }
}
