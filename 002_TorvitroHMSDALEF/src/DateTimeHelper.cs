using System;
using System.Linq;

namespace Torvitro.HMS.DAL.EF
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// The property's current (business) date with the current time of day.
        /// </summary>
        public static DateTime GetPropertyTime(long propertyId, TorvitroContext context)
        {
            var currentDate = context.Properties.Where(p => p.Id == propertyId).Select(p => p.CurrentDate).First();
            return currentDate.Date + DateTime.Now.TimeOfDay;
        }
    }
}
