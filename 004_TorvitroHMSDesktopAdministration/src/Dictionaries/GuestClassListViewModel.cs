/*
 * Binds the shared dictionary list machinery to guest classes by overriding its row factory and
 * its three operations. The fields hold the two services handed in at construction.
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
    /// Guest class list editor: loading, refreshing and saving go through the administration service.
    /// </summary>
    public class GuestClassListViewModel : DictionaryListViewModel<GuestClassAdminViewModel, GuestClass>
    {
        /// <summary>
        /// Protected, not private, so a derived list can build rows or operations with the same
        /// instances.
        /// </summary>
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        public GuestClassListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override GuestClassAdminViewModel BuildViewModel(GuestClass model)
        {
            // A new row is made on each call; nothing here caches or reuses rows for the same
            // entity.
            return new GuestClassAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<GuestClass>> RefreshAllTask()
        {
            // Calling RefreshAllGuestClassesAsync here starts the service work as soon as this
            // method runs; the returned task is then wrapped with the localized title.
            return new Operation<List<GuestClass>>("RefreshAllTask".Loc(), _adminService.RefreshAllGuestClassesAsync());
        }

        protected override Operation<List<GuestClass>> GetAllTask()
        {
            return new Operation<List<GuestClass>>("GetAllTask".Loc(), _adminService.GetAllGuestClassesAsync());
        }

        protected override Operation<List<GuestClass>> SaveTask()
        {
            // The changed entities are gathered into a new list before the call, so the service
            // gets a fixed collection, which is empty if nothing changed.
            return new Operation<List<GuestClass>>("SaveTask".Loc(), _adminService.SaveGuestClassesAsync(GetChangedModels().ToList()));
        }
    }
}
