/*
 * Wraps the link between a rate variant and one of its rate's stay periods. The period is resolved
 * by id from the owning rate's stay period list on first read and then cached. The setter replaces
 * both the cached view model and the stored id.
 */
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RateVariantRateStayPeriodViewModel : DictionariesAwareViewModel<RateVariantRateStayPeriod>
    {
        private RateViewModel _rate;
        private RateStayPeriodViewModel _rateStayPeriod;

        public RateStayPeriodViewModel RateStayPeriod
        {
            get
            {
                // An id of 0 means no period and gives null without a lookup. Single throws unless
                // the rate has exactly one period with the stored id. A resolved period stays
                // cached until the setter replaces it.
                if (_rateStayPeriod == null &&
                    Model.RateStayPeriodId > 0)
                    _rateStayPeriod = _rate.RateStayPeriods.Single(a => a.Id == Model.RateStayPeriodId);
                return _rateStayPeriod;
            }
            set
            {
                // Null always clears the id to 0 and notifies; a non-null period notifies only
                // when its id differs.
                if (value == null || Model.RateStayPeriodId != value.Model.Id)
                {
                    _rateStayPeriod = value;
                    Model.RateStayPeriodId = value == null ? 0 : value.Model.Id;
                    OnPropertyChanged("RateStayPeriod");
                }
            }
        }

        public RateVariantRateStayPeriodViewModel(RateVariantRateStayPeriod model, RateViewModel rate, DictionaryRegistry dictionaryRegistry)
            : base(dictionaryRegistry)
        {
            _rate = rate;
            UpdateModel(model);
        }
    }
}
