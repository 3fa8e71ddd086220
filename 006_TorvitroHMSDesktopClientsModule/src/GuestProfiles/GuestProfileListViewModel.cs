/*
 * Drives the searchable guest profile list. It loads profile rows through the client service,
 * using the filter model from its own GuestProfileFilterViewModel. A selected row opens as an
 * editable guest card, and selected profiles can be merged after a confirmation dialog. Row view
 * models and new models come from the overrides that the generic base class calls. The edit cards
 * open on the module view model given to the constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.Desktop.Common.Booking.GuestInfo;
using Torvitro.HMS.Desktop.ClientsModule.Common;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles.PrintableForms;
using Torvitro.HMS.Desktop.Common.Booking.Shared;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Confirmations;
using Operation=Quirco.Common.Infrastructure.Operations.Operation;
using Quirco.Common.Mvvm.Dialogs;
using Torvitro.HMS.BL.Contracts.Clients;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
    /// <summary>
	/// Модель Списка профилей гостей
	/// </summary>
	public class GuestProfileListViewModel : ProfileSearchableListViewModel<
		GuestProfileDtoViewModel,
		GuestProfileDto,
		GuestProfileFilterViewModel>
	{
		private readonly ClientsModuleViewModel _clientsModuleViewModel;
		private ClientsModuleAutoCompleteBoxRegistry _clientsModuleAutoCompleteBoxRegistry;

        public GuestProfileListViewModel(ClientsModuleViewModel clientsModuleViewModel, ClientsModuleViewModelContext context, IModalDialogService modalDialogService)
			: base(context, new GuestProfileFilterViewModel(context), modalDialogService)
		{
			_clientsModuleViewModel = clientsModuleViewModel;

            // Turns off the base class's forced reload on activation.
            ForceModelReloadOnActivation = false;
        }

		public ClientsModuleAutoCompleteBoxRegistry ClientsModuleAutoCompleteBoxRegistry
		{
			// Created on first access and reused afterwards.
			get { return _clientsModuleAutoCompleteBoxRegistry ?? (_clientsModuleAutoCompleteBoxRegistry = new ClientsModuleAutoCompleteBoxRegistry(Context)); }
		}

        protected override Quirco.Common.Infrastructure.Operations.Operation<List<GuestProfileDto>> GetAllTask()
        {
            // The filter model is passed as it stands when the operation is built, so the filter
            // values at that moment shape the query.
            return new Quirco.Common.Infrastructure.Operations.Operation<List<GuestProfileDto>>(
                "Load guest profiles".Loc(), Context.ClientService.GetGuestProfilesDtosByFilterAsync(Filter.Model), false);
        }

		protected override void CmdOpenItemExecute(GuestProfileDtoViewModel viewModel)
		{
            // Only the id, generic number, names and birth date from the list row are copied into
            // a fresh GuestProfile, and the edit view model then receives it.
            var profile = new GuestProfile
            {
                Id = viewModel.Id,
                GenericNo = viewModel.GenericNo,
                FirstName = viewModel.FirstName,
                MiddleName = viewModel.MiddleName,
                LastName = viewModel.LastName,
                BirthDate = viewModel.BirthDate
            };

            new CardActivationDelegateCommand(_clientsModuleViewModel, "--",
                ()=> new CardActivationIntent(_clientsModuleViewModel, "--", "GuestProfileView", new EditGuestProfileViewModel(_clientsModuleViewModel, Context, profile, true))).Execute(null);
		}

		protected override Task MergeProfileTaskBuilder(long mainProfileId, long[] minorProfileIds, long propertyId, NotificationContainer notificationContainer)
		{
			return Context.ClientService.MergeGuestProfilesAsync(mainProfileId, minorProfileIds, propertyId);
		}

		protected override void CmdMergeProfilesExecute()
		{
            if (SelectedProfiles.Any())
            {
                // The first selected profile becomes the main one; the rest are passed as
                // candidates, or null when only one profile is selected.
                var mergeGuestProfileVm = new MergeGuestProfileViewModel(Context, SelectedProfiles.First(), SelectedProfiles.Count == 1 ? null : SelectedProfiles.Skip(1));
                var showDialogResult = Context.ModalDialogService.ShowDialog(mergeGuestProfileVm);

                // Anything but a true dialog result leaves the profiles unmerged.
                if (showDialogResult != null && showDialogResult.Value)
                {
                    // The merge runs as an operation through the task manager against the current
                    // property, and the success notification is shown only from its completion
                    // callback.
                    Context.TaskManager.Execute(new Operation(
                        "MsgMergingProfiles".Loc(),
                        Context.ClientService.MergeGuestProfilesAsync(
                            mergeGuestProfileVm.MainGuestProfile.Id,
                            mergeGuestProfileVm.SecondaryProfiles.Skip(1).Select(p => p.Id).ToArray(),
                            Context.CurrentProperty.Id),
                        true), completedCallback: () => Context.NotificationsManager.Show(NotificationLevel.Success,
                        "Merging completed".Loc(),
                        "Profiles merge completed successfully".Loc()));
                }
            }
		}

		protected override bool CmdMergeProfilesCanExecute()
		{
            if (SelectedProfiles.Any())
                return SelectedProfiles.All(p => p.Status != (string)(EntityEnum<ProfileStatus>)ProfileStatus.Closed);

            return false;
		}

		protected override SelectMainProfileDialogViewModel<GuestProfileDtoViewModel> ProfileDialogViewModelBuilder(
			string title, string message, string btnOkText, string btnCancelText, ObservableCollection<GuestProfileDtoViewModel> allProfiles)
		{
            return null;
		}

		protected override GuestProfileDtoViewModel BuildViewModel(GuestProfileDto model)
		{
			// Wraps each loaded DTO in a row view model that shares this list's context.
			return new GuestProfileDtoViewModel(Context, model);
		}

		protected override GuestProfileDto CreateModel()
		{
			return new GuestProfileDto();
		}
	}
}
