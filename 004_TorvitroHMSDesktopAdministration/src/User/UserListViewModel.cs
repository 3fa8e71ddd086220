/*
 * Lists user profiles as cards with a profile search filter. Profiles are loaded through the
 * security admin service using the filter's model, and only changed profiles are saved. Opening an
 * item passes it, with the administration module view model, to a command, and a newly added item
 * is opened at once. Deleting marks the user model as deleted before the base list handles
 * removal. Each card is built with the module's infrastructure service.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Desktop.AdministrationModule.Commands;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.User
{
	public class UserListViewModel : SearchableListViewModelCollection<UserProfileCardViewModel, UserProfile, ProfileFilterViewModel>
	{
		private readonly ISecurityAdminServiceAsync _securityAdminService;
		private readonly AdministrationModuleViewModel _navViewManager;

		public bool HideDetails { get { return true; } }

		public UserListViewModel(ISecurityAdminServiceAsync securityAdminService, AdministrationModuleViewModel navViewManager, ViewModelContext context)
			: base(context, new ProfileFilterViewModel(context), true)
		{
			_securityAdminService = securityAdminService;
			_navViewManager = navViewManager;
			IsSavePerElement = true;
		}

		protected override Operation<List<UserProfile>> GetAllTask()
		{
			// The filter's model is read when this task is built, so the current query and tag ids
			// shape the request.
			return new Operation<List<UserProfile>>(SimpleLocalizerMixin.Loc("Loading the users"),
				_securityAdminService.GetProfilesAsync(Filter.Model), false);
		}

		protected override Operation<List<UserProfile>> SaveTask()
		{
			// Only the models reported as changed are sent to be saved.
			return new Operation<List<UserProfile>>(SimpleLocalizerMixin.Loc("Saving the users"),
				_securityAdminService.SaveProfilesAsync(GetChangedModels()), false);
		}

		protected override void CmdOpenItemExecute(UserProfileCardViewModel viewModel)
		{
			new OpenUserModuleCommand(_navViewManager, viewModel).Execute(null);
		}

		public override ObservableCollection<ICommand> InitializeCommands(ObservableCollection<ICommand> commands)
		{
			// Refresh stops being the default command before the base list builds the command set.
			CmdRefresh.IsDefault = false;
			return base.InitializeCommands(commands);
		}

		public override UserProfileCardViewModel AddNewItem(UserProfile model = null)
		{
			var newVm = base.AddNewItem(model);
			// The new card opens straight after it is added, through the same command used for
			// existing items.
			CmdOpenItem.Execute(newVm);
			return newVm;
		}

		protected override UserProfileCardViewModel BuildViewModel(UserProfile model)
		{
			// The final false argument is passed on as the card's fourth constructor parameter.
			var viewModel = new UserProfileCardViewModel(model, _securityAdminService, Context, false);
			viewModel.WithInfrastructureService(_navViewManager.InfrastructureService);
			return viewModel;
		}

		protected override UserProfile CreateModel()
		{
			return new UserProfile();
		}

		protected override void CmdDeleteItemExecute(UserProfileCardViewModel obj)
		{
			var u = obj.UserViewModel.Model;
			if (u != null)
			{
				// A card without a user model skips the flag but is still passed to base deletion.
				u.IsDeleted = true;
			}
			base.CmdDeleteItemExecute(obj);
		}
	}
}
