/*
 * Criteria for looking up channel quotas by channel name, channel type or quota id; the class has
 * no serialization attributes.
 */
namespace Torvitro.HMS.BL.Contracts.Channels
{
    public class ChannelQuotaFilter
    {
        public string ChannelName { get; set; }

        public string ChannelType { get; set; }

        public string QuotaId { get; set; }
    }
}
