/*
 * Wraps the link between a rate variant and a season code. The season code is resolved from the
 * dictionary registry by id on first read and then cached. The setter replaces both the cache and
 * the stored id.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RateVariantSeasonCodeViewModel : DictionariesAwareViewModel<RateVariantSeasonCode>
    {
        private SeasonCodeViewModel _seasonCode;

        public SeasonCodeViewModel SeasonCode
        {
            get
            {
                // An id of 0 skips the lookup and gives null. Once resolved, the instance is kept
                // until the setter replaces it.
                if (_seasonCode == null && Model.SeasonCodeId > 0)
                    _seasonCode = Dictionaries.SeasonCode.Get(Model.SeasonCodeId);
                return _seasonCode;
            }
            set
            {
                // Null always stores 0 and notifies, even when the id is already 0; otherwise only
                // a different id triggers an update.
                if (value == null || Model.SeasonCodeId != value.Model.Id)
                {
                    _seasonCode = value;
                    Model.SeasonCodeId = value == null ? 0 : value.Model.Id;
                    OnPropertyChanged("SeasonCode");
                }
            }
        }

        public RateVariantSeasonCodeViewModel(RateVariantSeasonCode model, DictionaryRegistry dictionaryRegistry)
            : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }
    }
}
