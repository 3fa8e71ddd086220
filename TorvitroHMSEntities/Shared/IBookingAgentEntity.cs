namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>
    /// An agent of a booking (reservation or group booking): the agent's company account and the
    /// commission agreed with it.
    /// </summary>
    public interface IBookingAgentEntity
    {
        long AccountId { get; set; }

        CompanyProfile Account { get; set; }

        long? CompanyComissionId { get; set; }

        CompanyComission CompanyComission { get; set; }
    }
}
