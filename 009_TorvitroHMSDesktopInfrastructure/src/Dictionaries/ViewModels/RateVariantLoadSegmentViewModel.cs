/*
 * Links a rate variant to a LoadSegment by id. The LoadSegment property resolves the view model
 * from the dictionary registry by that id and caches it, and the setter writes the selected
 * segment's id back, using 0 for none.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RateVariantLoadSegmentViewModel : DictionariesAwareViewModel<RateVariantLoadSegment>
    {
        private LoadSegmentViewModel _loadSegment;

        public LoadSegmentViewModel LoadSegment
        {
            get
            {
                // Ids of zero or less mean no segment and are never looked up. A null lookup
                // result is retried on the next read.
                if (_loadSegment == null && Model.LoadSegmentId > 0)
                    _loadSegment = Dictionaries.LoadSegment.Get(Model.LoadSegmentId);
                return _loadSegment;
            }
            set
            {
                // Clearing always applies. A different segment applies only when its id changes.
                if (value == null || Model.LoadSegmentId != value.Model.Id)
                {
                    _loadSegment = value;
                    Model.LoadSegmentId = value == null ? 0 : value.Model.Id;
                    OnPropertyChanged("LoadSegment");
                }
            }
        }

        public RateVariantLoadSegmentViewModel(RateVariantLoadSegment model, DictionaryRegistry dictionaryRegistry) 
            : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }
    }
}
