/*
 * Exposes the agent side of a booking entity: the agent company account, its id, the chosen
 * commission and the list of commissions to pick from. Choosing an account writes its id to the
 * model and starts an asynchronous fetch of that agent's commissions. When the fetch completes,
 * the list is replaced and the default commission is selected. Account and commission wrappers are
 * built lazily from the entity, and the entity references are cleared once a new value is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard;
using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
using Torvitro.HMS.Desktop.ClientsModule;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Shared
{
    public sealed class BookingAgentViewModel<T> : ViewModel<T> where T : IBookingAgentEntity
    {
        private readonly BookingModuleViewModelContext _context;
        private readonly ModelMap _modelMap;

        private CompanyProfileViewModel _account;
        private CompanyComissionViewModel _companyComission;
        private ObservableCollection<CompanyComissionViewModel> _companyComissions;

        public BookingAgentViewModel(T model, BookingModuleViewModelContext context, ClientsModuleAutoCompleteBoxRegistry clientsModuleAutoCompleteBoxRegistry, ModelMap modelMap)
        {
            _context = context;
            ClientsModuleAutoCompleteBoxRegistry = clientsModuleAutoCompleteBoxRegistry;
            _modelMap = modelMap;
            UpdateModel(model);
            // References are passed through the model map before any wrapper is built, for the
            // account, the current commission and every commission of the account.
            _modelMap.ResolveReference(Model.Account);
            _modelMap.ResolveReference(Model.CompanyComission);
            if (Model.Account != null)
                foreach (var cc in Model.Account.CompanyComissions)
                    _modelMap.ResolveReference(cc);
        }

        /// <summary>
        /// Starts from a new model map instead of one supplied by the caller.
        /// </summary>
        public BookingAgentViewModel(T model, BookingModuleViewModelContext viewModelContext, ClientsModuleAutoCompleteBoxRegistry clientsModuleAutoCompleteBoxRegistry)
            : this(model, viewModelContext, clientsModuleAutoCompleteBoxRegistry, new ModelMap())
        { }

        public ObservableCollection<CompanyComissionViewModel> CompanyComissions
        {
            get
            {
                // The list is built once, with the current commission first and then the account's
                // commissions that have a different id. For account commissions with ids 1, 2 and
                // 3 and a current commission with id 2, the list is 2, 1, 3. Without an account it
                // stays empty until the completion handler refills it.
                if (_companyComissions == null)
                {
                    _companyComissions = new ObservableCollection<CompanyComissionViewModel>();
                    if (Account != null)
                    {
                        IEnumerable<CompanyComissionViewModel> comissions = Account.CompanyComissions;
                        if (CompanyComission != null)
                        {
                            _companyComissions.Add(CompanyComission);
                            comissions = comissions.Where(cc => cc.Model.Id != CompanyComission.Model.Id);
                        }
                        foreach (var cc in comissions)
                            _companyComissions.Add(cc);
                    }
                }
                return _companyComissions;
            }
        }

        public ClientsModuleAutoCompleteBoxRegistry ClientsModuleAutoCompleteBoxRegistry { get; private set; }

        public long AccountId
        {
            get { return Model.AccountId; }
            set
            {
                if (Model.AccountId == value)
                    return;
                Model.AccountId = value;
                OnPropertyChanged();
            }
        }

        public CompanyProfileViewModel Account
        {
            get
            {
                if (_account == null && Model.Account != null)
                    _account = new CompanyProfileViewModel(_context.ToClientModuleContext(), Model.Account);
                return _account;
            }
            set
            {
                if (ReferenceEquals(_account, value))
                    return;
                _account = value;
                // Clearing the account stores 0 as the id, and the fetch below runs only for a
                // non-null account with a positive id.
                Model.AccountId = value == null ? 0 : value.Model.Id;
                if (_account != null && Model.AccountId > 0)
                    UpdateSelectedCommision();
                // Dropping the entity reference stops the getter from rebuilding the old account
                // once the new value is null.
                Model.Account = null;
                OnPropertyChanged();
            }
        }

        public long? CompanyComissionId
        {
            get { return Model.CompanyComissionId; }
            set
            {
                if (Model.CompanyComissionId == value)
                    return;
                Model.CompanyComissionId = value;
                OnPropertyChanged();
            }
        }

        public CompanyComissionViewModel CompanyComission
        {
            get
            {
                if (_companyComission == null && Model.CompanyComission != null)
                    _companyComission = new CompanyComissionViewModel(_context, Model.CompanyComission);
                return _companyComission;
            }
            set
            {
                if (ReferenceEquals(_companyComission, value))
                    return;

                _companyComission = value;
                Model.CompanyComissionId = value == null ? (long?) null : value.Model.Id;
                // As with the account, clearing the entity reference keeps the getter from
                // bringing back the previous commission after null is set.
                Model.CompanyComission = null;
                OnPropertyChanged();
            }
        }

        private void UpdateSelectedCommision()
        {
            // AccountId is read when the call starts. The task manager later calls the complete or
            // error handler with the outcome.
            var op = new Operation<List<CompanyComission>>("Getting a list of agent commissions".Loc(), _context.ClientService.GetAgentCompanyComissionsAsync(Model.AccountId));
            _context.TaskManager.Execute(op, OnUpdateComissionsComplete, OnUpdateComissionsError);
        }

        private bool OnUpdateComissionsError(Exception arg)
        {
            // Only a validation fault carrying commission lists is handled. The entries of its
            // first list update the wrappers whose models are equal to them, and true is returned;
            // any other exception gives false.
            var valFault = arg as FaultException<ValidationFault<List<CompanyComission>>>;
            if (valFault != null)
            { 
                foreach (var companyComission in valFault.Detail.Entities.First())
                {
                    var ent = companyComission;
                    CompanyComissions.Where(cc=>cc.Model.Equals(ent)).ToList().ForEach(cc=>cc.UpdateModel(ent));
                }
                return true;
            }
            return false;
        }

        private void OnUpdateComissionsComplete(List<CompanyComission> companyComissions)
        {
            // Going through the property builds the list first if it was never read and then
            // clears it, so the same collection instance is kept.
            CompanyComissions.Clear();
            foreach (var companyComission in companyComissions)
                CompanyComissions.Add(new CompanyComissionViewModel(_context, companyComission));
            // The selection is made after the list is filled, so the chosen wrapper is one of its
            // items. With no default entry, the commission becomes null and its id is cleared.
            CompanyComission = CompanyComissions.FirstOrDefault(cc => cc.IsDefault);
        }
    }
}
