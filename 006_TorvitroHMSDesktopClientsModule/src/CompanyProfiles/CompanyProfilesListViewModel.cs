/*
 * Lists company profiles for searching, opening and merging by filling in the hooks of a generic
 * searchable profile list. Loading runs the client service's company-profile query with the
 * current filter model, wrapped in a localized operation. Merging runs the service's merge call on
 * a thread-pool task. Rows are built as edit view models, and opening a row activates a card in
 * the clients module that hosts a fresh edit view model for that row's model. The booking context
 * passed in is kept for these calls and is also converted into the clients-module context the base
 * class needs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Desktop.ClientsModule.Common;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.DaData;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Events;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;


namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles
{
    public class CompanyProfilesListViewModel : ProfileSearchableListViewModel<CompanyProfileViewModel, CompanyProfile, CompanyProfileFilterViewModel>
    {
        readonly ClientsModuleViewModel _clientsModuleViewModel;
        readonly BookingModuleViewModelContext _context;


        public CompanyProfilesListViewModel(ClientsModuleViewModel clientsModuleViewModel, BookingModuleViewModelContext context, IModalDialogService modalDialogService)
            : base(context.ToClientsModuleViewModelContext(), new CompanyProfileFilterViewModel(context), modalDialogService)
        {
            // Activating the view does not force the base list to reload its models.
            ForceModelReloadOnActivation = false;
            _clientsModuleViewModel = clientsModuleViewModel;
            _context = context;
        }

        public BookingModuleViewModelContext Context
        {
            get { return _context; }
        }


        protected override Operation<List<CompanyProfile>> GetAllTask()
        {
            // The filter's model is handed to the service as the query, so results follow whatever
            // the filter holds when the operation is created.
            return new Operation<List<CompanyProfile>>("Loading company profiles".Loc(), Context.ClientService.GetCompanyProfilesAsync(Filter.Model), false);
        }


        protected override Task MergeProfileTaskBuilder(long mainProfileId, long[] minorProfileIds, long propertyId, NotificationContainer notificationContainer)
        {
            // Task.Run runs the merge on the thread pool and gives the caller an awaitable task.
            // The notification container goes to the service unchanged so it can collect the
            // merge's notifications.
            return Task.Run(() => Context.ClientService.MergeCompanyProfiles(mainProfileId, minorProfileIds, propertyId, notificationContainer));
        }


        protected override SelectMainProfileDialogViewModel<CompanyProfileViewModel> ProfileDialogViewModelBuilder(string title, string message, string btnOkText, string btnCancelText, ObservableCollection<CompanyProfileViewModel> allProfiles)
        {
            return new SelectMainCompanyProfileDialogViewModel(title, message, btnOkText, btnCancelText, allProfiles);
        }


        protected override void CmdOpenItemExecute(CompanyProfileViewModel viewModel)
        {
            // A card-activation command is built on the fly and executed at once with a null
            // parameter. Its intent targets the CompanyProfileView view and wraps a new edit view
            // model for the row's model, with loadModelOnActivation set true, instead of reusing
            // the row's own view model.
            new CardActivationDelegateCommand(
                _clientsModuleViewModel,
                "--",
                () => new CardActivationIntent(
                    _clientsModuleViewModel,
                    "--",
                    "CompanyProfileView",
                    new EditCompanyProfileViewModel(Context, viewModel.Model, true))).Execute(null);
        }


        protected override CompanyProfileViewModel BuildViewModel(CompanyProfile model)
        {
            // Rows are edit view models built with the default loadModelOnActivation of false,
            // over models the list has already loaded.
            return new EditCompanyProfileViewModel(Context, model);
        }


        protected override CompanyProfile CreateModel()
        {
            return new CompanyProfile();
        }
    }
}
