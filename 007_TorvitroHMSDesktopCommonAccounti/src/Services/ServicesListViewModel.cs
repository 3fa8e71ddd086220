/*
 * Lists a folio's non-package, non-deleted services with Add and Delete commands. The view fills
 * SelectedItems, and every change to it re-evaluates the commands. Delete sends the selected
 * models to the folio service through the task manager. Add opens a dialog built by the folio and
 * adds the result when it is confirmed.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Services {
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Collections.Specialized;
  using System.Linq;

  using Torvitro.HMS.BL.Contracts.Folio;
  using Torvitro.HMS.BL.Contracts.Services;
  using Torvitro.HMS.Desktop.Common.Accounting.Folio;
  using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
  using Torvitro.HMS.Entities;

  using Prism.Commands;

  using Quirco.Common.Infrastructure.Operations;
  using Quirco.Common.Mvvm.Commands;
  using Quirco.Common.Mvvm.ViewModels.Attributes;
  using Quirco.SimpleLocalizer;

  public class ServicesListViewModel: ContextAwareViewModel<FolioViewModel> {
    private ObservableCollection<ServiceViewModel> _items;
    [ChildViewModel(TrackInChangesAndErrorTracker = false)]
    public ObservableCollection<ServiceViewModel> SelectedItems { get; } = new ObservableCollection<ServiceViewModel>();
    private NamedCommand[] _commands;
    private NamedCommand _cmdAddServiceItemCommand;

    public ServicesListViewModel(ViewModelContext context, FolioViewModel model)
      : base(context) {
      UpdateModel(model);
      // The handler reads Commands, so the first selection change builds the command array if it
      // has not been built yet.
      SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
    }

    private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      foreach (var cmd in Commands) {
        cmd.RaiseCanExecuteChanged();
      }
    }

    /// <summary>
    /// Built once; its first entry is the same cached instance as CmdAddServiceItemCommand.
    /// </summary>
    public NamedCommand[] Commands => _commands ?? (_commands = BuildCommands().ToArray());

    private IEnumerable<NamedCommand> BuildCommands() {
      yield return CmdAddServiceItemCommand;
      yield return new NamedCommand("Delete".Loc(), new DelegateCommand(CmdDeleteServiceExecute, CmdDeleteServiceCanExecute))
        .WithIcon("\uF014", false).WithKind(CommandKind.Cancel);
    }

    public NamedCommand CmdAddServiceItemCommand => _cmdAddServiceItemCommand
                                                    ?? (_cmdAddServiceItemCommand = new NamedCommand("Add service".Loc(), new DelegateCommand(CmdAddServiceItemExecute, CmdAddServiceItemCanExecute))
                                                      .WithIcon("\uF067", false).WithKind(CommandKind.ConfimationAction));

    private bool CmdAddServiceItemCanExecute() {
      return Model.SupportsServiceItems;
    }

    private bool CmdDeleteServiceCanExecute() {
      return SelectedItems.Any();
    }

    private void CmdDeleteServiceExecute() {
      // The request carries the underlying Service models of the selection, copied into an array
      // when the command runs.
      var req = new DeleteServiceRequest(SelectedItems.Select(itm => itm.Model).ToArray());

      // The call is scoped to the current property id and the folio's owner model, and the
      // callback hands the response to OwnerUpdated.
      Context.TaskManager.Execute(new Operation<FolioOperationResponse>("Deleting service(s)".Loc(),
        Model.FolioService.DeleteServiceItemAsync(
          new FolioServiceRequest<DeleteServiceRequest>(Context.CurrentProperty.Id, Model.Owner.Model, req)), stopOnError: false), m => {
            Model.OwnerUpdated(m);
          });
    }

    private void CmdAddServiceItemExecute() {
      // A null view model means no dialog is shown; the item is added only if the dialog returns
      // true.
      var vm = Model.BuildServiceItemAddViewModel();
      if (vm != null) {
        if (Context.ModalDialogService.ShowDialog(vm)) {
          Model.AddServiceItem(vm.ServiceItem);
        }
      }
    }

    public ObservableCollection<ServiceViewModel> Items {
      get {
        if (_items == null) {
          // Items stays null while the folio or its service list is missing, and the check is
          // retried on the next read; once built, the collection is kept and not rebuilt from the
          // model.
          if (Model?.Model.Services != null) {
            _items = new ObservableCollection<ServiceViewModel>(
              Model.Model.Services.Where(s => s.PackageId.HasValue == false && s.IsDeleted == false)
                .Select(s => new ServiceViewModel(Context, s)));
          }
        }
        return _items;
      }
    }
  }
}
