/*
 * Wraps an auto-transfer instruction entity for editing within a folio, exposing its fields as
 * change-notifying properties that write straight through to Model. Setters keep the filter
 * choices (transfer all, transaction code, transaction type) mutually exclusive, and do the same
 * for the destination choices (folio with pocket, or a standard pocket). Display strings are
 * derived from the division mode, value and invert flag, and AffectedByProperties names what each
 * one depends on. The destination folio, source folio, pocket list and folio lookup are built
 * lazily on first read and cached. Setting a new destination folio drops the cached pocket list
 * and the pocket choice so they are rebuilt from the new folio.
 */
using Quirco.SimpleLocalizer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;

using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.WPF.Behaviours;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Entities;
using Torvitro.HMS.BL.Contracts.Folio;
using Quirco.Common.WPF;
using Torvitro.HMS.BL.Contracts.Async;

namespace Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer
{
    public sealed class AutoTransferInstructionViewModel : ContextAwareViewModel<AutoTransferInstruction>
    {
        public DateTime DateFrom
        {
            get
            {
                return Model.DateFrom;
            }
            set
            {
                // Returning early on an equal value means no PropertyChanged is raised unless the
                // stored date really changes; the other simple setters below follow the same
                // pattern.
                if (Model.DateFrom == value) return;
                Model.DateFrom = value;
                OnPropertyChanged("DateFrom");
            }
        }

        public DateTime DateTo
        {
            get
            {
                return Model.DateTo;
            }
            set
            {
                if (Model.DateTo == value) return;
                Model.DateTo = value;
                OnPropertyChanged("DateTo");
            }
        }


        /// <summary>
        /// Checked in order: a disabled status wins whatever the dates, then the current property
        /// date is compared with the range, which is inclusive at both ends. Example: DateFrom the
        /// 10th and DateTo the 12th give Planning on the 9th, Executing on the 10th through the
        /// 12th, and Finished on the 13th. Full DateTime values are compared, so any time part
        /// counts.
        /// </summary>
        public AutoTransferInstructionState State
        {
            get
            {
                if (Status == AutoTransferInstructionStatus.Disabled)
                    return AutoTransferInstructionState.Canceled;
                if (Context.CurrentProperty.CurrentDate < DateFrom)
                    return AutoTransferInstructionState.Planning;

                if (Context.CurrentProperty.CurrentDate >= DateFrom && Context.CurrentProperty.CurrentDate <= DateTo)
                    return AutoTransferInstructionState.Executing;

                if (Context.CurrentProperty.CurrentDate > DateTo)
                    return AutoTransferInstructionState.Finished;

                return AutoTransferInstructionState.Unknown;
            }
        }

        public TransactionTypeViewModel TransactionType
        {
            get { return Dictionaries.TransactionType.Get(Model.TransactionTypeId); }
            set
            {
                // A null value skips the early return, so clearing always writes null and notifies
                // even when nothing was set.
                if (value != null && Model.TransactionTypeId == value.Id) return;
                Model.TransactionTypeId = value == null ? (long?)null : value.Model.Id;
                OnPropertyChanged("TransactionType");
                // Picking a type clears the other two filters. Passing null to TransactionCode
                // does not cascade back here, because its null branch clears nothing else.
                if (value != null)
                {
                    TransferAll = false;
                    TransactionCode = null;
                }
            }
        }

        /// <summary>
        /// Null until the target type is first read or set.
        /// </summary>
        AutoTransferTargetType? _autoTransferTargetType;
        [UiAspect()]
        public AutoTransferTargetType AutoTransferTargetType
        {
            get
            {
                // The default comes from whether a destination folio exists at the first read.
                // After that the cached value stays, even if DestinationFolio changes later.
                if (!_autoTransferTargetType.HasValue)
                {
                    if (DestinationFolio != null) _autoTransferTargetType = AutoTransferTargetType.Folio;
                    else _autoTransferTargetType = AutoTransferTargetType.FolioPocket;
                }
                return _autoTransferTargetType.Value;
            }
            set
            {
                _autoTransferTargetType = value;
                OnPropertyChanged(nameof(AutoTransferTargetType));
            }
        }

