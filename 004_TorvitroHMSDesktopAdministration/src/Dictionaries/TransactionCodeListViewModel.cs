/*
 * Lists transaction codes for administration, wrapping each one in a
 * TransactionCodeAdminViewModel. Loading, refreshing and saving go through the administration
 * service as captioned Operations. A newly created code is given one tax entry per tax schema in
 * the shared dictionaries. Opening an item shows it in the TransactionCodeDetailsView card.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Tasks;
using Torvitro.HMS.Events;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.WPF;
using Quirco.SimpleLocalizer;
using IModuleNavigationManager = Quirco.Common.Prism.Navigation.IModuleNavigationManager;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	public class TransactionCodeListViewModel :
		DictionaryListViewModel<TransactionCodeAdminViewModel,
		TransactionCode>
	{
		#region Fields

		protected IAdministrationServiceAsync _adminService;
		protected IInfrastructureServiceAsync _infrastructureService;
		protected IModalDialogService _modalDialogService;

		#endregion

		protected override void CmdOpenItemExecute(
			TransactionCodeAdminViewModel viewModel)
		{
			// Builds a card activation command whose intent shows this view model in
			// TransactionCodeDetailsView, then runs it at once.
			new CardActivationDelegateCommand(
				NavigationManager,
				"--",
				() =>
				new CardActivationIntent(
					NavigationManager,
					"--",
					"TransactionCodeDetailsView",
					viewModel)).Execute();
		}

		/// <summary>
		/// Gives a new code one TransactionCodeTax per tax schema. For example, three schemas yield
		/// three entries whose TaxSchemaId values match those schemas, with other fields left at
		/// their defaults, and no schemas yield an empty list.
		/// </summary>
		protected override void OnModelCreated(TransactionCode model)
		{
			base.OnModelCreated(model);

			// Runs after the base call and replaces any list already on the model, so only the
			// per-schema entries remain.
			model.TransactionCodeTaxes = new List<TransactionCodeTax>();

			foreach (var ts in Context.Dictionaries.TaxSchema)
			{
				model.TransactionCodeTaxes.Add(
					new TransactionCodeTax
						{
								TaxSchemaId = ts.Id,
						});
			}
		}

		#region Parent overrides

		#region Constructor

		public TransactionCodeListViewModel(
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
		/// Each item shares the list's Context and services.
		/// </summary>
		protected override TransactionCodeAdminViewModel
            BuildViewModel(TransactionCode model)
		{
			return new TransactionCodeAdminViewModel(
				model,
				Context,
				_adminService,
				_infrastructureService);
        }

        protected override Operation<List<TransactionCode>> RefreshAllTask()
		{

			return new Operation<List<TransactionCode>>(
							SimpleLocalizerMixin.Loc("RefreshAllTask"),
							_adminService.RefreshAllTransactionCodesAsync());
		}

        protected override Operation<List<TransactionCode>> GetAllTask()
		{

            return new Operation<List<TransactionCode>>(
                            SimpleLocalizerMixin.Loc("GetAllTask"),
                            _adminService.GetAllTransactionCodesAsync());
        }

        /// <summary>
        /// Sends only what GetChangedModels returns, and the result is the list the service
        /// returns.
        /// </summary>
        protected override Operation<List<TransactionCode>> SaveTask()
		{
			return new Operation<List<TransactionCode>>(
				SimpleLocalizerMixin.Loc("SaveTask"),
				_adminService.SaveTransactionCodesAsync(
					GetChangedModels()));			
		}
	}
}
