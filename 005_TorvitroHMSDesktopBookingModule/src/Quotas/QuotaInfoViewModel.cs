/*
 * Wraps a quota entity for display and editing. Name and company profile id edits go straight to
 * the model and raise change notification only when the value differs. The date range is wrapped
 * anew on every read, and the linked group booking gets a view model built on first access.
 */
using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Prism.Navigation;

namespace Torvitro.HMS.Desktop.BookingModule.Quotas
{
    public sealed class QuotaInfoViewModel : ViewModel<Quota>
    {
        private readonly BookingModuleViewModelContext _context;
        private readonly IModuleNavigationManager _navigationModel;
        private GroupBookingViewModel _groupBooking;

        public QuotaInfoViewModel(Quota model, BookingModuleViewModelContext context, IModuleNavigationManager navigationModel)
        {
            _context = context;
            _navigationModel = navigationModel;
            UpdateModel(model);
        }

        public string Name
        {
            get { return Model.Name; }
            set
            {
                if (Model.Name == value)
                    return;
                Model.Name = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A new wrapper is created on each read, so nothing is kept between reads.
        /// </summary>
        public DateRangeViewModel DateRange => new DateRangeViewModel(Model.Range);

        public GroupBookingViewModel GroupBooking
        {
            get
            {
                // The view model is built once and cached. While the quota has no group booking,
                // this returns null and tries again on the next read.
                if (_groupBooking == null && Model.GroupBooking != null)
                    _groupBooking = new GroupBookingViewModel(new GroupBookingModel(Model.GroupBooking), _context, _navigationModel);
                return _groupBooking;
            }
        }

        public long? CompanyProfileId
        {
            get { return Model.CompanyProfileId; }
            set
            {
                if (Model.CompanyProfileId == value)
                    return;
                Model.CompanyProfileId = value;
                OnPropertyChanged();
            }
        }
    }
}
