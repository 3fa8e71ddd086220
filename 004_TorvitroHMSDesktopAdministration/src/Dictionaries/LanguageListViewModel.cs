/*
 * Language dictionary editor built on DictionaryListViewModel. LanguageAdminViewModel wraps each
 * Language entity, and each operation pairs a localized title with one administration service
 * call.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Language list editor: loading, refreshing and saving go through the administration service.
    /// </summary>
    public class LanguageListViewModel : DictionaryListViewModel<LanguageAdminViewModel, Language>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        /// <summary>
        /// The base is set up with the module view model and context first, and only then are the
        /// service fields filled. Any override reached from the base constructor would still see
        /// both fields null.
        /// </summary>
        public LanguageListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override LanguageAdminViewModel BuildViewModel(Language model)
        {
            // The list's own Context is passed to each row, so rows and list share one
            // ViewModelContext.
            return new LanguageAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<Language>> RefreshAllTask()
        {
            return new Operation<List<Language>>("RefreshAllTask".Loc(), _adminService.RefreshAllLanguagesAsync());
        }

        protected override Operation<List<Language>> GetAllTask()
        {
            return new Operation<List<Language>>("GetAllTask".Loc(), _adminService.GetAllLanguagesAsync());
        }

        protected override Operation<List<Language>> SaveTask()
        {
            // Saves only the changed entities, gathered by ToList when this operation is built.
            return new Operation<List<Language>>("SaveTask".Loc(), _adminService.SaveLanguagesAsync(GetChangedModels().ToList()));
        }
    }
}
