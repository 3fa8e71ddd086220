/*
 * Provides a shared searchable list of group bookings that subclasses narrow by passing a preset
 * filter and overriding Title and LoadText. The preset filter is wrapped in a filter view model
 * that is given to the base collection. Loading sends that filter's model to the group booking
 * service. Each returned DTO is wrapped in an info view model, and opening an item activates a
 * card holding a group booking editor.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.GroupBookingList
{
    public abstract class GroupBookingListViewModelBase : SearchableListViewModelCollection
        <GroupBookingInfoViewModel, GroupBookingDto, GroupBookingListFilterViewModel>
    {
        protected readonly BookingModuleViewModelContext _context;
        protected readonly GroupBookingModuleViewModel _moduleViewModel;

        /// <summary>
        /// Both properties return null here unless a subclass overrides them; LoadText becomes the
        /// caption of the load operation.
        /// </summary>
        public virtual string Title { get; }
        public virtual string LoadText { get; }

        public GroupBookingListViewModelBase(GroupBookingModuleViewModel moduleViewModel, BookingModuleViewModelContext context, GroupBookingFilter groupBookingFilter) 
            : base(context, new GroupBookingListFilterViewModel(groupBookingFilter, context), true)
        {
            _moduleViewModel = moduleViewModel;
            _context = context;
        }

        protected override GroupBookingInfoViewModel BuildViewModel(GroupBookingDto model)
        {
            return new GroupBookingInfoViewModel(model, Context.Dictionaries, Context.SecurityContext);
        }

        protected override GroupBookingDto CreateModel()
        {
            return new GroupBookingDto();
        }

        protected override Operation<List<GroupBookingDto>> GetAllTask()
        {
            // The filter view model built in the constructor supplies Model as the search
            // criteria.
            var task = _context.GroupBookingService.FindGroupBookingsAsync(Filter.Model);
            return new Operation<List<GroupBookingDto>>(LoadText.Loc(), task, false);
        }

        protected override void CmdOpenItemExecute(GroupBookingInfoViewModel viewModel)
        {
            // The lambda builds the intent and its editor view model only when the command runs,
            // and the command is executed at once with a null parameter.
            new CardActivationDelegateCommand(_moduleViewModel, "--", () =>
            {
                return new CardActivationIntent(_moduleViewModel,
                    "--",
                    "GroupBookingView",
                    new GroupBookingViewModel(viewModel.GetGroupBookingProxy(), _context, _moduleViewModel, true));
            }).Execute(null);
        }
    }
}
