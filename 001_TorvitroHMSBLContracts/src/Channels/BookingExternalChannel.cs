/*
 * Describes the external channel a booking came through as a serializable data contract: channel
 * type, name, quota code, sub-channel id, channel company and the source company's commission.
 * IsEmpty reports whether none of the identifying strings is set.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Channels
{
    [DataContract]
    public class BookingExternalChannel
    {
        /// <summary>
        /// Static, so it is shared by all instances and is not serialized with them.
        /// </summary>
        public static string WebApiChannelType = "WebApi";

        [DataMember]
        public string ChannelType { get; set; }

        [DataMember]
        public string ChannelName { get; set; }

        [DataMember]
        public string ChannelQuotaCode { get; set; }

        [DataMember]
        public CompanyProfile ChannelCompany { get; set; }

        [DataMember]
        public string SubChannelId { get; set; }

        [DataMember]
        public CompanyComission SourceCompanyComission { get; set; }

        public bool IsEmpty()
        {
            // ChannelCompany and SourceCompanyComission are not checked, so a channel with only
            // those set still counts as empty; an empty string counts as set.
            return
                this.ChannelType == null &&
                this.ChannelName == null &&
                this.ChannelQuotaCode == null &&
                this.SubChannelId == null;
        }
    }
}
