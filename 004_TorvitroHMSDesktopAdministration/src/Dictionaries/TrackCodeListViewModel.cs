/*
 * Lists track codes for administration, wrapping each one in a TrackCodeAdminViewModel that gets
 * the administration and infrastructure services. Loading, refreshing and saving each call the
 * matching administration service method and wrap the returned task in an Operation with a
 * localized caption. Opening an item is not overridden, so it follows DictionaryListViewModel.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Tasks;
using Torvitro.HMS.Events;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.WPF;
using Quirco.SimpleLocalizer;
using IModuleNavigationManager = Quirco.Common.Prism.Navigation.IModuleNavigationManager;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	public class TrackCodeListViewModel :
		DictionaryListViewModel<TrackCodeAdminViewModel,
		TrackCode>
	{
		#region Fields

		protected IAdministrationServiceAsync _adminService;
		protected IInfrastructureServiceAsync _infrastructureService;
		protected IModalDialogService _modalDialogService;

		#endregion


		#region Parent overrides

		#region Constructor

		/// <summary>
		/// The navigation manager goes to the base class, and the two services are kept for
		/// BuildViewModel and the three operations.
		/// </summary>
		public TrackCodeListViewModel(
			IAdministrationServiceAsync adminService,
			IInfrastructureServiceAsync infrastructureService,
			ViewModelContext context,
			AdministrationModuleViewModel navigationManager)
			: base(navigationManager, context)
		{
			_adminService = adminService;
			_infrastructureService = infrastructureService;
		}

		#endregion

		#endregion

		/// <summary>
		/// Builds one item view model per model, sharing the list's Context.
		/// </summary>
		protected override TrackCodeAdminViewModel
			BuildViewModel(TrackCode model)
		{
			return new TrackCodeAdminViewModel(
				model,
				Context,
				_adminService,
				_infrastructureService);
		}

		/// <summary>
		/// Same as GetAllTask except for the service call and the caption.
		/// </summary>
		protected override Operation<List<TrackCode>> RefreshAllTask()
		{

			return new Operation<List<TrackCode>>(
							SimpleLocalizerMixin.Loc("RefreshAllTask"),
							_adminService.RefreshAllTrackCodesAsync());
		}

		protected override Operation<List<TrackCode>> GetAllTask()
		{

			return new Operation<List<TrackCode>>(
							SimpleLocalizerMixin.Loc("GetAllTask"),
							_adminService.GetAllTrackCodesAsync());
		}

		/// <summary>
		/// Only the models that GetChangedModels returns are sent, and the operation's result is
		/// the list the service returns.
		/// </summary>
		protected override Operation<List<TrackCode>> SaveTask()
		{
			return new Operation<List<TrackCode>>(
				SimpleLocalizerMixin.Loc("SaveTask"),
				_adminService.SaveTrackCodesAsync(
					GetChangedModels()));			
		}
	}
}
