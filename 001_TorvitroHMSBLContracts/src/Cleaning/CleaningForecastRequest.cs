/*
 * Options for a cleaning forecast: a forced invalidation flag plus room type tag and location id
 * arrays.
 */
namespace Torvitro.HMS.BL.Contracts.Cleaning
{
    public class CleaningForecastRequest
    {
        public bool ForceInvalidation { get; set; }
        public long[] RoomTypeTagIds { get; set; }
        public long[] LocationIds { get; set; }
    }
}
