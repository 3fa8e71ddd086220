/*
 * Stores one contact person of a company profile: name, job title, phone, email and notes. It
 * links back by CompanyProfileId, and the profile lists these in its ContactInfos.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class CompanyContactInfo : TaggedEntity
    {
        [DataMember]
        public long CompanyProfileId { get; set; }

        [DataMember]
        public CompanyProfile CompanyProfile { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string JobTitle { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Notes { get; set; }
    }
}
