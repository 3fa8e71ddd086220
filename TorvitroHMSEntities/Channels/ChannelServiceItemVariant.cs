/*
 * Pairs one sales channel with one service item variant and stores the id the channel uses for
 * that variant. Each side is held as a required id plus a navigation object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Channels
{
    [DataContract(IsReference = true)]
    public class ChannelServiceItemVariant : TaggedEntity
    {
        [DataMember]
        public long ChannelId { get; set; }

        [DataMember]
        public Channel Channel { get; set; }

        [DataMember]
        public long ServiceItemVariantId { get; set; }

        [DataMember]
        public ServiceItemVariant ServiceItemVariant { get; set; }

        [DataMember]
        public string ExternalId { get; set; }
    }
}
