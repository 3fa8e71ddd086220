/*
 * Edits a ChangeStayPriceRequest in a small dialog. The request holds either a new price with
 * currency and reason, or a flag to drop an overridden price, applied to a span picked from the
 * given stay ranges. Choosing a start or end range writes that range's start or end into
 * Model.ApplyDateRange. The change command validates the request and, when it is valid, sets
 * Result to true and raises CmdClosedExecuted. The close command sets Result to false and raises
 * the same event, so a listener tells the two apart by Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.Desktop.Common.Accounting.Shared;
using Torvitro.HMS.Desktop.Common.Booking.Shared.ViewModelWrappers;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Prism.Commands;
using Common.Logging;
using Torvitro.HMS.BL.Contracts.Booking.Requests;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.Common.Booking.BulkOperations
{
    public class ChangeStayPriceViewModel : ContextAwareViewModel<ChangeStayPriceRequest>, IBaseModalDialogViewModel<bool>
    {
        /// <summary>
        /// Null when the two-argument constructor is used. DateChangesVisible is false in that case
        /// and also for an empty array.
        /// </summary>
        public IStayDateRangeInfo[] Timelines { get; }

        protected static ILog Log = LogManager.GetLogger<ChangeStayPriceViewModel>();

        public ChangeStayPriceViewModel(ViewModelContext context, ChangeStayPriceRequest model) : this(context, model, null) { }
        public ChangeStayPriceViewModel(ViewModelContext context, ChangeStayPriceRequest model, IStayDateRangeInfo[] availableRanges) : base(context)
        {
            Timelines = availableRanges;
            UpdateModel(model);
        }

        public bool DateChangesVisible => Timelines != null && Timelines.Any();

        private IStayDateRangeInfo _timelineFrom;
        public IStayDateRangeInfo TimelineFrom
        {
            get
            {
                return _timelineFrom;
            }
            set
            {
                // The from side takes value.DateFrom and the to side takes value.DateTo, so
                // picking one range for both covers that whole range. Clearing either one sets
                // that end to null. Model.ApplyDateRange must be non-null before either setter
                // runs.
                if (_timelineFrom == value) return;
                _timelineFrom = value;

                if (value == null)
                    Model.ApplyDateRange.DateTimeFrom = null;
                else
                    Model.ApplyDateRange.DateTimeFrom = value.DateFrom;
                OnPropertyChanged(() => TimelineFrom);
            }
        }

        private IStayDateRangeInfo _timelineTo;
        public IStayDateRangeInfo TimelineTo
        {
            get
            {
                return _timelineTo;
            }
            set
            {
                if (_timelineTo == value) return;
                _timelineTo = value;

                if (value == null)
                    Model.ApplyDateRange.DateTimeTo = null;
                else
                    Model.ApplyDateRange.DateTimeTo = value.DateTo;
                OnPropertyChanged(() => TimelineTo);
            }
        }

        public decimal? NewPrice { get { return Model.NewPrice; } set { if (Model.NewPrice == value) return; Model.NewPrice = value; OnPropertyChanged(() => NewPrice); } }
        /// <summary>
        /// Currency and Reason are not stored here. Each read looks them up in the dictionaries by
        /// the ids in Model, and the setters store only the id. For Currency, a null value when no
        /// currency id is set counts as unchanged.
        /// </summary>
        public CurrencyViewModel Currency { get { return Dictionaries.Currency.Get(Model.NewPriceCurrencyId); } set { if (Model?.NewPriceCurrencyId == value?.Id) return; Model.NewPriceCurrencyId = value?.Id; OnPropertyChanged(() => Currency); } }
        /// <summary>
        /// A null Reason skips the equality check, so clearing always writes a null id and
        /// notifies.
        /// </summary>
        public ManualRateChangeReasonViewModel Reason { get { return Dictionaries.ManualRateChangeReason.Get(Model.ReasonId); } set { if (value != null && Model.ReasonId == value.Id) return; Model.ReasonId = value?.Model.Id; OnPropertyChanged(() => Reason); } }
        //Можно убрать подстчитанную цену
        public bool DropOverridenPrice
        {
            get { return Model.DropOverridenPrice; }
            set
            {
                if (Model.DropOverridenPrice == value) return;
                Model.DropOverridenPrice = value;
                // Switching the flag on clears NewPrice and Reason through their setters, so each
                // raises its own notification. Switching it off restores neither.
                if (value)
                {
                    NewPrice = null;
                    Reason = null;
                }
                OnPropertyChanged(() => DropOverridenPrice);
            }
        }

        private ICommand _cmdAdd;
        public ICommand CmdAdd => _cmdAdd ??
                                  (_cmdAdd = new NamedCommand(Loc("CmdChange"),
                                      new DelegateCommand(CmdAddExecute, CmdAddCanExecute))
                                      .WithKind(CommandKind.Ok)
                                      .WithDefaultFlag(true));

        private ICommand _cmdClose;

        public ICommand CmdClose => _cmdClose ??
                                    (_cmdClose = new NamedCommand(Loc("Close"),
                                        new DelegateCommand(CmdCloseExecute)));

        private IEnumerable<ICommand> _mainCommands;

        public IEnumerable<ICommand> MainCommands => _mainCommands ?? (_mainCommands = new ICommand[] { CmdAdd, CmdClose });

        public bool Result { get; private set; }

        public event EventHandler CmdClosedExecuted;

        /// <summary>
        /// Always true, so the change button is never disabled; validation happens only when it
        /// executes.
        /// </summary>
        private bool CmdAddCanExecute()
        {
            return true;
        }

        private void CmdAddExecute()
        {
            // On failure the errors are only logged. Result keeps its value and no close event is
            // raised, and the same model is passed back through UpdateModel.
            if (!Model.Validate())
            {
                Log.Info(Loc("ValidationError") + ": " + Model.GetValidationErrorsSummary());
                UpdateModel(Model);
            }
            else
            {
                Result = true;
                CmdClosedExecuted?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the same event as a successful change; only Result set to false marks it as a
        /// close.
        /// </summary>
        private void CmdCloseExecute()
        {
            Result = false;
            CmdClosedExecuted?.Invoke(this, EventArgs.Empty);
        }
    }
}
