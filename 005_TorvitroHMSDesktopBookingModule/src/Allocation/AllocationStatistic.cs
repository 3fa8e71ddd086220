namespace Torvitro.HMS.Desktop.BookingModule.Allocation
{
    /// <summary>
    /// Number of stays the distribution rows give one company (null: no company).
    /// </summary>
    public class AllocationStatistic
    {
        public AllocationStatistic(long? companyId, int count)
        {
            CompanyId = companyId;
            Count = count;
        }

        public long? CompanyId { get; }

        public int Count { get; }
    }
}
