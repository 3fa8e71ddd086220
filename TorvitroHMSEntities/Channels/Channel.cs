/*
 * Settings of one channel connection: name, type name, key, active flag, URL, hotel code and
 * login. It also holds its owning company profile, an optional online payment company, optional
 * deposit and direct-bill transaction codes, and lists of quotas, rates, room types and service
 * item variants. References are kept on serialization, so child records that point back to this
 * channel do not loop.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Channels
{
    [DataContract(IsReference = true)]
    public class Channel : TaggedEntity
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string TypeName { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool EnableYieldYug { get; set; }

        /// <summary>
        /// CompanyProfileId is required, while the payment company and both transaction codes have
        /// nullable keys and may be unset.
        /// </summary>
        [DataMember]
        public long CompanyProfileId { get; set; }

        [DataMember]
        public CompanyProfile CompanyProfile { get; set; }

        [DataMember]
        public long? OnlinePaymentCompanyId { get; set; }

        /// <summary>
        /// A second, separate link to CompanyProfile; it may name the same profile as
        /// CompanyProfile or another.
        /// </summary>
        [DataMember]
        public CompanyProfile OnlinePaymentCompany { get; set; }

        [DataMember]
        public long? DepositTransactionCodeId { get; set; }

        [DataMember]
        public TransactionCode DepositTransactionCode { get; set; }

        [DataMember]
        public long? DirectBillTransactionCodeId { get; set; }

        [DataMember]
        public TransactionCode DirectBillTransactionCode { get; set; }

        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public string HotelCode { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// The lists have no initializer, so they stay null until assigned; each ChannelQuota and
        /// ChannelRate links back through its ChannelId.
        /// </summary>
        [DataMember]
        public List<ChannelQuota> Quotas { get; set; }

        [DataMember]
        public List<ChannelRate> Rates { get; set; }

        [DataMember]
        public List<ChannelRoomType> RoomTypes { get; set; }

        [DataMember]
        public List<ChannelServiceItemVariant> ServiceItemVariants { get; set; }
    }
}
