/*
 * Wraps one price detail of a rate record for display and editing. A price edit goes straight into
 * the wrapped model and then publishes RateRecordPriceChanged through the shared context's event
 * aggregator. The read-only properties combine guest class, guest count and placement into the
 * label that ToString returns.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

using Prism.Events;

using Torvitro.HMS.Desktop.Infrastructure.Events;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    public class GuestClassPriceViewModel : DictionariesAwareViewModel<RateRecordDetail>
    {
        private readonly ViewModelContext _context;

        public GuestClassPriceViewModel(RateRecordDetail model, DictionaryRegistry dictionaryRegistry, ViewModelContext context)
            : base(dictionaryRegistry)
        {
            _context = context;
            UpdateModel(model);
        }

        public decimal? Price
        {
            get { return Model.Price; }
            set
            {
                Model.Price = value;
                OnPropertyChanged("Price");
                // Published after the model is updated and with a null payload, so subscribers
                // learn only that some price changed, not which one.
                this._context.EventAggregator.GetEvent<RateRecordPriceChanged>().Publish(null);
            }
        }

        public string GuestCategory
        {
            // A detail without a guest class gets the fixed adults label. Otherwise the class name
            // comes from the guest class dictionary.
            get { return Model.GuestClassId.HasValue ? Dictionaries.GuestClass.Get(Model.GuestClassId).Name : "Взрослые"; }
        }

        public int NumberOfGuests
        {
            get { return Model.NumberOfGuests; }
        }

        public string Placement
        {
            get
            {
                switch (Model.Placement)
                {
                    case PlacementEnum.MainPlacement:
                        return "";
                    case PlacementEnum.AdditionalPlacement:
                        return "доп. место";
                    case PlacementEnum.NoPlacement:
                        return "без места";
                }

                return "";
            }
        }
        
        public string DisplayName
        {
            // Example: no class, 2 guests and a main place give the adults label, the localized
            // "per" text and 2, followed by a trailing space for the empty placement.
            get { return string.Format("{0} {1} {2} {3}", GuestCategory, "per".Loc(), NumberOfGuests, Placement); }
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
