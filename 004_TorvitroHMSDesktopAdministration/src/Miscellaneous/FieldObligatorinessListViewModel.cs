/*
 * Lists the field descriptors under the "FieldObligatoriness.Settings." prefix for editing.
 * Loading and refreshing both fetch them from the administration service, and each DTO is wrapped
 * in a FieldDescriptorDtoViewModel. Saving sends only rows whose ValidationKind differs from the
 * value they had when loaded. The add command inherited from the base list is removed, so rows can
 * be edited but not added.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Shared;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Miscellaneous
{
	public class FieldObligatorinessListViewModel : DictionaryListViewModel<FieldDescriptorDtoViewModel, FieldDescriptorDto>
	{
		private readonly IAdministrationServiceAsync _administrationService;

		public FieldObligatorinessListViewModel(IAdministrationServiceAsync administrationService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
			: base(navigationManager, context)
		{
			_administrationService = administrationService;
		}

		public override System.Collections.ObjectModel.ObservableCollection<System.Windows.Input.ICommand> InitializeCommands(System.Collections.ObjectModel.ObservableCollection<System.Windows.Input.ICommand> commands)
		{
			var result = base.InitializeCommands(commands);

			// The command is removed only when present, so a base command list without it is left
			// untouched.
			if (result.Contains(CmdAdd))
				result.Remove(CmdAdd); // RM-45964: Cannot add new items to "Required fields" system dictionary as the only way of updating the dictionary is Upsert operation. 

			return result;
		}

		protected override List<FieldDescriptorDto> GetChangedModels()
		{
			// A row that is edited and then set back to its original kind counts as unchanged and
			// is not sent.
			return this.Where(fvm => fvm.ValidationKind != fvm.OriginalValidationKind).Select(fvm => fvm.Model).ToList();
		}

		protected override FieldDescriptorDtoViewModel BuildViewModel(FieldDescriptorDto model)
		{
			return new FieldDescriptorDtoViewModel(model);
		}

		protected override Operation<List<FieldDescriptorDto>> GetAllTask()
		{
			return new Operation<List<FieldDescriptorDto>>("Loading data".Loc(), _administrationService.GetFieldDescriptorsAsync("FieldObligatoriness.Settings.", null), false);
		}

		protected override Operation<List<FieldDescriptorDto>> SaveTask()
		{
			// The changed rows are collected when the task is created, so edits made after this
			// call are not part of the save.
			return new Operation<List<FieldDescriptorDto>>("Save changes".Loc(), _administrationService.SaveFieldDescriptorsAsync("FieldObligatoriness.Settings.", GetChangedModels()), false);
		}

		protected override Operation<List<FieldDescriptorDto>> RefreshAllTask()
		{
			return new Operation<List<FieldDescriptorDto>>("Loading data".Loc(), _administrationService.GetFieldDescriptorsAsync("FieldObligatoriness.Settings.", null), false);
		}
	}
}
