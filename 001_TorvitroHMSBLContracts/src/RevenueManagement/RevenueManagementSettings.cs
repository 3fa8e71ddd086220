/*
 * Revenue management options holder. Horizon defaults to 365 and Discreteness to 1, the flags
 * start false and ExcludedMarketSegments starts null.
 */
namespace Torvitro.HMS.BL.Contracts.RevenueManagement
{
    public class RevenueManagementSettings
    {
        public bool AutoApprove { get; set; }
        public bool AutoApproveNotLoweringSegment { get; set; }
        public int Horizon { get; set; } = 365;
        public int Discreteness { get; set; } = 1;
        public bool UseDayScheme { get; set; }
        public long[] ExcludedMarketSegments { get; set; }
        public bool AutoUpdateExternalChannels { get; set; }
    }
}
