/*
 * View model for a dialog that posts a charge to a folio, built on a folio dialog operation whose
 * data context is a transaction request view model. Typing a query narrows the folio's revenue
 * codes by code prefix or name substring, and the selected code is kept when it still matches. The
 * charge-and-pay command sets PayImmediately and then runs the base OK command. When applying
 * fails, OnApplyException clears that flag and, for a validation fault, reloads the request from
 * the fault while keeping the entered service items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;
using Unity;
using Quirco.Common.Events;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Notifications;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Prism.Commands;
using Quirco.SimpleLocalizer;
using Torvitro.HMS.Events;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    public class AddTransactionDialogViewModel : FolioDialogOperationViewModel<AddTransactionRequestViewModel>, IPostDialog
    {
        private IEnumerable _availableRevenueCodes;
        private string _query;
        private DateTime? _scheduledDate;

        private NamedCommand _cmdChargeAndPay;

        public AddTransactionDialogViewModel(FolioViewModel folio, Func<FolioDialogOperationViewModel<AddTransactionRequestViewModel>, AddTransactionRequestViewModel, Func<Exception, bool>, bool> applyAction)
            : base(folio, new AddTransactionRequestViewModel(folio, new AddTransactionRequest()), applyAction)
        {
        }

        public IEnumerable AvailableRevenueCodes
        {
            get
            {
                // Until a query assigns a filtered list, the getter lazily falls back to the
                // folio's full revenue code list.
                if (_availableRevenueCodes == null)
                {
                    _availableRevenueCodes = this.Folio.AvailableRevenueCodes;
                }
                return _availableRevenueCodes;
            }
            set
            {
                _availableRevenueCodes = value;
                OnPropertyChanged("AvailableRevenueCodes");
            }
        }

        /// <summary>
        /// Example: query "ro" keeps a code "ROOM" by case-insensitive prefix and a name "Extra
        /// room" by substring. A null or empty query keeps every code.
        /// </summary>
        public string Query
        {
            get
            {
                return _query;
            }
            set
            {
                this._query = value;
                OnPropertyChanged("Query");

                // The selection must be read before AvailableRevenueCodes is replaced, because it
                // is restored from this local afterwards.
                var code = this.DataContext.TransactionCode;
                // buffer selected code
                this.AvailableRevenueCodes = this.Folio.AvailableRevenueCodes
                    .Cast<TransactionCodeViewModel>()
                    .Where(t =>
                        string.IsNullOrEmpty(_query)
                        || t.Code.StartsWith(_query, StringComparison.InvariantCultureIgnoreCase)
                        || t.Name.IndexOf(_query, StringComparison.InvariantCultureIgnoreCase) >= 0)
                    .ToList();

                // recreate selected code
                this.DataContext.TransactionCode = code;

                // After filtering, the restored code stays if it still matches; otherwise the first
                // match is selected, and an empty result leaves no code selected.
                if (this.AvailableRevenueCodes.Cast<TransactionCodeViewModel>().Any(t => Equals(t, code)))
                {
                    this.DataContext.TransactionCode = code;
                }
                else if (this.AvailableRevenueCodes.Cast<TransactionCodeViewModel>().Any())
                {
                    // Any was checked just above, so this always yields a code here rather than
                    // null.
                    this.DataContext.TransactionCode = this.AvailableRevenueCodes.Cast<TransactionCodeViewModel>().FirstOrDefault();
                }
                else
                {
                    this.DataContext.TransactionCode = null;
                }
            }
        }

        /// <summary>
        /// The date is only stored and announced here; nothing in this class reads it.
        /// </summary>
        public DateTime? ScheduledDate
        {
            get
            {
                return _scheduledDate;
            }
            set
            {
                _scheduledDate = value;
                OnPropertyChanged("ScheduledDate");
            }
        }

        /// <summary>
        /// Read-only pass-through of the folio's flag, with no change notification of its own.
        /// </summary>
        public bool SupportsFutureTransactions { get { return this.Folio.SupportsFutureTransactions; } }

        public override string Title
        {
            get
            {
                return Loc("Posting");
            }
        }

        protected override string GetSaveCommandName()
        {
            return Loc("Post charge");
        }

        protected override bool OnApplyException(Exception e)
        {
            // Cleared on every failure, so a later plain post does not carry over a pending
            // payment.
            this.PayImmediately = false;
            // Only a validation fault for AddTransactionRequest is handled, returning true. Any
            // other exception returns false.
            var e1 = e as FaultException<ValidationFault<AddTransactionRequest>>;
            if (e1 != null)
            {
                // Service items are saved before UpdateModel and put back after it, so the user's
                // entries survive the model being replaced by the fault's entity.
                var sia = this.DataContext.ServiceItems;
                // First throws if the fault carries no entities.
                this.DataContext.UpdateModel(e1.Detail.Entities.First());
                this.Context.NotificationsManager.Show(NotificationLevel.Error, Loc("ValidationError"), e1.Message);
                this.DataContext.ServiceItems = sia;
                return true;
            }
            return false;
        }

        public bool PayImmediately { get; set; }

        /// <summary>
        /// The command is created on first access and cached in the field, so later reads return
        /// the same instance.
        /// </summary>
        public ICommand CmdChargeAndPay { get { return _cmdChargeAndPay = _cmdChargeAndPay ?? new NamedCommand(Loc("Charge and pay"), new DelegateCommand(CmdChargeAndPayExecute)).WithKind(CommandKind.Positive).WithIcon("\uF0D6", false); } }

        private void CmdChargeAndPayExecute()
        {
            // The flag is set before CmdOk runs so the apply path can see that payment was
            // requested.
            this.PayImmediately = true;
            this.CmdOk.Execute();
        }

        /// <summary>
        /// Charge-and-pay is yielded ahead of every base command, so it comes first in the dialog's
        /// command list.
        /// </summary>
        protected override IEnumerable<ICommand> BuildCommands()
        {
            yield return CmdChargeAndPay;
            foreach (var cmd in base.BuildCommands())
            {
                yield return cmd;
            }
        }
    }
}
