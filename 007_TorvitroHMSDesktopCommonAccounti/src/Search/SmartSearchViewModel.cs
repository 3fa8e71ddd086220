/*
 * Drives the folio quick-search box. Typed text goes through FolioLookupItemsViewModel, which
 * builds a search operation per query and turns FolioInfo results into FolioInfoViewModel items.
 * Picking one sets DestinationFolio, which clears the box and navigates to that folio. Ctrl+F is
 * exposed as the hotkey.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Search {

  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading.Tasks;
  using System.Windows.Input;
  using System.Windows.Threading;

  using Torvitro.HMS.BL.Contracts.Async;
  using Torvitro.HMS.BL.Contracts.Folio;
  using Torvitro.HMS.Desktop.Common.Accounting.Folio;
  using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

  using Quirco.Common.Infrastructure.HotKeys;
  using Quirco.Common.Infrastructure.Operations;
  using Quirco.Common.Mvvm.ViewModels;
  using Quirco.Common.Mvvm.ViewModels.Attributes;
  using Quirco.Common.WPF.Behaviours;
  using Quirco.SimpleLocalizer;

  public class SmartSearchViewModel: ViewModel, IHasHotKey {
    private string _query;
    private readonly ViewModelContext _context;
    private readonly IFolioServiceAsync _folioService;
    private AutoCompleteBoxItemsViewModel _folioLookupItemsViewModel;

    /// <inheritdoc />
    public SmartSearchViewModel(ViewModelContext context, IFolioServiceAsync folioService) {
      _context = context;
      _folioService = folioService;
    }

    public string Query {
      get { return _query; }
      set {
        _query = value;
        OnPropertyChanged(() => Query);
      }
    }

    public AutoCompleteBoxItemsViewModel FolioLookupItemsViewModel {
      get {
        if (_folioLookupItemsViewModel == null) {
          // Created on first access and reused afterwards; result models that are not FolioInfo
          // are dropped by OfType.
          _folioLookupItemsViewModel = new AutoCompleteBoxItemsViewModel(_context.TaskManager,
            FolioLookupOperationBuilder,
            allowNewValue: true, converDynamicLookupValueToItem: true,
            modelsConverter: models => {
              return models.OfType<FolioInfo>().Select(a => new FolioInfoViewModel(a, _context));
            });
        }
        return _folioLookupItemsViewModel;
      }
    }

    private Operation<IEnumerable> FolioLookupOperationBuilder(string arg) {
      // Matches at most 15 folios, including closed ones, against the typed text.
      var filter = new SearchFolioFilter() {
        Query = arg,
        MaxRows = 15,
        IncludeClosed = true
      };

      // The Task is constructed here but not started.
      return new Operation<IEnumerable>("Searching of the connected accounts…".Loc(),
        new Task<IEnumerable>((() => _folioService.SearchFolios(filter))),
        stopOnError: false);
    }


    [UiAspect]
    public FolioInfoViewModel DestinationFolio {
      // Always reads null; the value only acts as a trigger in the setter.
      get { return null; }
      set {
        if (value != null) {
          Query = null;
          // Navigation is queued on the current thread's dispatcher at Input priority, after Query
          // has been cleared, rather than run inside the setter.
          Dispatcher.CurrentDispatcher.InvokeAsync(() => {
              _context.HyperlinkManager.Navigate(value.Hyperlink.Uri);
            }, DispatcherPriority.Input);
        }
      }
    }

    /// <summary>
    /// The hotkey is Ctrl+F; HotKeyAction is null, so no action comes with the key.
    /// </summary>
    public Key HotKey => Key.F;
    public ModifierKeys[] HotKeyModifierKeys => new ModifierKeys[] { ModifierKeys.Control };
    public System.Action HotKeyAction => null;
    public string HotKeyDescription => "Smart search";
    public HotKeyPositionEnum HotKeyPosition => HotKeyPositionEnum.Self;
    public bool IsGlobalHotKey => false;
  }
}
