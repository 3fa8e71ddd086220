/*
 * Edits one transaction code for administration and supplies the two option lists its editor binds
 * to: a two-way choice keyed by a bool, and the acquiring mode keyed by EquiringOperation. Both
 * lists are built on first read with localized captions and then reused. Saving sends Model on its
 * own through the administration service and takes back the first returned item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.WPF;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	public class TransactionCodeAdminViewModel :
		TransactionCodeViewModel
	{
		private List<KeyValuePair<EquiringOperation, string>>
			_equiringOperations;
		private List<KeyValuePair<bool, string>>
			_transactionTypes;
		protected IAdministrationServiceAsync AdministrationService;

		/// <summary>
		/// Pairs true with the first caption key and false with the second, so a bool property can
		/// be shown as one of two named choices.
		/// </summary>
		public List<KeyValuePair<bool, string>> TransactionTypes
		{
			get
			{
				// Captions are looked up once, at first read, and kept for the life of this view
				// model.
				return _transactionTypes ??
					   (_transactionTypes = new List<KeyValuePair<bool, string>>
							{
								new KeyValuePair<bool, string>(
										true,
										SimpleLocalizerMixin.Loc("TransactionCodeAdminViewModel_TransactionTypes_Доходный")),

								new KeyValuePair<bool, string>(
										false,
										SimpleLocalizerMixin.Loc("TransactionCodeAdminViewModel_TransactionTypes_Платежный")),

							});
			}
		}

		/// <summary>
		/// Three choices, None, OnlyDebit and IncreaseDebit, each with a localized caption.
		/// </summary>
		public List<KeyValuePair<EquiringOperation, string>>
			EquiringOperations
		{
			get
			{
				return _equiringOperations ??
					   (_equiringOperations = new List<KeyValuePair<EquiringOperation, string>>
							{
								new KeyValuePair<EquiringOperation, string>(
										EquiringOperation.None,
										SimpleLocalizerMixin.Loc("Not acquiring")),

								new KeyValuePair<EquiringOperation, string>(
										EquiringOperation.OnlyDebit,
										SimpleLocalizerMixin.Loc("Pre-authorization payment / closing")),

								new KeyValuePair<EquiringOperation, string>(
										EquiringOperation.IncreaseDebit,
										SimpleLocalizerMixin.Loc("Preauthorization / additional authorization")),

							});
			}
		}

		protected override Operation<TransactionCode>
            GetSaveOperation(NotificationContainer container)
        {
            // The Task is created unstarted. Unlike FirstOrDefault, First throws
            // InvalidOperationException if the service returns an empty result.
            return new Operation<TransactionCode>(
                            SimpleLocalizerMixin.Loc("Saving"),
                            new Task<TransactionCode>(
                                () =>
                                AdministrationService.SaveTransactionCodes(
                                        new[] { Model }).First()));

        }
		
		public TransactionCodeAdminViewModel(
				TransactionCode model,
				ViewModelContext context,
				IAdministrationServiceAsync administrationService,
				IInfrastructureServiceAsync infrastructureService)
			: base(model, context)
		{
			WithInfrastructureService(infrastructureService);
			AdministrationService = administrationService;

			// Reloads the model once both services are set.
			UpdateModel(model);
		}
	}
}
