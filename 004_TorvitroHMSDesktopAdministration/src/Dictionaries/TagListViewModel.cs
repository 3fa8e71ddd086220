/*
 * Lists tags for administration on the generic dictionary list base. BuildViewModel turns each Tag
 * into a TagAdminViewModel with this list's context and both services. The refresh, load and save
 * methods each return an Operation that pairs a localized title with one administration service
 * call. Only the models reported by GetChangedModels are sent when saving.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class TagListViewModel : DictionaryListViewModel<TagAdminViewModel, Tag>
    {
        protected IAdministrationServiceAsync _adminService;

        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        public TagListViewModel(
            IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService,
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        /// <summary>
        /// Every item shares the services captured by the constructor.
        /// </summary>
        protected override TagAdminViewModel BuildViewModel(Tag model)
        {
            return new TagAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<Tag>> RefreshAllTask()
        {
            return new Operation<List<Tag>>(
                "RefreshAllTask".Loc(),
                _adminService.RefreshAllTagsAsync());
        }

        protected override Operation<List<Tag>> GetAllTask()
        {
            return new Operation<List<Tag>>(
                "GetAllTask".Loc(),
                _adminService.GetAllTagsAsync());
        }

        /// <summary>
        /// GetChangedModels is read once, when the base asks for the save task.
        /// </summary>
        protected override Operation<List<Tag>> SaveTask()
        {
            return new Operation<List<Tag>>(
                "SaveTask".Loc(),
                _adminService.SaveTagsAsync(GetChangedModels()));
        }
    }
}
