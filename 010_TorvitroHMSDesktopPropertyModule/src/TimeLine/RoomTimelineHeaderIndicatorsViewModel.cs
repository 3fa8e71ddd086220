/*
 * Exposes the daily property stats behind the room timeline header as indicators for its wait-list
 * count and its unassigned-arrivals count.
 */
using System.Collections.Generic;
using System.Windows;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.Desktop.BookingScheduler;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine {
    public class RoomTimelineHeaderIndicatorsViewModel : ViewModel<DailyPropertyStats>, IIndicatorsList {
        public RoomTimelineHeaderIndicatorsViewModel(DailyPropertyStats model) {
            UpdateModel(model);
        }

        public Visibility VisibilityAll { get; set; }

        public int WaitListCount => Model.WaitListCount;

        public int ArrivalsCount => Model.UnassignedArrivalsCount ;


        public IEnumerable<object> Indicators => GetIndicators();

        /// <summary>
        /// Yields one indicator, named after its property, for each count that is not zero; with 3
        /// wait-listed and 0 arrivals, only the WaitListCount indicator appears.
        /// </summary>
        private IEnumerable<object> GetIndicators() {
            if (WaitListCount != 0) {
                yield return new ResourceIndicator<int>(nameof(WaitListCount), WaitListCount);
            }

            if ( ArrivalsCount != 0) {
                yield return new ResourceIndicator<int>(nameof(ArrivalsCount), ArrivalsCount);
            }
        }
    }
}
