/*
 * Administers tag groups on the generic dictionary list base and, unlike the plain lists, opens a
 * detail card when an item is opened. Each TagGroup is wrapped in a TagGroupAdminViewModel that
 * shares this list's context and services. Refresh, load and save each wrap one administration
 * service call in a titled Operation, and saving is limited to GetChangedModels.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class TagGroupListViewModel : DictionaryListViewModel<TagGroupAdminViewModel, TagGroup>
    {
        protected IAdministrationServiceAsync _adminService;

        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        /// <summary>
        /// The base handling runs first. A card activation command is then built and executed at
        /// once with a null parameter, asking NavigationManager to show TagGroupDetailsView with
        /// the opened view model as its data. The same "--" value goes to both the command and the
        /// intent.
        /// </summary>
        protected override void CmdOpenItemExecute(TagGroupAdminViewModel viewModel)
        {
            base.CmdOpenItemExecute(viewModel);

            new CardActivationDelegateCommand(
                    NavigationManager,
                    "--",
                    () => new CardActivationIntent(NavigationManager, "--", "TagGroupDetailsView", viewModel))
                .Execute(null);
        }

        public TagGroupListViewModel(
            IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService,
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override TagGroupAdminViewModel BuildViewModel(TagGroup model)
        {
            return new TagGroupAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<TagGroup>> RefreshAllTask()
        {
            return new Operation<List<TagGroup>>(
                "RefreshAllTask".Loc(),
                _adminService.RefreshAllTagGroupsAsync());
        }

        protected override Operation<List<TagGroup>> GetAllTask()
        {
            return new Operation<List<TagGroup>>(
                "GetAllTask".Loc(),
                _adminService.GetAllTagGroupsAsync());
        }

        /// <summary>
        /// The changed models are taken at the moment this runs, and the service is called with
        /// them right away.
        /// </summary>
        protected override Operation<List<TagGroup>> SaveTask()
        {
            return new Operation<List<TagGroup>>(
                "SaveTask".Loc(),
                _adminService.SaveTagGroupsAsync(GetChangedModels()));
        }
    }
}
