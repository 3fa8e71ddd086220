/*
 * Lists service release facts for the current property and lets staff release services, either for
 * the rows selected in the grid or by a quick lookup from typed text or an NFC card UID. A quick
 * lookup strips configured characters, matches rows by room code, key card, key token or folio
 * number, and releases one unit of the first match that still has units left. Releases go through
 * the async property service on the task manager, with both release commands disabled until the
 * call succeeds or fails. Results are written back into the matching rows and added to a capped
 * log. Entries selected in that log can later be reverted by their release fact IDs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.ServiceItems;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Security;
using Prism.Commands;
using Quirco.Common.Entities.Dictionaries;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.DeviceIntergration.HidScards;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.ServiceControl
{
    /// <summary>
    /// Read-only searchable list: rows wrap release fact DTOs, and the filter supplies the target
    /// date and an optional point of sale.
    /// </summary>
    public class ServiceControlListViewModel : SearchableListViewModelCollection<ServiceControlItemViewModel, ServiceItemReleaseFactDto, ServiceControlFilterViewModel>
    {
        private readonly IPropertyServiceAsync _propertyServiceAsync;

        private ObservableCollection<ICommand> _mainCommands;
        /// <summary>
        /// Built on the first activation on a workstation with NFC devices, then kept and reused on
        /// later activations.
        /// </summary>
        private INfcRfidReader _nfcReader;
        private NamedCommand _cmdReleaseSelected;
        private NamedCommand _cmdRevertReleased;
        private NamedCommand _cmdQuickRelease;
        private string _quickRelease;
        /// <summary>
        /// Newest entry first, holding at most 1000 entries (see AddToLog).
        /// </summary>
        public ObservableCollection<ServiceReleaseLogViewModel> Log { get; } = new ObservableCollection<ServiceReleaseLogViewModel>();
        /// <summary>
        /// Entries the user has selected in the log; read and then cleared by the revert operation.
        /// </summary>
        private ObservableCollection<ServiceReleaseLogViewModel> _selectedLogItems = new ObservableCollection<ServiceReleaseLogViewModel>();
       
        public ServiceControlListViewModel(IPropertyServiceAsync propertyServiceAsync, ViewModelContext context)
            : base(context, new ServiceControlFilterViewModel(context), true)
        {
            _propertyServiceAsync = propertyServiceAsync;
            // Changing property invalidates the filter and loaded rows; see
            // OnCurrentPropertyChanged.
            context.EventAggregator.GetEvent<Infrastructure.Events.CurrentPropertyChanged>().Subscribe(OnCurrentPropertyChanged);
        }

       
        
        protected override void OnActivated()
        {
            base.OnActivated();

            // The reader is created only while the field is null, so the card handler is attached
            // at most once per created reader.
            if (_nfcReader == null && Context.CurrentWorkstation.HasNfcDevices)
            {
                _nfcReader = Context.CurrentWorkstation.GetNfcDevice()
                    .BuildInterface<INfcRfidReader>();

                if(_nfcReader != null && _nfcReader.IsInitialized)
                    _nfcReader.OnCardInserted += NfcReaderOnOnCardInserted;


                
            }

            // Listening restarts on every activation and stops in OnDeactivated, so a card read
            // only triggers a release while this view is active.
            if (_nfcReader != null && _nfcReader.IsInitialized)
                _nfcReader.StartListening();
        }

        protected override void OnDeactivated()
        {
            base.OnDeactivated();
            if (_nfcReader != null)
                _nfcReader.EndListening();
        }

        private void NfcReaderOnOnCardInserted(object sender, CardReadEventArgs e)
        {
           

            // Each UID byte becomes unpadded uppercase hex and the pieces are joined, so bytes
            // 0x0A, 0x1F give "A1F". The card then follows the same path as typed quick-release
            // input.
            QuickRelease = string.Join("", e.CardUid.Select(b => b.ToString("X")));
            CmdQuickReleaseExecute();
        }


        public ObservableCollection<ICommand> MainCommands
        {
            get
            {
                if (_mainCommands == null)
                {
                    _mainCommands = new ObservableCollection<ICommand>();
                }
                return _mainCommands;
            }
        }
        /// <summary>
        /// There are never any secondary commands here.
        /// </summary>
        public ObservableCollection<ICommand> SecondaryCommands { get { return null; } }

        /// <summary>
        /// Created once on first access. It shares the _releaseCanExecute gate with the
        /// quick-release command, so both are disabled while a release is pending.
        /// </summary>
        public NamedCommand CmdReleaseSelected
        {
            get
            {
                return _cmdReleaseSelected ??
                       (_cmdReleaseSelected =
                           new NamedCommand(
                               Loc("Provide the marked"),
                               new DelegateCommand(CmdReleaseSelectedExecute, CmdReleaseCanExecute))
                               .WithIcon("\xF046", false)
                               .WithKind(CommandKind.Primary));
            }
        }

        /// <summary>
        /// Guarded only by the revert permission. It has no can-execute predicate, so a pending
        /// release does not disable it.
        /// </summary>
        public NamedCommand CmdRevertReleased
        {
            get
            {
                return _cmdRevertReleased ??
                       (_cmdRevertReleased =
                           new NamedCommand(
                               Loc("Revert release"),
                               new DelegateCommand(CmdRevertReleasedExecute))
                               .WithIcon("\xF014", false)
                               .WithKind(CommandKind.Secondary))
                               .WithExecutePermissions(TorvitroPermission.ServiceControl_RevertRelease);
            }
        }

        private void CmdRevertReleasedExecute()
        {
            Context.TaskManager.Execute(new Operation(Loc("Reverting released items"), RevertCompleted()));
        }

        private async Task RevertCompleted()
        {
            // Log entries without an item, such as "guests not found", add nothing. Each entry can
            // hold several release fact IDs, and these are flattened into one request.
            var ids = SelectedLogItems.Where(li => li.Item != null && li.Item.Model.ReleaseFactIds != null)
                        .SelectMany(li => li.Item.Model.ReleaseFactIds).ToArray();

            if (ids.Any())
            {
                var result = await _propertyServiceAsync.RevertReleaseAsync(new ServiceItemRevertReleaseRequest { ReleaseFactIds = ids });
                // An empty result leaves the log selection unchanged.
                if (result.Any())
                {
                    foreach (var dto in result)
                    {
                        // The rows are snapshotted so index i matches the live list. Removing a
                        // row and reinserting it at the same index makes bound views redraw it,
                        // and the loop stops at the first row with the transaction.
                        var items = this.ToList();
                        for (var i = 0; i < items.Count; i++)
                        {
                            var item = items[i];
                            if (item.Model.TransactionId == dto.TransactionId)
                            {
                                item.ReleasedCount = dto.ReleasedCount;
                                item.Count = dto.Count;

                                Remove(item);
                                Insert(i, item);
                                break;
                            }
                        }
                    }
                    SelectedLogItems.Clear();
                }
            }
        }

        

        private void CmdReleaseSelectedExecute()
        {
            // Both callers of ReleaseItems pass releaseAll false, so each selected row is released
            // one unit at a time.
            if (SelectedItems != null && SelectedItems.Any())
                ReleaseItems(SelectedItems.Cast<ServiceControlItemViewModel>().Select(i => i.Model).ToList(), false);
        }


        public ObservableCollection<ServiceReleaseLogViewModel> SelectedLogItems
        {
            get { return _selectedLogItems; }
        }
        public NamedCommand CmdQuickRelease
        {
            get
            {
                return _cmdQuickRelease ??
                       (_cmdQuickRelease =
                           new NamedCommand(
                               Loc("Provide"),
                               new DelegateCommand(CmdQuickReleaseExecute, CmdReleaseCanExecute))
                               .WithIcon("\xF046", false)
                               .WithKind(CommandKind.Primary));
            }
        }

        public string QuickRelease
        {
            get { return _quickRelease; }
            set
            {
                _quickRelease = value;
                OnPropertyChanged();
            }
        }

        private void CmdQuickReleaseExecute()
        {
            // Empty input only warns; nothing is searched or logged.
            if (string.IsNullOrEmpty(QuickRelease))
            {
                Context.NotificationsManager.Show(NotificationLevel.Warning,
                    Loc("Not enough data"),
                    Loc("Specify a key and room number for a quick action"));
                return;
            }

            var key = QuickRelease;

            // Each character in the configured string is removed everywhere in the key; for
            // example, with ";?" the input ";123?" becomes "123".
            var trimPattern = ConfigurationManager.Get<string>("ServiceControl:TrimCardChars", null);
            if (!string.IsNullOrEmpty(trimPattern))
            {
                foreach (var c in trimPattern)
                {
                    key = key.Replace(c.ToString(), "");
                }
            }

            // Cleared before searching so the next card read or typed entry starts from an empty
            // field.
            QuickRelease = string.Empty;
            var items = FindItems(key);


            // No match is both logged and shown as a warning, and nothing is sent.
            if (!items.Any())
            {
                AddToLog(new ServiceReleaseLogViewModel(
                    false,
                    LocFormat("Unable to find guests by query '{0}'", key)));

                Context.NotificationsManager.Show(NotificationLevel.Warning,
                    Loc("Guests not found"),
                    LocFormat("Unable to find guests by query '{0}'", key));

                return;
            }

            // Every match is already fully released. The log entry shows the first match, and no
            // request is made.
            if (items.All(elt => elt.ReleasedCount >= elt.Count))
            {
                AddToLog(new ServiceReleaseLogViewModel(
                   false,
                   Loc("All services has been already released"),
                   new ServiceControlItemViewModel(Context, items.FirstOrDefault())));

                Context.NotificationsManager.Show(NotificationLevel.Normal,
                   Loc("Services released"),
                   Loc("All services has been already released"));

                return;
            }


            // Only one row is released per quick action. The cleaned key is passed on as the key
            // card ID for the request.
            var item = items.FirstOrDefault(elt => elt.ReleasedCount < elt.Count);
            ReleaseItems(new[] { item }.ToList(), false, key);
        }

        /// <summary>
        /// Shared by both release commands; false while a release request is in flight.
        /// </summary>
        private bool _releaseCanExecute = true;
        private bool CmdReleaseCanExecute()
        {
            return _releaseCanExecute;
        }

         
        /// <summary>
        /// Resolves one point of sale for the whole batch, builds a release request and runs it in
        /// the background. Success goes to OnReleaseComplete, and failure goes to OnReleaseError.
        /// </summary>
        private void ReleaseItems(ICollection<ServiceItemReleaseFactDto> items, bool releaseAll, string keyId = null)
        {

            // A point of sale in the filter is used directly. Otherwise each item's active service
            // item supplies its first bound point of sale, and all items must agree.
            long? posId = Filter.PointOfSaleId;
            if (!posId.HasValue)
            {
                foreach (var item in items)
                {
                    var pointId = (long?)null;

                    var serviceItem = Dictionaries.ServiceItem.GetAllActive()
                        .FirstOrDefault(s => s.Id == item.ServiceItemId);

                    if (serviceItem != null && serviceItem.Model.PointOfSales != null &&
                        serviceItem.Model.PointOfSales.Any())
                    {
                        pointId = serviceItem.Model.PointOfSales.First().PointOfSaleId;
                    }

                    // The first item sets posId, and any later item whose binding differs aborts
                    // with a log entry. For example, A bound to 3 and B bound to 5 stops at B. An
                    // unbound item gives null, which also counts as different once posId is set.
                    if (!posId.HasValue)
                    {
                        posId = pointId;
                    }
                    else if (pointId != posId)
                    {
                        AddToLog(new ServiceReleaseLogViewModel(
                           false,
                          Loc("Matched services has different POS bindings"),
                           new ServiceControlItemViewModel(Context, item)));
                        Context.NotificationsManager.Show(NotificationLevel.Normal,
                            Loc("Multiple POS"),
                            Loc("Matched services has different POS bindings"));
                        return;
                    }
                   
                }              
            }

            var request = new ServiceItemReleaseRequest
            {
                ServiceDate = Filter.TargetDate,
                PointOfSaleId = posId.GetValueOrDefault(),
               
                KeyCardId = keyId,
                Items = items
                    .Select(itm => new ServiceItemReleaseRequestItem
                    {
                        TransactionId = itm.TransactionId,
                        Count = releaseAll ? (itm.Count - itm.ReleasedCount) : 1M
                    })
                .ToArray()
            };
            // Disabled before the call starts so a second click or card read cannot send an
            // overlapping release.
            ChangeReleaseCanExecute(false);
            Context.TaskManager.Execute(
                new Operation<List<ServiceItemReleaseFactDto>>(
                    Loc("Service release fixing"),
                    _propertyServiceAsync.ServiceItemReleaseAsync(request)),
                OnReleaseComplete,
                exc =>  OnReleaseError(exc, items));
        }

        private void ChangeReleaseCanExecute(bool canExecute)
        {
            _releaseCanExecute = canExecute;
            CmdQuickRelease.RaiseCanExecuteChanged();
            CmdReleaseSelected.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Re-enables both release commands, logs one failure per requested item with the exception
        /// message, and returns whatever the context's exception handler decides.
        /// </summary>
        private bool OnReleaseError(Exception arg, IEnumerable<ServiceItemReleaseFactDto> items)
        {
            ChangeReleaseCanExecute(true);
            foreach (var item in items)
            {
                AddToLog(new ServiceReleaseLogViewModel(
                    false,
                    Loc("Error") + ": " + arg.Message,
                    new ServiceControlItemViewModel(
                        Context,
                        item)));
            }

            return Context.ExceptionHandler(arg);
        }

        /// <summary>
        /// Inserts at the top. When the count passes 1000, the oldest entry at the bottom is
        /// dropped, so the log never holds more than 1000 entries.
        /// </summary>
        private void AddToLog(ServiceReleaseLogViewModel logItem)
        {
            Log.Insert(0, logItem);
            if (Log.Count > 1000)
            {
                Log.RemoveAt(Log.Count - 1);
            }
        }
        private void OnReleaseComplete(List<ServiceItemReleaseFactDto> obj)
        {           
            string posName = null;
            if (obj != null && obj.Any())
            {               
                // The notification names the point of sale of the first result only.
                posName = Dictionaries.PointOfSale.Get(obj.First().PointOfSaleId)?.Name;
            }
            Context.NotificationsManager.Show(NotificationLevel.Success,
               Loc("Service release completed"),
               $"{Loc("The provide of services is finished")} ({obj.Count}) "+ posName);

            // Each returned fact updates the first row with the same transaction ID; facts with no
            // matching row are ignored.
            foreach (var item in obj)
            {
                var items = this.ToList();
                for (var i = 0; i < items.Count; i++)
                {
                    var model = items[i];
                    if (model.Model.TransactionId == item.TransactionId)
                    {
                        model.ReleasedCount = item.ReleasedCount;
                        model.Count = item.Count;
                        // Storing the new release fact IDs on the model lets the log entry built
                        // from it be reverted later.
                        model.Model.ReleaseFactIds = item.ReleaseFactIds;

                        AddToLog(new ServiceReleaseLogViewModel(
                            true,
                            Loc("Successfully fixed"),
                            new ServiceControlItemViewModel(Context, model.Model))
                            {
                                TransactionId=model.Model.TransactionId
                            });

                        // - force complete refresh
                        Remove(model);
                        Insert(i, model);
                        break;
                    }
                }
            }

            // Re-enabled only after every result has been applied to the rows.
            ChangeReleaseCanExecute(true);
        }


        /// <summary>
        /// Matches on an exact room code, a key card prefix, a key token prefix of any length, or
        /// an exact folio number. Because &amp;&amp; binds tighter than ||, the length check
        /// applies only to key cards. For example, "12" can match room "12" or token "12AB" but
        /// never a key card.
        /// </summary>
        private List<ServiceItemReleaseFactDto> FindItems(string query)
        {
            return this
                .Where(
                    elt =>
                        elt.Room?.Code == query
                        || query.Length > 5 &&
                        elt.Model.KeyCards.Where(k => k != null).Any(c => c.StartsWith(query))
                        || elt.Model.KeyTokens.Where(k => k != null).Any(c => c.StartsWith(query))
                        || elt.Model.FolioGenericNo == query)
                .Select(elt => elt.Model)
                .ToList();

        }

        /// <summary>
        /// Resets the filter on any property change, but reloads only when the view is active;
        /// otherwise activation is left to refresh it.
        /// </summary>
        private void OnCurrentPropertyChanged(long obj)
        {
            ResetFilter();
            if (IsActive)
                Refresh(true);
        }

        protected override Quirco.Common.Infrastructure.Operations.Operation<System.Collections.Generic.List<Torvitro.HMS.BL.Contracts.ServiceItems.ServiceItemReleaseFactDto>> GetAllTask()
        {   
            // Loads rows using the current filter model, including its target date and point of
            // sale.
            return new Operation<List<ServiceItemReleaseFactDto>>(Loc("Loading list of services"), _propertyServiceAsync.GetServiceItemsReleaseInfoAsync(Filter.Model), false);
        }

        protected override Quirco.Common.Infrastructure.Operations.Operation<System.Collections.Generic.List<Torvitro.HMS.BL.Contracts.ServiceItems.ServiceItemReleaseFactDto>> SaveTask()
        {
            // Rows here are only released or reverted through the service, never saved in bulk or
            // created, so saving and creating are unsupported.
            throw new NotSupportedException();
        }

        protected override ServiceControlItemViewModel BuildViewModel(ServiceItemReleaseFactDto model)
        {
            return new ServiceControlItemViewModel(Context, model);
        }

        protected override ServiceItemReleaseFactDto CreateModel()
        {
            throw new NotSupportedException();
        }

       
    }
}
