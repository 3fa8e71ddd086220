/*
 * Wraps a rate stay-length band (minimum and optional maximum) for editing. It formats the band as
 * a display name that is refreshed whenever either bound changes.
 */
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RateStayPeriodViewModel : ViewModel<RateStayPeriod>, IHasDisplayName, IHasId
    {
        public long Id
        {
            get { return Model.Id; }
        }

        public int MinStayLength
        {
            get { return Model.MinStayLength; }
            set
            {
                Model.MinStayLength = value;
                OnPropertyChanged(()=>MinStayLength);
                // DisplayName is derived from both bounds, so each setter also notifies it.
                OnPropertyChanged(()=>DisplayName);
            }
        }

        public int? MaxStayLength
        {
            get { return Model.MaxStayLength; }
            set
            {
                Model.MaxStayLength = value;
                OnPropertyChanged(() => MaxStayLength);
                OnPropertyChanged(() => DisplayName);
            }
        }

        public RateStayPeriodViewModel(RateStayPeriod model)
        {
            UpdateModel(model);
        }

        public string DisplayName
        {
            get
            {
                // A null maximum means no upper limit; Min 3 with Max null shows "3 - ∞", and Min
                // 3 with Max 7 shows "3 - 7".
                return string.Format("{0} - {1}", MinStayLength,
                    MaxStayLength == null ? "∞" : MaxStayLength.ToString());
            }
        }
    }
}
