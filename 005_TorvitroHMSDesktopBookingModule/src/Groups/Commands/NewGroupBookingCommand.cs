/*
 * Opens a card for a group booking that does not exist yet, passing the group-booking modify
 * permission to the base command. Each intent builds a fresh model that holds only the current
 * property id. It wraps that model in a new group booking view model and shows it with the
 * GroupBookingView layout.
 */
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.Commands
{
    /// <summary>
    /// Navigation command that opens the card of a new group booking; the server creates it when
    /// the card loads.
    /// </summary>
    public class NewGroupBookingCommand : CardActivationModuleCommand
    {
        /// <summary>
        /// The booking module's navigation model, handed on to the new card; it is separate from
        /// the module navigation manager given to the base.
        /// </summary>
        private readonly BookingModuleViewModel _bookingNavigationModel;
        private readonly BookingModuleViewModelContext _context;

        public NewGroupBookingCommand(IModuleNavigationManager navigationModel, BookingModuleViewModel bookingNavigationModel, BookingModuleViewModelContext context)
            : base(navigationModel, TorvitroPermission.GroupBooking_Modify)
        {
            _bookingNavigationModel = bookingNavigationModel;
            _context = context;
        }

        public override string Name => "New group booking".Loc();

        public override CardActivationIntent CreateIntent()
        {
            var model = new GroupBookingModel(new GroupBooking { PropertyId = _context.CurrentProperty.Id });
            // "GroupBookingView" names the view the card is shown with.
            return new CardActivationIntent(NavigationModel, Name, "GroupBookingView",
                new GroupBookingViewModel(model, _context, _bookingNavigationModel, true));
        }
    }
}