        public TransactionCodeViewModel TransactionCode
        {
            get { return Dictionaries.TransactionCode.Get(Model.TransactionCodeId); }
            set
            {
                if (value != null && Model.TransactionCodeId == value.Id) return;
                Model.TransactionCodeId = value == null ? (long?)null : value.Model.Id;
                OnPropertyChanged("TransactionCode");
                if (value != null)
                {
                    TransferAll = false;
                    TransactionType = null;
                }
            }
        }

        public bool TransferAll
        {
            get { return Model.TransferAll; }
            set
            {
                // Model is written before the code and type are cleared. Their null setters never
                // touch TransferAll, so the order causes no loop. Turning TransferAll off leaves
                // the code and type unset.
                if (Model.TransferAll == value) return;
                Model.TransferAll = value;
                if (value)
                {
                    TransactionCode = null;
                    TransactionType = null;
                }
                OnPropertyChanged("TransferAll");
            }
        }

        public int InstructionOrder
        {
            get { return Model.InstructionOrder; }
            set
            {
                if (Model.InstructionOrder == value) return;
                Model.InstructionOrder = value;

                OnPropertyChanged("InstructionOrder");
            }
        }


        public TransferDivisionMode TransferDivisionMode
        {
            get { return Model.TransferDivisionMode; }
            set
            {
                if (Model.TransferDivisionMode == value) return;
                Model.TransferDivisionMode = value;
                OnPropertyChanged("TransferDivisionMode");
            }
        }

        public decimal DivisionValue
        {
            get { return Model.DivisionValue; }
            set
            {
                if (Model.DivisionValue == value) return;
                Model.DivisionValue = value;
                OnPropertyChanged("DivisionValue");
            }
        }

        [AffectedByProperties("TransferDivisionMode")]
        public string DivisionValueTypeIndicator
        {
            get
            {
                // Only percent mode gets a unit sign. Every other mode, including any not listed,
                // yields an empty string.
                if (TransferDivisionMode == TransferDivisionMode.PassEntireAmount || TransferDivisionMode == TransferDivisionMode.Turnover) return string.Empty;
                if (TransferDivisionMode == TransferDivisionMode.Persent) return "%";
                return string.Empty;
            }
        }

        public bool Invert
        {
            get { return Model.Invert; }
            set
            {
                if (Model.Invert == value) return;
                Model.Invert = value;
                OnPropertyChanged("Invert");
            }
        }



        public decimal? Limit
        {
            get { return Model.Limit; }
            set
            {
                var v = Model.Limit;
                var nv = value;
                // Nullable comparison: null against null counts as equal, so clearing an already
                // empty limit raises no notification.
                if (v == nv) return;
                Model.Limit = value;

                OnPropertyChanged("Limit");
            }
        }

        public string LimitFormatted
        {
            // Empty text stands for "no limit", which a zero limit would not.
            get { return Limit == null ? "" : LocalCurrency.Format(Limit.Value); }
        }

        /// <summary>
        /// Short form of the division. The 00.00 format pads to two integer digits, so 5 becomes
        /// "05.00%" and 125 becomes "125.00%". With Invert set, the localized "leave" suffix is
        /// appended. Whole-amount mode gives an empty string, and any mode outside the three listed
        /// throws NotSupportedException.
        /// </summary>
        [AffectedByProperties("DivisionValue", "Invert", "TransferDivisionMode")]
        public string DivisionValueString
        {
            get
            {
                switch (TransferDivisionMode)
                {
                    case TransferDivisionMode.PassEntireAmount:
                        return string.Empty;
                    case TransferDivisionMode.Persent:
                        return string.Format("{0:00.00}%{1}", DivisionValue, Invert ? SimpleLocalizerMixin.Loc("leave") : string.Empty);
                    case TransferDivisionMode.Turnover:
                        return string.Format("{0}{1}", LocalCurrency.Format(DivisionValue), Invert ? SimpleLocalizerMixin.Loc("leave") : "");
                    default:
                        throw new NotSupportedException(SimpleLocalizerMixin.Loc("Unknown mode") + " " + TransferDivisionMode.ToString());
                }
            }
        }

