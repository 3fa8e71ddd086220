/*
 * Exposes the marketing codes of a MarketingData record as dictionary view models for binding.
 * Each getter looks the stored id up in the matching dictionary of the registry. Each setter
 * writes the chosen item's id back to the model and raises a change notification for that
 * property. The constructor loads the model through UpdateModel before any property is read.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public sealed class MarketingDataViewModel : DictionariesAwareViewModel<MarketingData>
    {
        public MarketingDataViewModel(MarketingData model, DictionaryRegistry dictionaryRegistry)
            : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        public GeoCodeViewModel GeoCode
        {
            get { return Dictionaries.GeoCode.Get(Model.GeoCodeId); }
            // Selecting an item whose Id equals the stored id returns early without notification.
            // Assigning null always clears the id and raises PropertyChanged, even when the id was
            // already null. The OpenCode, TrackCode, MarketSegment and BookingSource setters
            // follow the same rule.
            set
            {
                if (value != null)
                {
                    var currentCodeId = Model.GeoCodeId;
                    if (currentCodeId == value.Id)
                        return;
                }

                // value?.Model.Id stores null when the selection is cleared, so the model drops
                // the previous code instead of keeping it.
                Model.GeoCodeId = value?.Model.Id;

                OnPropertyChanged(nameof(GeoCode));
            }
        }

        public OpenCodeViewModel OpenCode
        {
            get { return Dictionaries.OpenCode.Get(Model.OpenCodeId); }
            set
            {
                if (value != null)
                {
                    var currentCodeId = Model.OpenCodeId;
                    if (currentCodeId == value.Id)
                        return;
                }

                Model.OpenCodeId = value?.Model.Id;

                OnPropertyChanged(nameof(OpenCode));
            }
        }

        public TrackCodeViewModel TrackCode
        {
            get { return Dictionaries.TrackCode.Get(Model.TrackCodeId); }
            set
            {
                if (value != null)
                {
                    var currentCodeId = Model.TrackCodeId;
                    if (currentCodeId == value.Id)
                        return;
                }

                Model.TrackCodeId = value?.Model.Id;

                OnPropertyChanged(nameof(TrackCode));
            }
        }

        public MarketSegmentViewModel MarketSegment
        {
            get { return Dictionaries.MarketSegment.Get(Model.MarketSegmentId); }
            set
            {
                if (value != null)
                {
                    var currentCodeId = Model.MarketSegmentId;
                    if (currentCodeId == value.Id)
                        return;
                }

                Model.MarketSegmentId = value?.Model.Id;

                OnPropertyChanged(nameof(MarketSegment));
            }
        }

        public BookingSourceViewModel BookingSource
        {
            get { return Dictionaries.BookingSource.Get(Model.BookingSourceId); }
            set
            {
                if (value != null)
                {
                    var currentCodeId = Model.BookingSourceId;
                    if (currentCodeId == value.Id)
                        return;
                }

                Model.BookingSourceId = value?.Model.Id;

                OnPropertyChanged(nameof(BookingSource));
            }
        }
    }
}
