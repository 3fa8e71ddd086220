/*
 * Message carrying a property's current date together with its check-in and check-out times of
 * day.
 */
using System;

namespace Torvitro.HMS.BL.Contracts.Channels
{
    public class PropertyUpdatedMessage
    {
        public DateTime CurrentDate { get; set; }

        public TimeSpan CheckinTime { get; set; }

        public TimeSpan CheckoutTime { get; set; }
    }
}
