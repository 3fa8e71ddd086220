/*
 * Wraps an AddServiceRequest model for editing. Each property setter writes straight into the
 * model and raises property-change notifications. Most pricing and scheduling setters also fire
 * Changed so that a listener can react. The selected variant is found lazily in the dictionary
 * registry by the model's ServiceItemVariantId and cached until OnModelUpdated runs. Total is
 * built from the model's CalculatedTotal and cached; only the OverridenUnitPrice setter clears
 * that cache, and Notes, DontPost and LodgingReservation never fire Changed.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Services;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Common.Accounting.Services
{
    public sealed class AddServiceRequestViewModel : ViewModel<AddServiceRequest>
    {
        private readonly ViewModelContext _context;

        private ServiceItemVariantViewModel _serviceItemVariant;
        private MoneyViewModel _total;

        public AddServiceRequestViewModel(ViewModelContext context, AddServiceRequest model)
        {
            _context = context;
            UpdateModel(model);
        }

        public Infrastructure.Dictionaries.DictionaryRegistry Dictionaries => _context.Dictionaries;

        public ServiceItemVariantViewModel ServiceItemVariant
        {
            get
            {
                // Flattens every service item's variants and takes the first whose Id matches; if
                // none matches, the field stays null and the search runs again on the next read.
                if (_serviceItemVariant == null && Model?.ServiceItemVariantId != null)
                    _serviceItemVariant = _context.Dictionaries.ServiceItem.SelectMany(s => s.ServiceVariants)
                        .FirstOrDefault(sv => sv.Id == Model.ServiceItemVariantId);
                return _serviceItemVariant;
            }
            set
            {
                // The model stores only the id, so assigning null clears the selection.
                Model.ServiceItemVariantId = value?.Id;
                _serviceItemVariant = value;

                OnPropertyChanged(nameof(ServiceItemVariant));
                // DateToRequired is derived from the variant's posting schema, so bindings to it
                // must refresh whenever the variant changes.
                OnPropertyChanged(nameof(DateToRequired));
                OnChanged();
            }
        }

        public DiscountViewModel Discount
        {
            // Not cached: every read looks the discount up again by the model's DiscountId.
            get { return Dictionaries.Discount.Get(Model.DiscountId); }
            set
            {
                Model.DiscountId = value?.Id;
                OnPropertyChanged(nameof(Discount));
                OnChanged();
            }
        }

        public bool DateToRequired => ServiceItemVariant?.PostingSchema == ServiceItemVariantPostingSchema.Permanent;

        public decimal Quantity
        {
            get { return Model.Quantity; }
            set
            {
                // An unchanged value returns early, so no notification or Changed event is raised.
                if (Model.Quantity == value) return;
                Model.Quantity = value;
                OnPropertyChanged(nameof(Quantity));
                OnChanged();
            }
        }

        [AffectedByProperties(nameof(ServiceItemVariant))]
        public decimal? OverridenUnitPrice
        {
            // Falls back to the variant's price when no override is stored, e.g. no override and a
            // variant price of 100 reads as 100; setting null restores this fallback.
            get { return Model.OverridenUnitPrice ?? ServiceItemVariant?.Price.Amount; }
            set
            {
                if (Model.OverridenUnitPrice == value) return;
                Model.OverridenUnitPrice = value;
                // Clears the cached Total so the next read rebuilds it from the model's
                // CalculatedTotal.
                _total = null;
                OnPropertyChanged(nameof(OverridenUnitPrice));
                OnChanged();
            }
        }

        [AffectedByProperties(nameof(OverridenUnitPrice))]
        public MoneyViewModel Total => _total ?? (_total = Model.CalculatedTotal != null ? new MoneyViewModel(this.Dictionaries, (decimal) Model.CalculatedTotal, Model.CalculatedTotalCurrencyId) : null);

        protected override void OnModelUpdated()
        {
            base.OnModelUpdated();
            // Drops the cached variant so the next read resolves it from the new model's id.
            _serviceItemVariant = null;
        }

        public string Notes
        {
            get { return Model.Notes; }
            set
            {
                Model.Notes = value;
                OnPropertyChanged(nameof(Notes));
            }
        }

        public event EventHandler Changed;
        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public TimeSpan? TimeStart
        {
            get { return Model.TimeStart; }
            set
            {
                // Treats two nulls as equal and two values as equal only when they match, so
                // re-assigning the same time raises nothing.
                if (Model.TimeStart.HasValue == value.HasValue && (!Model.TimeStart.HasValue || Model.TimeStart.GetValueOrDefault() == value.GetValueOrDefault())) return;
                Model.TimeStart = value;
                OnPropertyChanged(nameof(TimeStart));
                OnChanged();
            }
        }
        public TimeSpan? TimeEnd
        {
            get { return Model.TimeEnd; }
            set
            {
                // Same no-op check as TimeStart, applied to the end time.
                if (Model.TimeEnd.HasValue == value.HasValue && (!Model.TimeEnd.HasValue || Model.TimeEnd.GetValueOrDefault() == value.GetValueOrDefault())) return;
                Model.TimeEnd = value;
                OnPropertyChanged(nameof(TimeEnd));
                OnChanged();
            }
        }

        public bool DontPost
        {
            get { return Model.DontPost; }
            set
            {
                // Notifies on every assignment, even of the same value, and does not fire Changed.
                Model.DontPost = value;
                OnPropertyChanged(nameof(DontPost));
            }
        }

        public LodgingReservation LodgingReservation
        {
            get { return Model.LodgingReservation; }
            set
            {
                // Assigning the instance already held returns early without notifying.
                if (Model.LodgingReservation == value) return;
                Model.LodgingReservation = value;
                OnPropertyChanged(nameof(LodgingReservation));
            }
        }
    }
}