        /// <summary>
        /// Long description of the same division. Invert turns both percent and turnover into "All
        /// amount minus" followed by the value, while plain turnover reads as a per-transaction cap
        /// in local currency.
        /// </summary>
        public string DivisionInfoString
        {
            get
            {
                switch (TransferDivisionMode)
                {
                    case TransferDivisionMode.PassEntireAmount:
                        return SimpleLocalizerMixin.Loc("Transaction amount");
                    case TransferDivisionMode.Persent:
                        if (!Invert)
                            return string.Format("{0:00.00}%", DivisionValue);
                        else
                            return string.Format("{0} {1:00.00}%", SimpleLocalizerMixin.Loc("All amount minus"), DivisionValue);
                    case TransferDivisionMode.Turnover:
                        if (!Invert)
                            return SimpleLocalizerMixin.Loc("Not more than") + " " + LocalCurrency.Format(DivisionValue) + " " + SimpleLocalizerMixin.Loc("from every transaction");
                        else
                            return SimpleLocalizerMixin.Loc("All amount minus") + " " + LocalCurrency.Format(DivisionValue);
                    default:
                        throw new NotSupportedException(SimpleLocalizerMixin.Loc("Unknown mode") + " " + TransferDivisionMode.ToString());
                }
            }
        }

        [AffectedByProperties("TransferAll", "TransactionCode", "TransactionType")]
        public string TransactionFilterString
        {
            get
            {
                // Precedence is TransferAll, then code, then type. The setters normally leave at
                // most one of them set, and "-" means none is chosen.
                if (TransferAll) return SimpleLocalizerMixin.Loc("All Transactions");
                if (TransactionCode != null) return SimpleLocalizerMixin.Loc("Transactions with code") + " " + TransactionCode.DisplayName;
                if (TransactionType != null) return SimpleLocalizerMixin.Loc("Transactions with type") + " " + TransactionType.DisplayName;
                return "-";
            }
        }

        public AutoTransferInstructionStatus Status
        {
            // Read-only here; the stored status value is parsed into the enum on every read.
            get { return EntityEnum<AutoTransferInstructionStatus>.Parse(Model.Status); }
        }

        public decimal TotalAmountTransfered
        {
            get { return Model.TotalAmountTransfered; }
        }

        public string TotalAmountTransferedFormatted
        {
            get { return LocalCurrency.Format(TotalAmountTransfered); }
        }

        public long? DestinationFolioId
        {
            get { return Model.DestinationFolioId; }
            set
            {
                if (Model.DestinationFolioId == value) return;
                Model.DestinationFolioId = value;

                OnPropertyChanged("DestinationFolioId");
            }
        }

        public bool IsReadonly
        {
            // Only the date part of DateFrom is compared. An instruction starting today stays
            // editable, while one that started yesterday is read-only.
            get { return Model.DateFrom.Date < CurrentProperty.CurrentDate; }
        }

        AutoCompleteBoxItemsViewModel _folioLookupItemsViewModel;
        FolioInfoViewModel _destinationFolio;
        FolioInfoViewModel _sourceFolio;


        public AutoCompleteBoxItemsViewModel FolioLookupItemsViewModel
        {
            get
            {
                // Created once per instance. Each typed query goes through
                // FolioLookupOperationBuilder, and OfType keeps only FolioInfo results before
                // wrapping them in view models with the shared Context.
                if (_folioLookupItemsViewModel == null)
                {
                    _folioLookupItemsViewModel = new AutoCompleteBoxItemsViewModel(
                        Context.TaskManager,
                        arg => { return FolioLookupOperationBuilder(arg); },
                        true, true,
                        models =>
                        {
                            return models
                                .OfType<FolioInfo>()
                                .Select(a => new FolioInfoViewModel(a, Context));
                        });
                }
                return _folioLookupItemsViewModel;
            }
        }

