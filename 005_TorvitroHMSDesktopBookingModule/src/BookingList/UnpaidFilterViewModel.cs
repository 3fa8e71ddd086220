/*
 * Defines a booking filter view model that adds no behaviour of its own; both constructors pass
 * the view-model and client contexts straight to the base class.
 */
namespace Torvitro.HMS.Desktop.BookingModule.BookingList
{
    using Torvitro.HMS.BL.Contracts.Booking;
    using Torvitro.HMS.Desktop.Common.Booking;
    using Torvitro.HMS.Desktop.Infrastructure.Security;
    using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

    public class UnpaidFilterViewModel : BookingFilterViewModel
    {
        public UnpaidFilterViewModel(ViewModelContext viewModelContext, IClientContext clientContext) : base(viewModelContext, clientContext)
        {
        }
        
        /// <summary>
        /// Passes the given defaults to the base constructor, which decides how they are applied.
        /// </summary>
        public UnpaidFilterViewModel(ViewModelContext viewModelContext, IClientContext clientContext, BookingFilter defaults) : base(viewModelContext, clientContext, defaults)
        {
        }
    }
}
