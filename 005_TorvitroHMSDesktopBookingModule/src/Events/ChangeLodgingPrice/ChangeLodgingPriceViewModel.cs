/*
 * Backs a modal dialog that edits a manual lodging price change on a ChangeLodgingPriceRequest.
 * Its properties read and write the request directly and raise change notifications. Turning on
 * DropOverridenPrice clears both the new price and the reason. "CmdChange" validates the request:
 * on failure it refreshes errors and stays open, and on success it sets Result to true and raises
 * CmdClosedExecuted. "Close" raises the same event with Result set to false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Prism.Commands;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Events.ChangeLodgingPrice
{

    public class ChangeLodgingPriceViewModel : ContextAwareViewModel<ChangeLodgingPriceRequest>, IBaseModalDialogViewModel<bool>
    {

        #region Constructors and Destructors

        public ChangeLodgingPriceViewModel(ChangeLodgingPriceRequest model, ViewModelContext context)
            : base(context)
        {
            UpdateModel(model);
        }

        #endregion

        #region Fields

        private ICommand _cmdAdd;

        private ICommand _cmdClose;

        private IEnumerable<ICommand> _mainCommands;

        #endregion

        #region Properties
        /// <summary>
        /// The value lives on Model, so edits go straight into the request object the caller passed
        /// in.
        /// </summary>
        public decimal? NewPrice
        {
            get { return Model.NewPrice; }
            set
            {
                if (Model.NewPrice == value) return;

                Model.NewPrice = value;
                OnPropertyChanged(() => NewPrice);
            }
        }


        public ManualRateChangeReasonViewModel Reason
        {
            get
            {
                // The dictionary lookup turns the stored ReasonId into a view model on each read;
                // nothing is cached here.
                return Dictionaries.ManualRateChangeReason.Get(Model.ReasonId);
            }

            set
            {
                // Assigning null always clears ReasonId and raises the notification, even when
                // ReasonId was already null. A non-null value does so only when its Id differs.
                if (value == null || Model.ReasonId != value.Id)
                {
                    Model.ReasonId = value?.Model.Id;
                    OnPropertyChanged(() => Reason);
                }
            }
        }

        public bool DropOverridenPrice
        {
            get { return Model.DropOverridenPrice; }
            set
            {
                if (Model.DropOverridenPrice == value) return;

                Model.DropOverridenPrice = value;

                // The price and reason are cleared through their own setters, so each one raises
                // its own PropertyChanged before this property's notification.
                if (value)
                {
                    NewPrice = null;
                    Reason = null;
                }

                OnPropertyChanged(() => DropOverridenPrice);
            }
        }

        #endregion

        #region Public Properties

        public ICommand CmdClose
        {
            get
            {
                return _cmdClose ?? (_cmdClose = new NamedCommand(
                    "Close".Loc(),
                    new DelegateCommand(CmdCloseExecute)));
            }
        }

        public ICommand CmdAdd
        {
            get
            {
                // The command is created once and cached, and marked as the default apply button.
                return _cmdAdd ?? (_cmdAdd = new NamedCommand(
                    "CmdChange".Loc(),
                    new DelegateCommand(CmdAddExecute, CmdAddCanExecute))
                    .WithKind(CommandKind.ApplyButton)
                    .WithDefaultFlag(true));

            }
        }

        public IEnumerable<ICommand> MainCommands
        {
            get { return _mainCommands ?? (_mainCommands = new[] { CmdAdd, CmdClose }); }
        }

        #endregion

        #region Public Events

        public event EventHandler CmdClosedExecuted;

        #endregion

        #region Public Methods And Operators

        /// <summary>
        /// Результат диалога.
        /// </summary>
        public bool Result { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Always returns true, so the apply button stays enabled and validation runs inside
        /// CmdAddExecute.
        /// </summary>
        private bool CmdAddCanExecute()
        {
            return true;
        }

        private void CmdAddExecute()
        {
            // When validation fails, Result keeps its earlier value and no close event is raised.
            if (!Model.Validate(null, false))
            {
                UpdateModel(Model); // refresh errors
                return;
            }

            Result = true;

            var handler = CmdClosedExecuted;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Result is reset to false before closing, so a cancel never reports success.
        /// </summary>
        private void CmdCloseExecute()
        {
            Result = false;

            var handler = CmdClosedExecuted;
            handler?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
