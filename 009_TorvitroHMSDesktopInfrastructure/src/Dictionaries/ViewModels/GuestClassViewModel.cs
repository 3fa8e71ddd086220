/*
 * Binds a guest class entry: its class type, settlement and no-place flags, an optional age range
 * and a sort order. Age turns the two bounds into one display string.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// ViewModel специфичного справочника GuestClass
    /// </summary>
    public class GuestClassViewModel : PropertySpecificDictionaryViewModel<GuestClass>
    {
        #region Public Properties

        public GuestClassType GuestClassType
        {
            get { return Model.GuestClassType; }
            set
            {
                if (Model.GuestClassType == value) return;
                Model.GuestClassType = value;
                OnPropertyChanged("GuestClassType");
            }
        }

        /// <summary>
        /// Maps to the model's DoSettleOnMainPlace, while the notification uses this property's
        /// name.
        /// </summary>
        public bool DoSettlementOnMainPlace
        {
            get { return Model.DoSettleOnMainPlace; }
            set
            {
                if (Model.DoSettleOnMainPlace == value) return;
                Model.DoSettleOnMainPlace = value;
                OnPropertyChanged("DoSettlementOnMainPlace");
            }
        }

        public bool NoPlace
        {
            get { return Model.NoPlace; }
            set
            {
                if (Model.NoPlace == value) return;
                Model.NoPlace = value;
                OnPropertyChanged("NoPlace");
            }
        }

        public int? AgeFrom
        {
            get { return Model.AgeFrom; }
            set
            {
                if (Model.AgeFrom == value) return;
                Model.AgeFrom = value;
                OnPropertyChanged("AgeFrom");
            }
        }

        public int? AgeTo
        {
            get { return Model.AgeTo; }
            set
            {
                if (Model.AgeTo == value) return;
                Model.AgeTo = value;
                OnPropertyChanged("AgeTo");
            }
        }

        /// <summary>
        /// Null only when both bounds are missing. Otherwise a missing bound prints as empty, so 3
        /// and 12 give "3 - 12" and 3 with no upper bound gives "3 - ".
        /// </summary>
        public string Age
        {
            // The AgeFrom and AgeTo setters do not raise "Age", so a bound display of the range is
            // not told to refresh.
            get { return (!AgeFrom.HasValue && !AgeTo.HasValue) ? null : string.Format("{0} - {1}", AgeFrom, AgeTo); }
        }

        public float SortOrder
        {
            get { return Model.SortOrder; }
            set
            {
                // The float comparison is exact, so only an identical value skips the
                // notification.
                if (Model.SortOrder == value) return;
                Model.SortOrder = value;
                OnPropertyChanged("SortOrder");
            }
        }

        #endregion

        #region Constructors

        public GuestClassViewModel(GuestClass model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }

        #endregion 
    }
}
