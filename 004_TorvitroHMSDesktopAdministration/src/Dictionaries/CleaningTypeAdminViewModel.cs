/*
 * Edits one CleaningType in the administration module together with its consumable materials.
 * ConsumableMaterials lazily wraps Model.ConsumableMaterials in a NestedObservableCollection that
 * builds an item view-model per entry and can seed a new entry from the last one. Saving overrides
 * GetSaveOperation to call the administration service inside an unstarted task. The constructor
 * sets the services before UpdateModel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	public class CleaningTypeAdminViewModel : CleaningTypeViewModel
	{
		private NestedObservableCollection<CleaningTypeConsumableMaterial, CleaningTypeConsumableMaterialViewModel> _consumableMaterials;

		protected IAdministrationServiceAsync AdministrationService;

		[ChildViewModel]
		public NestedObservableCollection<CleaningTypeConsumableMaterial, CleaningTypeConsumableMaterialViewModel> ConsumableMaterials
		{
			get
			{
				// Built on first read and cached in the field; assigning null through the setter
				// makes the next read rebuild it from Model.ConsumableMaterials.
				if (_consumableMaterials == null)
				{
					// A missing list is replaced on the model itself, so the collection wraps a
					// list the model holds rather than null.
					if (Model.ConsumableMaterials == null)
					{
						Model.ConsumableMaterials = new List<CleaningTypeConsumableMaterial>();
					}
					_consumableMaterials = new NestedObservableCollection<CleaningTypeConsumableMaterial, CleaningTypeConsumableMaterialViewModel>(Model.ConsumableMaterials,
					cm =>
						new CleaningTypeConsumableMaterialViewModel(Dictionaries, cm),
					() =>
					{
						// Reads the field when the new entry is made, so it uses whichever
						// collection is current. Example: if the last entry has material 7, room
						// type 3, amount 2 and multiplier 2, the new one copies those with
						// CleaningTypeId set to Id. On an empty collection it gets material 0, no
						// room type, and amount and multiplier 0.
						var last = _consumableMaterials.LastOrDefault()?.Model;
						return new CleaningTypeConsumableMaterial
						{
							CleaningTypeId = Id,
							ConsumableMaterialId = last?.ConsumableMaterialId ?? 0,
							RoomTypeId = last?.RoomTypeId,
							SpendingAmount = last?.SpendingAmount ?? 0,
							SpendingAmountMultiplier = last?.SpendingAmountMultiplier ?? 0
						};
					});
				}
				return _consumableMaterials;
			}
			set
			{
				// Replaces only the wrapper; Model.ConsumableMaterials is not touched.
				_consumableMaterials = value;
				OnPropertyChanged(nameof(ConsumableMaterials));
			}
		}

		/// <summary>
		/// The Task is created unstarted, so SaveCleaningTypes runs and reads Model only once the
		/// task is started. It returns the first saved type, or the default if the service returns
		/// none.
		/// </summary>
		protected override Operation<CleaningType> GetSaveOperation(NotificationContainer notifications)
		{
			return new Operation<CleaningType>("Cleaning type saving", new Task<CleaningType>(() => AdministrationService.SaveCleaningTypes(new CleaningType[] { Model }).FirstOrDefault()));
		}

		public CleaningTypeAdminViewModel(CleaningType model, ViewModelContext context,
			IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService) : base(model, context)
		{
			WithInfrastructureService(infrastructureService);

			AdministrationService = administrationService;

			UpdateModel(model);
		}
	}
}
