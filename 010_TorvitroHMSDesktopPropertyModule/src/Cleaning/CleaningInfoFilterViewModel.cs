using System;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
    /// <summary>
    /// Criteria of the housekeeping lists: the hotel date and property of the assignments, and the
    /// housekeepers' tags. A change of the date or of the tags raises FilterChanged.
    /// </summary>
    public class CleaningInfoFilterViewModel : SearchFilterViewModelBase<CleaningInfoFilter>
    {
        private readonly IClientContext _clientContext;
        private TagsFilterViewModel _tags;

        public CleaningInfoFilterViewModel(ViewModelContext context, IClientContext clientContext)
            : base(context)
        {
            _clientContext = clientContext;
        }

        public event EventHandler FilterChanged;

        public DateTime? HotelDate
        {
            get { return Model.HotelDate; }
            set
            {
                if (Model.HotelDate == value)
                    return;
                Model.HotelDate = value;
                OnPropertyChanged(nameof(HotelDate));
                OnFilterChanged();
            }
        }

        /// <summary>
        /// Tags of the housekeepers; they pick who is offered for assignments.
        /// </summary>
        public TagsFilterViewModel Tags
        {
            get { return _tags ?? (_tags = new TagsFilterViewModel(Context, t => OnFilterChanged(), typeof(User))); }
        }

        /// <summary>
        /// Back to the current business date of the current property, with no tags.
        /// </summary>
        protected override void DoResetFilter()
        {
            Model.PropertyId = _clientContext.CurrentProperty.Id;
            HotelDate = _clientContext.CurrentProperty.CurrentDate;
            Tags.ResetFilter();
        }

        private void OnFilterChanged()
        {
            FilterChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
