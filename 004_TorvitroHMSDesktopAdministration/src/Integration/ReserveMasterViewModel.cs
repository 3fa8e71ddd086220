/*
 * Edits the ReserveMaster integration settings, which are stored as key-value records, in an
 * administration card. The base card loads the records selected by the "ResMaster.Settings." key
 * argument into Model. After each model update the list is wrapped in a ReserveMasterModel, and
 * the bound properties read and write through that wrapper. Saving sends the Model list back to
 * the infrastructure service. A separate command requests a refresh of ReserveMaster payment data
 * and shows a notification from the task manager callback.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Integration.ReserveMaster.Shared;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.AdministrationModule.Integration {
    public class ReserveMasterViewModel :
        CardViewModel<List<KeyValueStorage>> {
        private readonly ITaskManager _taskManager;
        private readonly IInfrastructureServiceAsync _infrastructureService;
        private readonly DictionaryRegistry _dictionaryRegistry;
        private readonly NotificationsManager _notificationsManager;

        /// <summary>
        /// Typed as dynamic, so its members are bound at run time and a misspelled member name
        /// fails only when that line executes. It stays null until the first load reaches
        /// OnModelUpdated.
        /// </summary>
        private dynamic _resMasterModel;

        public ReserveMasterViewModel(
            ITaskManager taskManager,
            IInfrastructureServiceAsync infrastructureService,
            IModalDialogService modalDialogService,
            DictionaryRegistry dictionaryRegistry,
            NotificationsManager notificationsManager)
            : base(taskManager, modalDialogService, true) {
            _taskManager = taskManager;
            _infrastructureService = infrastructureService;
            _dictionaryRegistry = dictionaryRegistry;
            _notificationsManager = notificationsManager;
        }

        public DictionaryRegistry Dictionaries {
            get { return _dictionaryRegistry; }
        }

        public override string DisplayName {
            get {
                return "ReserveMasterViewModel_DisplayName_ИнтеграцияСReserveMaster".Loc();
            }
        }

        public bool IsEnabled {
            // Yields false before any model has loaded instead of reading from the null wrapper.
            get { return _resMasterModel != null && _resMasterModel.IsEnabled; }
            set {
                _resMasterModel.IsEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public GuaranteeKindViewModel GuaranteeKind {
            // The wrapper holds only the id. The registry's GuaranteeKind dictionary turns it into
            // the view model shown in the UI, and the getter yields null before a load.
            get { return _resMasterModel != null ? Dictionaries.GuaranteeKind.Get(_resMasterModel.GuaranteeKindId) : null; }
            set {
                // Clearing the selection stores a null id rather than dereferencing value.Id.
                if (value == null) {
                    _resMasterModel.GuaranteeKindId = null;
                }
                else {
                    _resMasterModel.GuaranteeKindId = value.Id;
                }
                OnPropertyChanged(nameof(GuaranteeKind));
            }
        }

        public TransactionCodeViewModel TransactionCode {
            // Follows the same id-to-dictionary mapping as GuaranteeKind, using the
            // TransactionCode dictionary.
            get { return _resMasterModel != null ? Dictionaries.TransactionCode.Get(_resMasterModel.TransactionCodeId) : null; }
            set {
                if (value == null) {
                    _resMasterModel.TransactionCodeId = null;
                }
                else {
                    _resMasterModel.TransactionCodeId = value.Id;
                }
                OnPropertyChanged(nameof(TransactionCode));
            }
        }

        public string CompanyProfileGenericNo {
            // The cast turns the dynamic result into a statically typed string for binding.
            get { return _resMasterModel != null ? (string)_resMasterModel.CompanyProfileGenericNo : null; }
            set {
                _resMasterModel.CompanyProfileGenericNo = value;
                OnPropertyChanged(nameof(CompanyProfileGenericNo));
            }
        }

        private NamedCommand _cmdUpdatePayments;
        public NamedCommand CmdUpdatePayments {
            get {
                // Created on first access and cached, so every binding gets the same command
                // instance. It is marked as a query kind.
                return _cmdUpdatePayments ?? (_cmdUpdatePayments =
                       new NamedCommand("Renew the information about payments".Loc(), new Prism.Commands.DelegateCommand(CmdUpdatePaymentsExecute)).WithKind(CommandKind.Query));
            }
        }
        private void CmdUpdatePaymentsExecute() {
            // Runs through the task manager as a named operation. The callback passed alongside it
            // shows an information notification with the settled message.
            _taskManager.Execute(
                new Operation("Renewing the information about ReserveMaster payments".Loc(), _infrastructureService.UpdateReserveMasterPaymentsAsync()),
                () => {
                    _notificationsManager.Show(
                        NotificationLevel.Information,
                        "Renewing the information about ReserveMaster payments".Loc(),
                        "The task for ReserveMaster payments renewing is settled".Loc());
                    return;
                });
        }
        protected override Operation<List<KeyValueStorage>> GetLoadOperation() {
            return new Operation<List<KeyValueStorage>>("Downloading the parametres of ReserveMaster".Loc(),
                                                        _infrastructureService.GetKeyValueByKeyLikeAsync("ResMaster.Settings."));
        }

        protected override Operation<List<KeyValueStorage>> GetSaveOperation(NotificationContainer container) {
            // Saves the whole current Model list in one call rather than only changed entries.
            return new Operation<List<KeyValueStorage>>("Saving the parametres of ReserveMaster".Loc(),
                                                        _infrastructureService.SaveKeyValuesAsync(Model));
        }

        protected override void OnModelUpdated() {
            base.OnModelUpdated();
            // Rebuilt on every model update, so the properties always act on the most recently
            // loaded list.
            _resMasterModel = new ReserveMasterModel(Model);
        }
    }
}
