/*
 * Provides the BookingSource dictionary list for the administration module. It builds one
 * BookingSourceAdminViewModel per entity and defines the refresh, get-all and save operations.
 * Each of these operations wraps the task from the matching administration-service method in an
 * Operation named after the overriding method. Both injected services are passed down to every
 * item it creates.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	public class BookingSourceListViewModel : DictionaryListViewModel<BookingSourceAdminViewModel, BookingSource>
	{
		protected IAdministrationServiceAsync _adminService;

		protected IInfrastructureServiceAsync _infrastructureService;

		protected IModalDialogService _modalDialogService;

		public BookingSourceListViewModel(
			IAdministrationServiceAsync adminService,
			IInfrastructureServiceAsync infrastructureService,
			ViewModelContext context, AdministrationModuleViewModel navigationManager) :
			base(navigationManager, context)
		{
			_adminService = adminService;
			_infrastructureService = infrastructureService;
		}

		/// <summary>
		/// Every row gets the same Context and service instances as the list itself.
		/// </summary>
		protected override BookingSourceAdminViewModel BuildViewModel(BookingSource model)
		{
			return new BookingSourceAdminViewModel(model, Context, _adminService, _infrastructureService);
		}

		/// <summary>
		/// Calling this method invokes RefreshAllBookingSourcesAsync immediately; the Operation
		/// only carries the returned task and the name "RefreshAllTask".
		/// </summary>
		protected override Operation<List<BookingSource>> RefreshAllTask()
		{
			return new Operation<List<BookingSource>>(nameof(RefreshAllTask), _adminService.RefreshAllBookingSourcesAsync());
		}
		protected override Operation<List<BookingSource>> GetAllTask()
		{
			return new Operation<List<BookingSource>>(nameof(GetAllTask), _adminService.GetAllBookingSourcesAsync());
		}

		/// <summary>
		/// The changed models are collected at the moment SaveTask is called, not when the returned
		/// operation is processed.
		/// </summary>
		protected override Operation<List<BookingSource>> SaveTask()
		{
			return new Operation<List<BookingSource>>(nameof(SaveTask), _adminService.SaveBookingSourcesAsync(GetChangedModels()));
		}

	}
}