        /// <summary>
        /// Searches folios matching the typed text, capped at 15 rows, then drops the owning folio
        /// so an instruction cannot target its own folio. The task body waits on the async service
        /// result, and the task is created but not started here.
        /// </summary>
        private Operation<IEnumerable> FolioLookupOperationBuilder(string arg)
        {
            var filter = new SearchFolioFilter()
            {
                Query = arg,
                MaxRows = 15
            };
            return new Operation<IEnumerable>(
                SimpleLocalizerMixin.Loc("Searching of the connected accounts…"),
                new System.Threading.Tasks.Task<IEnumerable>(() => _folioService.SearchFoliosAsync(filter).Result
                    .Where(a => a.FolioId != _folio.Id).AsEnumerable()),
                false
                );
        }

        [UiAspect()]
        public FolioInfoViewModel DestinationFolio
        {
            get
            {
                // While DestinationFolioId stays null, nothing is cached, so every read checks the
                // id again.
                if (_destinationFolio == null)
                    if (Model.DestinationFolioId == null)
                    {
                        _destinationFolio = null;
                    }
                    else
                    {
                        _destinationFolio = new FolioInfoViewModel((long)Model.DestinationFolioId, Context, _folioService);
                        // Any change inside the folio view model is re-raised as a
                        // DestinationFolio change, so properties that depend on it are refreshed
                        // too.
                        _destinationFolio.PropertyChanged += (sender, args) =>
                        {
                            OnPropertyChanged(nameof(DestinationFolio));
                        };
                    }
                return _destinationFolio;
            }
            set
            {
                _destinationFolio = value;
                // The pocket list belongs to the previous folio and is rebuilt on the next read.
                _availableDestinationPockets = null;

                // The pocket choice is dropped only when the folio id really changes. Reassigning
                // the same folio keeps the chosen pocket.
                if (Model.DestinationFolioId != (value == null ? (long?)null : value.FolioId))
                {
                    _destinationPocket = null;
                    Model.DestinationPocketId = null;
                }
                Model.DestinationFolioId = value == null ? (long?)null : value.FolioId;
                OnPropertyChanged(nameof(DestinationFolio));
                // Notification and HasChanges happen on every assignment, with no equality check.
                HasChanges = true;
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public FolioInfoViewModel SourceFolio
        {
            get
            {
                if (_sourceFolio == null)
                {
                    // Built once from Model.FolioId. ChildViewModel with tracking off keeps it out
                    // of the change and error tracking.
                    _sourceFolio = new FolioInfoViewModel(Model.FolioId, Context, _folioService);
                }
                return _sourceFolio;
            }
        }

        /// <summary>
        /// Cached pocket list, where null means rebuild on the next read. _pocketsSourceFolio is
        /// the folio whose PropertyChanged is currently subscribed to
        /// OnPocketsSourceFolioPropertyChanged.
        /// </summary>
        List<FolioPocketInfoViewModel> _availableDestinationPockets;
        FolioInfoViewModel _pocketsSourceFolio;

        private void OnPocketsSourceFolioPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Any change on the tracked folio, such as its pockets loading, invalidates the cache
            // so the list is rebuilt.
            _availableDestinationPockets = null;
            OnPropertyChanged(nameof(AvailableDestinationPockets));
        }

        [AffectedByProperties(nameof(DestinationFolio))]
        [UiAspect()]
        public List<FolioPocketInfoViewModel> AvailableDestinationPockets
        {
            get
            {
                if (_availableDestinationPockets == null)
                {
                    // With a destination folio, its pockets are offered. Without one, the pockets
                    // come from the source folio. One handler is kept on the current destination
                    // folio and moved when that folio is replaced.
                    var currentFolio = DestinationFolio;
                    // Comparing references first keeps repeated rebuilds for the same folio from
                    // adding the handler more than once.
                    if (_pocketsSourceFolio != currentFolio)
                    {
                        if (_pocketsSourceFolio != null) _pocketsSourceFolio.PropertyChanged -= OnPocketsSourceFolioPropertyChanged;
                        _pocketsSourceFolio = currentFolio;
                        if (_pocketsSourceFolio != null) _pocketsSourceFolio.PropertyChanged += OnPocketsSourceFolioPropertyChanged;
                    }
                    if (DestinationFolio != null)
                    {
                        // The folio's own Pockets list is used directly, not a copy.
                        _availableDestinationPockets = DestinationFolio.Pockets;
                    }
                    else
                    {
                        // A fresh list is built on each rebuild from the owning folio's available
                        // pockets.
                        _availableDestinationPockets = new List<FolioPocketInfoViewModel>();
                        foreach (var pocket in _folio.AvailablePockets)
                        {
                            var f = pocket.GetFolioInfoViewModel();
                            _availableDestinationPockets.Add(f);
                        };
                    }
                }
                return _availableDestinationPockets;
            }
            set
            {
                _availableDestinationPockets = value;
                OnPropertyChanged(nameof(AvailableDestinationPockets));
            }
        }

        FolioPocketInfoViewModel _destinationPocket;

        [AffectedByProperties(nameof(AvailableDestinationPockets))]
        [UiAspect()]
        public FolioPocketInfoViewModel DestinationPocket
        {
            get
            {
                // Found by DestinationPocketId in the current list. If there is no match, the
                // result stays null and the lookup runs again on the next read.
                if (_destinationPocket == null)
                    _destinationPocket = AvailableDestinationPockets.FirstOrDefault(a => a.FolioPocketId == Model.DestinationPocketId);
                return _destinationPocket;
            }
            set
            {
                _destinationPocket = value;
                // A non-null pocket clears the standard pocket. That setter's null branch does not
                // clear this pocket again, so the two do not loop.
                Model.DestinationPocketId = value == null ? (long?)null : value.FolioPocketId;
                if (value != null) DestinationStandardFolioPocket = null;
                HasChanges = true;
                OnPropertyChanged(nameof(DestinationPocket));
            }
        }

        #region Standard folio pocket
        [UiAspect()]
        public IEnumerable<StandardFolioPocketViewModel> AvailableStandardPockets
        {
            get
            {
                // The full standard pocket dictionary from the context, unfiltered.
                return Context.Dictionaries.StandardFolioPocket;
            }
        }


        public StandardFolioPocketViewModel DestinationStandardFolioPocket
        {
            get
            {
                return this.Dictionaries.StandardFolioPocket.Get(this.Model.DestinationStandardFolioPocketId);
            }
            set
            {
                // As with the filters, null always passes through and notifies.
                if (value != null && this.Model.DestinationStandardFolioPocketId == value.Id)
                    return;

                Model.DestinationStandardFolioPocketId = value == null ? (long?)null : value.Model.Id;

                if (value != null)
                {
                    // Choosing a standard pocket clears the destination folio id and the specific
                    // pocket. These go through their properties, so their own notifications fire.
                    DestinationFolioId = null;
                    DestinationPocket = null;
                }
                OnPropertyChanged("DestinationStandardFolioPocket");
            }
        }
        #endregion


        [AffectedByProperties(nameof(AutoTransferTargetType))]
        public bool IsTemplate
        {
            // True only for template instructions whose target is a folio pocket. The second
            // condition can change the result when the target type is switched.
            get { return Model.InstructionType == AutoTransferInstructionType.Template && AutoTransferTargetType == AutoTransferTargetType.FolioPocket; }
        }

        [AffectedByProperties(nameof(DestinationPocket), nameof(DestinationStandardFolioPocket))]
        [UiAspect]
        public string DestinationPocketName
        {
            get
            {
                // A specific pocket is preferred over a standard one, and "?" shows when neither
                // is set.
                if (DestinationPocket != null)
                    return DestinationPocket.Name;
                else if (DestinationStandardFolioPocket != null)
                    return DestinationStandardFolioPocket.Name;
                else
                    return "?";
            }
        }

        #region Fields
        /// <summary>
        /// Used by the lazy folio view models and by the folio search.
        /// </summary>
        IFolioServiceAsync _folioService;

        /// <summary>
        /// Owning folio: it supplies the base Context, the id excluded from lookups, and the
        /// pockets offered when no destination folio is set.
        /// </summary>
        FolioViewModel _folio;
        #endregion

        public AutoTransferInstructionViewModel(FolioViewModel folio, IFolioServiceAsync folioService, AutoTransferInstruction model)
            : base(folio.Context)
        {
            // The service and folio are stored before UpdateModel, since the lazily built members
            // read them.
            _folioService = folioService;
            _folio = folio;

            UpdateModel(model);

        }
    }


}
