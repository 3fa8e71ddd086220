/*
 * Drives the administration list of EventType entries through the hooks of
 * DictionaryListViewModel. BuildViewModel turns each loaded EventType into an
 * EventTypeAdminViewModel. The three task methods hand the base an Operation for fetching,
 * refreshing or saving. Each Operation pairs a localized caption with the matching administration
 * service call.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class EventTypeListViewModel : DictionaryListViewModel<EventTypeAdminViewModel, EventType>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        public EventTypeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override EventTypeAdminViewModel BuildViewModel(EventType model)
        {
            // Each row is given this list's Context along with the same administration and
            // infrastructure services.
            return new EventTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<EventType>> RefreshAllTask()
        {
            return new Operation<List<EventType>>("RefreshAllTask".Loc(), _adminService.RefreshAllEventTypesAsync());
        }

        protected override Operation<List<EventType>> GetAllTask()
        {
            return new Operation<List<EventType>>("GetAllTask".Loc(), _adminService.GetAllEventTypesAsync());
        }

        protected override Operation<List<EventType>> SaveTask()
        {
            // The changed models are collected and the save call is started when this method runs.
            // Edits made afterwards are not part of this Operation.
            return new Operation<List<EventType>>("SaveTask".Loc(), _adminService.SaveEventTypesAsync(GetChangedModels()));
        }
    }
}
