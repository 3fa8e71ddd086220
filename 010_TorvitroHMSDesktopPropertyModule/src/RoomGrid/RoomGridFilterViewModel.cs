/*
 * Sets a room-grid filter back to its defaults by overriding the base reset hook: the current
 * property's id, a date range on that property's current date, and cleared type, location,
 * cleaning and tag selections.
 */
using System.Collections.Generic;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.PropertyModule.RoomGrid
{
    public class RoomGridFilterViewModel : RoomFilterViewModel
    {
        public RoomGridFilterViewModel(ViewModelContext context)
            : base(context)
        {
        }

        protected override void DoResetFilter()
        {
            this.Model.PropertyId = this.CurrentProperty.Id;
            // DateFrom and DateTo both take CurrentDate, so the reset range spans one day.
            this.Model.DateFrom = this.CurrentProperty.CurrentDate;
            this.Model.DateTo = this.CurrentProperty.CurrentDate;

            // This assigns a new empty list instead of clearing the old list, so any holder of the
            // previous list keeps its contents.
            this.Model.RoomTypeClasses = new List<string>();
            this.RoomTypes.SelectedViewModels.Clear();
            this.Locations.SelectedViewModels.Clear();
            this.CleaningTypes.SelectedViewModels.Clear();
            this.CleaningStatuses.SelectedViewModels.Clear();
            this.Tags.ResetFilter();
            RoomState = null;
        }

    }
}
