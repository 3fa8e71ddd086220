/*
 * Wraps one fiscalization queue entity for display and flattens its transaction, folio and status
 * into read-only properties. Dictionary-backed values are looked up on first access and cached, so
 * they reflect the dictionaries at that moment and are not refreshed for this instance afterwards.
 */
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.SimpleLocalizer;
using System;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Desktop.Common.Accounting.FiscalizationQueue
{
    public sealed class FiscalizationQueueItemViewModel : DictionariesAwareViewModel<Entities.FiscalizationQueue>
    {
        private TransactionCodeViewModel _transactionCode;
        private MoneyViewModel _localCurrencyAmount;
        private WorkstationViewModel _workstation;
        private UserViewModel _user;

        public FiscalizationQueueItemViewModel(Entities.FiscalizationQueue item, DictionaryRegistry dictionaries) : base(dictionaries)
        {
            UpdateModel(item);
        }

        /// <summary>
        /// Requires the entity's transaction, folio pocket and folio to be loaded.
        /// </summary>
        public string FolioNo => Model.Transaction.FolioPocket.Folio.GenericNo;

        public TransactionCodeViewModel TransactionCode => _transactionCode ?? (_transactionCode = Dictionaries.TransactionCode.Get(Model.Transaction.TransactionCodeId));

        public string TransactionName => Model.Transaction.Name;

        /// <summary>
        /// Built once from the transaction's local amount and currency id, then reused.
        /// </summary>
        public MoneyViewModel LocalCurrencyAmount { get { return _localCurrencyAmount ?? (_localCurrencyAmount = new MoneyViewModel(Dictionaries, Model.Transaction.LocalCurrencyAmount, Model.Transaction.LocalCurrencyId)); } }

        /// <summary>
        /// The enum name is passed through Loc to get a localized label.
        /// </summary>
        public string Status => Model.Status.ToString().Loc();

        public DateTime CreatedDate => Model.CreatedDate;

        public DateTime? ProcessingDate => Model.ProcessedAt;

        public int RetiresCount => Model.RetriesCount;

        public string Message => Model.Message;

        public WorkstationViewModel Workstation => _workstation ?? (_workstation = Dictionaries.Workstation.Get(Model.WorkstationId));

        public UserViewModel User => _user ?? (_user = Dictionaries.User.Get(Model.CreatedUserId));
    }
}
