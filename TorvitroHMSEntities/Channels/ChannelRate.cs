/*
 * Maps a channel rate, with its own name, code and ExternalRateCode, to a hotel Rate and an
 * optional Package, and lists the quota links that offer it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Channels
{
    [DataContract(IsReference = true)]
    public class ChannelRate : TaggedEntity
    {
        [DataMember]
        public long ChannelId { get; set; }

        [DataMember]
        public Channel Channel { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Code { get; set; }

        /// <summary>
        /// RateId is required while PackageId is nullable, so a package is optional.
        /// </summary>
        [DataMember]
        public long RateId { get; set; }

        [DataMember]
        public Rate Rate { get; set; }

        [DataMember]
        public long? PackageId { get; set; }

        [DataMember]
        public Package Package { get; set; }

        /// <summary>
        /// Holds ChannelQuotaRate links rather than Rate objects, despite sharing the name with the
        /// hotel Rate above.
        /// </summary>
        [DataMember]
        public List<ChannelQuotaRate> Rates { get; set; }

        [DataMember]
        public string ExternalRateCode { get; set; }
    }
}
