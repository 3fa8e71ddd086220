/*
 * Data contract that asks for one or more services to be deleted, with a flag for deleting related
 * ones too.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Services
{
    [DataContract]
    public class DeleteServiceRequest
    {
        [DataMember]
        public Service[] Services { get; set; }

        [DataMember]
        public bool DeleteRelated { get; set; }

        /// <summary>
        /// Thanks to params, a call with no arguments yields an empty array rather than null.
        /// DeleteRelated stays false unless assigned.
        /// </summary>
        public DeleteServiceRequest(params Service[] services) {
            Services = services;
        }
    }
}
