/*
 * Telerik grid aggregate that adds up the guest layouts of the reservation rows in a group and
 * shows the total as a string. Rows are grouped by reservation Id first, so a reservation on
 * several rows counts once: rows with Ids 5, 5 and 7 add two layouts. No rows give the all-zero
 * layout's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Entities.Shared;
using Telerik.Windows.Data;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList {
    public class LayoutAggregateFunction : AggregateFunction<ReservationDtoViewModel, String> {
        public LayoutAggregateFunction() {
            AggregationExpression =  items => Calculate(items);
        }

        private String Calculate(IEnumerable<ReservationDtoViewModel> items) {
            var list = items.ToList();

            var total = new GuestsLayout {AdultCount = 0, Child1Count = 0, Child2Count = 0, Child3Count = 0};
            var groups = list.GroupBy(a => a.Id).ToList();
            foreach (var group in groups) {
                var reservation = group.First();
                total.AddLayout(reservation.Model.Layout);
            }
            return total.ToString();
        }
    }
}
