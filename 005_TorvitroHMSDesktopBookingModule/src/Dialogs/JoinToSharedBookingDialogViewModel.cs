/*
 * Runs a modal dialog that lists reservations the current booking could be joined with. The base
 * search-list class loads reservations through a BookingFilterViewModel built from the supplied
 * filter. OnDataLoaded narrows those results and preselects the first one. "Join booking" succeeds
 * only when an item is selected: it sets Result to true and raises CmdClosedExecuted. "Cancel"
 * raises the same event without touching Result. The caller reads Result, SelectedItem and
 * PutOnExtraBed after the close event fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.BookingModule.Booking;
using Torvitro.HMS.Desktop.BookingModule.BookingList;
using Torvitro.HMS.Desktop.BookingModule.Dialogs;
using Torvitro.HMS.Desktop.Common.Booking;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;
using System.Windows.Input;
using Quirco.Common.Entities;
using Microsoft.Practices.ObjectBuilder2;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Prism.Commands;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Prism;

namespace Torvitro.HMS.Desktop.BookingModule.Dialogs
{
    public class JoinToSharedBookingDialogViewModel : BaseSearchListViewModel, IBaseModalDialogViewModel
    {
        #region Fields

        private NamedCommand _cmdJoinBooking;

        private NamedCommand _cmdClose;

        private readonly BookingModuleViewModelContext context;

        private bool _putOnExtraBed;

        string _message;

        private IEnumerable<ICommand> _mainCommands;

        private IEnumerable<ICommand> _secondaryCommands;

        private readonly BookingViewModel _bookingViewModel;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The base constructor receives a new BookingFilterViewModel wrapping the given filter,
        /// together with the context's ClientContext.
        /// </summary>
        public JoinToSharedBookingDialogViewModel(
            BookingModuleViewModel navigationModel,
            BookingModuleViewModelContext context,
            BookingViewModel bookingViewModel,
            BookingFilter bookingFilter
            )
            : base(navigationModel, new BookingFilterViewModel(context, context.ClientContext, bookingFilter))
        {
            _bookingViewModel = bookingViewModel;
            this.context = context;
            // OnDataLoaded reads _bookingViewModel.Model, so that field is assigned before this
            // initial load starts.
            CmdRefreshExecute();
        }

        #endregion

        #region Properties
        public bool Result { get; set; }

        /// <summary>
        /// Unlike Message, this setter raises PropertyChanged on every assignment, even when the
        /// value is unchanged.
        /// </summary>
        public bool PutOnExtraBed
        {
            get { return _putOnExtraBed; }
            set
            {
                _putOnExtraBed = value;
                OnPropertyChanged(() => PutOnExtraBed);
            }
        }

        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                if (_message == value) return;
                _message = value;
                OnPropertyChanged(() => Message);
            }
        }

        #endregion

        #region Public Properties
        public NamedCommand CmdJoinBooking
        {
            get
            {
                return _cmdJoinBooking ?? (_cmdJoinBooking = new NamedCommand(
                    "Join booking".Loc(),
                    new DelegateCommand(CmdJoinBookingExecute, CmdJoinBookingCanExecute)
                    )
                    .WithDefaultFlag(true)
                    .WithKind(CommandKind.ApplyButton));
            }
        }

        protected override void OnDataLoaded(ICollection<ReservationDto> sourceCollection)
        {
            // This finds the reservations that already belong to the same shared booking as the
            // current one. Each reservation must have a non-null SharedBooking, because its Id is
            // read directly.
            var parent = sourceCollection.ToList().Where(r => (r.SharedBooking.Id == _bookingViewModel.Model.SharedBookingId)).Select(r=>r);


            if (parent != null)
            {
                // Except also removes duplicate entries, so the remaining list is distinct under
                // default equality.
                sourceCollection = sourceCollection.Except(parent).ToList();
            }

            // Only single-guest reservations are kept. For example, suppose five are loaded: two
            // share the current booking and one of the rest has two guests. That leaves two rows.
            sourceCollection = sourceCollection.Where(r => r.Guests.Count == 1).Select(r=>r).ToList();
            base.OnDataLoaded(sourceCollection);
            // The first visible row is preselected only when nothing is selected yet. A user's
            // existing selection survives a refresh this way.
            if (SelectedItems != null)
            {
                if (!SelectedItems.Any() && Items != null && Items.Any())
                {
                    SelectedItems.Add(Items.First());
                }

            }

        }

     

        /// <summary>
        /// Only the single SelectedItem is checked, not SelectedItems. With no selection, the
        /// dialog stays open and shows the localized message instead of closing.
        /// </summary>
        private void CmdJoinBookingExecute()
        {
    
            if (SelectedItem!=null )
            {
                Result = true;
                Message = string.Empty;
                CmdClosedExecute();
            }
            else
            {
                Message = "You must select a reservation for join.".Loc();
            }

        }

        /// <summary>
        /// Because this always returns true, the button is never disabled. The missing-selection
        /// case is handled inside CmdJoinBookingExecute.
        /// </summary>
        private bool CmdJoinBookingCanExecute()
        {
            return true;
        }

        public NamedCommand CmdClose
        {
            get
            {
                return _cmdClose ?? (_cmdClose = new NamedCommand(
                    "Cancel".Loc(),
                    new DelegateCommand(CmdClosedExecute)
                ));
            }

        }

        public event EventHandler CmdClosedExecuted;

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        private void CmdClosedExecute()
        {
            var handler = CmdClosedExecuted;
            if (handler != null) handler(this, new EventArgs());
        }

        public IEnumerable<ICommand> MainCommands
        {
            get
            {
                // The array is built on first access and cached, with Join first and Cancel
                // second.
                return _mainCommands ?? (_mainCommands = new[]
                {
 
                    CmdJoinBooking,
                     
                    CmdClose
                });
            }
        }

        public IEnumerable<ICommand> SecondaryCommands
        {
            get
            {
                return _secondaryCommands;
            }
        }

        #endregion

        private void RaiseCanExecuteChanged()
        {
            CmdJoinBooking.RaiseCanExecuteChanged();
        }

    }
}
